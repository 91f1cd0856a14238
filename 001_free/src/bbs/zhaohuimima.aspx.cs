/*
 * Mails a member's stored account details to the address on record. Submit1_ServerClick looks up
 * huiyuan by the text in the name box. When a row exists, it fills a System.Web.Mail message from
 * that row's email, yonghuming and mima columns and passes it to SmtpMail.Send.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web.Mail; 



namespace free.bbs
{
	public class zhaohuimima : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected SqlConnection myconn;
        protected SqlCommand mycomm;

		private void Page_Load(object sender, System.EventArgs e)
		{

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
			Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			myconn=new SqlConnection(Session["str_connection"].ToString());

			myconn.Open();
			string words;
			words="select * from huiyuan where yonghuming=@yonghuming";
			mycomm=new SqlCommand(words,myconn);
			mycomm.Parameters.Add(new SqlParameter("@yonghuming",name.Text));
			SqlDataReader myread;
			myread=mycomm.ExecuteReader();
			try
			{
				// Only the first matching row is used; an unknown name sends nothing and shows no
				// message.
				if(myread.Read())
				{
					MailMessage message = new MailMessage();
				    message.To=myread["email"].ToString().Trim();
					message.From="service@mail.example";
					message.Subject="海纳会员取回注册密码";
					message.Body="欢迎您成为海纳的一分子，请您记住您的资料：用户名："
						+myread["yonghuming"]+"，密码："+myread["mima"]+"．希望您能多提宝贵的意见！";
	                
					SmtpMail.Send(message);
				}
			}
			finally
			{
				//查无此人或发信出错时也要关闭
				myread.Close();
				// The finally also runs when Send throws, but the exception still propagates once
				// the reader and connection are closed.
				myconn.Close();
			}
		}
	}
}
