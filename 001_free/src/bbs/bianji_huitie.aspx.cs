/*
 * Lets a user edit the neirong of one huifu reply, chosen by the huifu_id request value. The row
 * loads only when huifu_id and yonghuming both match the name in the free_huiyuan cookie; any
 * other case shows an alert. Saving HTML-encodes the text and turns CRLF into <br>, and loading
 * reverses both steps, so the text round-trips through TextBox2.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	/// <summary>
	///		bianji_huitie 的摘要说明。
	/// </summary>
	public class bianji_huitie : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Button Button1;
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
		private SqlDataReader myread;

		/// <summary>
		/// Called from InitializeComponent during OnInit on every request, before postback data is
		/// applied, so on a postback the text the user typed replaces the loaded value, and
		/// Button1_Click saves the typed text.
		/// </summary>
		private void databind()
		{
		
			myconn=new SqlConnection(Session["str_connection"].ToString());
	
			myconn.Open();		
			try
			{
				mycomm=new SqlCommand("select neirong from huifu where (huifu_id=@huifu_id and yonghuming=@yonghuming)",myconn);
				mycomm.Parameters.Add(new SqlParameter("@huifu_id",Request.Params["huifu_id"]));
				// The cookie value is compared directly with yonghuming, so it must hold the plain
				// user name; a missing cookie makes .Value throw into the outer catch.
				mycomm.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));
				myread=mycomm.ExecuteReader();
				try
				{
					// With no matching row, Read returns false and the indexer throws; the inner
					// catch then shows the alert and closes the window.
					myread.Read();
					TextBox2.Text=htmldecode(myread["neirong"].ToString());
					
					myread.Close();
				}
				catch
				{
					myread.Close();
					Response.Write("<script>alert('你无权编辑该主题')</script>");
					Response.Write("<script>window.close()</script>");
				}
			}
			catch
			{
				Response.Write("<script>alert('你无权编辑该主题')</script>");
			}
			myconn.Close();
		}




		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			databind();

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			
			DateTime mydatetime=DateTime.Now;
			//插入新数据到数据库
			string mysql="update huifu set "+
				" neirong=@neirong, "+
				" uptime='"+mydatetime+"',isup='1' "+
				" where huifu_id=@huifu_id and yonghuming=@yonghuming"+
				"";
			// myconn was built in databind earlier in this same request, so the connection exists
			// here.
			mycomm=new SqlCommand(mysql,myconn);			//参数化了，防止SQL攻击
			mycomm.Parameters.Add(new SqlParameter("@neirong",System.Data.SqlDbType.NText));
			// The stored text is the htmlencode form, which databind turns back with htmldecode.
			mycomm.Parameters["@neirong"].Value=htmlencode(TextBox2.Text);
			mycomm.Parameters.Add(new SqlParameter("@huifu_id",Request.Params["huifu_id"]));
			mycomm.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));
			//打开数据库，执行插入，关闭数据库 
			mycomm.Connection.Open();
			
			try
			{
				mycomm.ExecuteNonQuery();
				Response.Write("<script>alert('编辑成功')</script>");
				Response.Write("<script>window.close()</script>");
			}
			catch
			{
				Response.Write("<script>alert('编辑失败')</script>");
			}
			mycomm.Connection.Close();
		}

		
		/// <summary>
		/// For example "a&lt;b\r\nc" is stored as "a&amp;lt;b&lt;br&gt;c", and htmldecode turns it
		/// back into "a&lt;b\r\nc".
		/// </summary>
		private string htmlencode(string str)//格式化输入函数
		{
			// 使用Server.htmlencode编码可以保证提交安全
			str=Server.HtmlEncode(str);
			
			// 保存用户的换行格式
			str=str.Replace("\r\n","<br>");
			return(str);
		}

		private string htmldecode(string str)//格式化输出函数
		{
			str=Server.HtmlDecode(str);
			
			// 保存用户的换行格式
			str=str.Replace("<br>","\r\n");
			
			return(str);
		}
	}
}
