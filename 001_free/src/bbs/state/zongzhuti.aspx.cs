/*
 * Forum statistics page. Page_Load shows the free_huiyuan cookie or a fixed fallback name, then
 * runs three counts on one connection: posts with a non-null zhuti, huifu rows joined to posts
 * dated from today's midnight to the next, and all huifu rows. binding then puts a new connection
 * in the shared monn field and loads every ancestor row into DataSet table "luntan". For each row
 * it counts that forum's posts and appends to liu a link to zhuti.aspx page 1, a bar image scaled
 * by that topic count, and the count.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Drawing; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using System.Drawing.Text; 

namespace free.bbs.state
{
	/// <summary>
	/// zongzhuti 的摘要说明。
	/// </summary>
	public class zongzhuti : System.Web.UI.Page
	{
		 /// <summary>
		 /// Set to midnight when the page object is created; Page_Load adds one day to get the end
		 /// of the range.
		 /// </summary>
		 System.DateTime time=DateTime.Today;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label shui;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label xinjian;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label zhuti;
		protected System.Web.UI.WebControls.Label tieshu;
		protected System.Web.UI.WebControls.Label zongshu;
		SqlConnection monn;
        SqlCommand command;
		SqlDataReader myread;
		SqlDataAdapter myada;
		DataSet ds ; 
		HtmlTableRow myrow; 
		protected HtmlTable liu;
        HtmlTableCell mycell;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
		
		DateTime time1=time.AddDays(1);
		//用户信息！！！！！！！！！！！！！！！！！！！
		try{
			// A missing cookie makes Request.Cookies return null, so .Value throws and the catch
			// shows the fallback; HtmlEncode keeps the cookie text from being read as markup.
			shui.Text=Server.HtmlEncode(Request.Cookies["free_huiyuan"].Value.ToString());
		}
		catch
		{
			shui.Text="游客";
		}
			//链接数据库！！
			try
			{
				monn=new SqlConnection(Session["str_connection"].ToString());
			}
			catch
			{
				Response.Write("数据库连接出现错误!!");
			}
				string myselect;
		// Both bounds are inserted as the current culture's default DateTime text, and BETWEEN
		// includes both ends, so a reply dated exactly at the next midnight also counts.
		myselect="select count(huifu.huifu_id) from posts,huifu where posts.postid=huifu.post_id and (huifu.shijian between '"+time+"' and '"+time1+"')";
		string myselect1;
		myselect1="select count(*) from huifu";
		string myselect2;
		myselect2="select count(zhuti) from posts";
		//输出主题数！！！！！！！！！！！！！！！！！！！！！！！！！

			monn.Open();
					SqlCommand mycommand1=new SqlCommand(myselect2,monn);
					SqlDataReader myreader1=mycommand1.ExecuteReader();
					// A COUNT query always returns one row, so the reader is closed here before
					// the next ExecuteReader on the same connection.
					if(myreader1.Read())
					{
						int int1=myreader1.GetInt32(0);
						this.zhuti.Text=int1.ToString();
						myreader1.Close();
					}


		SqlCommand mycommand3=new SqlCommand(myselect,monn);
		SqlDataReader myreader3=mycommand3.ExecuteReader();
		if(myreader3.Read())
		{
			int int2=myreader3.GetInt32(0);
			this.tieshu.Text=int2.ToString();
			myreader3.Close();
		}

	
			SqlCommand mycommand=new SqlCommand(myselect1,monn);
		SqlDataReader myreader=mycommand.ExecuteReader();
		if(myreader.Read())
		{
			int int3=myreader.GetInt32(0);
			this.zongshu.Text=int3.ToString();
			myreader.Close();
		}

			
			monn.Close();
			// binding opens its own connection in monn, so this one is closed first.
			binding();
		}
//《《《《《《《绑定数据控件！！！！！！！！！！！！！！！！！！！
		private void binding()
		{
			try
			{
				monn=new SqlConnection(Session["str_connection"].ToString());
				//链接数据库！！！
			}
			catch
			{
				Response.Write("<script>alert('数据库连接出现错误!!')</script>");
			}

			string myselect="select ancestor_id,neirong from ancestor";

				try
				{
					
					ds=new DataSet();
					monn.Open();
					myada=new SqlDataAdapter(myselect,monn);
					myada.Fill(ds,"luntan");
					//搜索数据！！！

					//绑定数据！！！
					if(ds.Tables["luntan"].Rows.Count>0)
					{
						
					
					// Any exception inside the loop is swallowed by the empty catch, leaving liu
					// with the rows added so far.
					try
					{
						for(int i=0;i<=ds.Tables["luntan"].Rows.Count-1;i++)
						{
						
							//<------计算图片长度所有！
							int j=i+1;
							// Counts non-null zhuti values in posts for this forum; the
							// ancestor_id is converted to Int32 before concatenation, so a
							// non-numeric value throws into the empty catch.
							string myselect1="select count(zhuti) from posts where ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+"";		



							command=new SqlCommand (myselect1,monn);
							myread=command.ExecuteReader();
							myread.Read();
						int int1=myread.GetInt32(0);
							int int2;
							int2=int1+4;
							// Bar width is the count plus 4, capped at 520 pixels: 3 topics give
							// width 7, and 600 give 604, cut to 520.
							if (int2>=520 )
							{
								int2=520;
							}

							myread.Close();
							
							
							
							myrow=new HtmlTableRow();
							mycell=new HtmlTableCell();
//-----------------那些属性----------------
			string k=Server.HtmlEncode(ds.Tables["luntan"].Rows[i]["neirong"].ToString());
	// j picks the bar image and cycles 1 to 10 over the first 40 rows: row index 25 gives j 26,
	// which takes the next branch and becomes 25 - 19 = 6, so 6.gif is shown.
	if (j>10&&j<=20)
	{
		j=i-9;
		mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id=" +Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+ "&amp;Page=1'>"+k+"</a>※</td><td class='tableBody2'><img src='./tuli_pic/" +j+ ".gif' width="+int2+" height=10></td><td class='tableBody2' align='center'><font color='red'>"+int1+"</font></td>"));
	}
	else if (j>20&&j<=30)
	{
		j=i-19;
		mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id=" +Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+ "&amp;Page=1'>"+k+"</a>※</td><td class='tableBody2'><img src='./tuli_pic/" +j+ ".gif' width="+int2+" height=10></td><td class='tableBody2' align='center'><font color='red'>"+int1+"</font></td>"));
	}
	else if(j>30)
	{
		j=i-29;
		mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id=" +Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+ "&amp;Page=1'>"+k+"</a>※</td><td class='tableBody2'><img src='./tuli_pic/" +j+ ".gif' width="+int2+" height=10></td><td class='tableBody2' align='center'><font color='red'>"+int1+"</font></td>"));
	}
	else
	{
		mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center' >※<a href='zhuti.aspx?ancestor_id=" +Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+ "&amp;Page=1'>" +k+ "</a>※</td><td class='tableBody2'><img src='./tuli_pic/" +j+ ".gif' width="+int2+" height=10></td><td class='tableBody2' align='center'><font color='red'>"+int1+"</font></td>"));
	}
							myrow.Cells.Add(mycell);
							liu.Rows.Add(myrow);
						}

					}
					catch
					{
					}
					}
				}
				catch
				{
				}
				// Runs after both empty catches, so the connection is closed even when Fill or the
				// loop throws.
				monn.Close();

		}









		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
	}
}
