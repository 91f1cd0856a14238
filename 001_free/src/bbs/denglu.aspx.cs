/*
 * Checks a login posted from b1 by matching the trimmed Text1 and password values against
 * yonghuming and mima in huiyuan. On a match it stores an encrypted forms-authentication ticket
 * for that name in the free_huiyuan cookie, writes the current time to lastlogin and sends the
 * browser to default.aspx. With no match it sends the browser to error.aspx. The connection string
 * is read from Session["str_connection"], so that entry must exist before the click or ToString
 * throws.
 */
namespace free.bbs
{
	using System;
	using System.Data; 
	using System.Web;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
	/// <summary>
	///		denglu 的摘要说明。
	/// </summary>
	public class denglu : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputText Text1;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Web.UI.HtmlControls.HtmlInputButton b1;
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面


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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.b1.ServerClick += new System.EventHandler(this.b1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void b1_ServerClick(object sender, System.EventArgs e)
		{

			string cmdText="select* from huiyuan where yonghuming=@name and mima=@mima";
			myconn=new SqlConnection(Session["str_connection"].ToString());
			mycomm=new SqlCommand(cmdText,myconn);
			mycomm.Parameters.Add(new SqlParameter("@name",SqlDbType.Char,20));
			mycomm .Parameters["@name"].Value=Text1.Value.Trim();
			mycomm.Parameters.Add(new SqlParameter("@mima",SqlDbType.Char,20));
			mycomm.Parameters["@mima"].Value=password.Value.Trim();
    		myconn.Open();
			SqlDataReader myreader =mycomm .ExecuteReader();
			if (myreader.Read())
			{    
				// The ticket is not persistent and its timeout, in minutes, equals
				// Session.Timeout; the cookie holds the encrypted ticket string rather than the
				// plain name.
				Response.Cookies["free_huiyuan"].Value=FormsAuthentication.Encrypt(new FormsAuthenticationTicket(Text1.Value.Trim(),false,Session.Timeout));
				// The reader has to be closed before the connection can run the update, which is
				// why the connection is closed and then opened again.
				myreader.Close(); 
				myconn.Close();
				myconn.Open();
				mycomm=new SqlCommand("update huiyuan set lastlogin=@lastlogin where yonghuming=@name",myconn);
				mycomm.Parameters.AddWithValue("@lastlogin",DateTime.Now.ToString());
				mycomm.Parameters.AddWithValue("@name",Text1.Value.Trim());
				mycomm.ExecuteNonQuery();
				myconn.Close();
				Response.Redirect("default.aspx");
			}
			else
			{
				myreader.Close(); 
				myconn.Close();
				Response.Redirect("error.aspx");
			}
		}
	}
}
