/*
 * Logs a member in by looking up a huiyuan row whose yonghuming and mima equal the submitted name
 * and password. Page_Load does nothing; all the work happens in the button's server click, which
 * opens its own connection from the session connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace free.bbs
{
	/// <summary>
	/// guanlidenglu 的摘要说明。
	/// </summary>
	public class guanlidenglu : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton denglu;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Web.UI.HtmlControls.HtmlInputText name;
		protected System.Data.SqlClient.SqlCommand mycomm;
    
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.denglu.ServerClick += new System.EventHandler(this.denglu_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void denglu_ServerClick(object sender, System.EventArgs e)
		{
			string strSQL;
			
			//从管理帐号中查看与输入用户名和密码相匹配的记录
			strSQL = "select* from huiyuan where yonghuming=@name and mima=@mima";
		
			myconn =new SqlConnection(Session["str_connection"].ToString());
			mycomm = new SqlCommand(strSQL , myconn);
			mycomm.Parameters.Add(new SqlParameter("@name", SqlDbType.Char , 20));
			mycomm.Parameters["@name"].Value = name.Value ;
			mycomm.Parameters.Add(new SqlParameter("@mima", SqlDbType.Char , 20));
			mycomm.Parameters["@mima"].Value = password.Value ;

			myconn.Open();
			// Any matching row counts as a successful login; only the first one is read.
			SqlDataReader myread = mycomm.ExecuteReader();
			//如果能从数据库中得到且只得到一条匹配的记录，表示用户名和密码正确
			//否则表明登录不正确
	   
			if (myread.Read())
			{
				// 设置 cookie，并且转向
				Response.Cookies["free_huiyuan"].Value = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(name.Value.Trim(),false,Session.Timeout));
				// The cookie now holds an encrypted forms ticket for the trimmed name, not
				// persistent and lasting Session.Timeout minutes. The reader and connection are
				// closed before Redirect ends the response, and ancestor_id is passed on to
				// guanli.aspx.
				myread.Close();
				myconn.Close();
				Response.Redirect("guanli.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
			}
			else
			{
				// A failed match closes everything the same way before sending the user to
				// error1.aspx.
				myread.Close();
				myconn.Close();
				// 如果密码不符，则输出信息。
				Response.Redirect("error1.aspx");
			}

            
		}

    
    
    
    

	}
}
