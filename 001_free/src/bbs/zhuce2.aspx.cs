/*
 * Registers a new member. Button1_Click first checks, in order, that the trimmed username is not
 * already in huiyuan, that the two password boxes match, and that the page validators pass. It
 * then inserts the member with a fixed face image and the current time, adds a welcome short
 * message from sysadmin, and redirects to zhuce_success.aspx. Failures redirect to zhucewrong.aspx
 * with id 1 (name taken), 2 (passwords differ) or 3 (insert changed no rows). Button2_Click runs
 * only the name check. Both handlers replace the shared myconn_1 and mycomm_1 fields as they go.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Web.Mail;

namespace free.bbs
{
	public class zhuce2 : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.TextBox t_yonghuming;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox t_mima;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox t_rimima;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox t_email;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;


		protected SqlConnection myconn_1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected SqlCommand mycomm_1;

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
			Button2.Click += new System.EventHandler(this.Button2_Click);
			Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		private void Button1_Click(object sender, System.EventArgs e)
		{
			myconn_1=new SqlConnection(Session["str_connection"].ToString());

			myconn_1.Open();
			string words;
			words="select * from huiyuan where yonghuming=@yonghuming";
			mycomm_1=new SqlCommand(words,myconn_1);
			// Size 15 matches the insert below, so a longer name is cut to the same 15 characters
			// both when compared and when stored.
			mycomm_1.Parameters.Add(new SqlParameter("@yonghuming",System.Data.SqlDbType.Char,15)).Value=t_yonghuming.Text.Trim();
			SqlDataReader myread;
			myread=mycomm_1.ExecuteReader();
			if(myread.Read())
			{
				myread.Close();
				myconn_1.Close();
				// Redirect ends the request by throwing, so nothing after it in the handler runs.
				Response.Redirect("zhucewrong.aspx?id=1");
			}
			else
			if(t_mima.Text!=t_rimima.Text)
			{
				myread.Close();
				myconn_1.Close();
				Response.Redirect("zhucewrong.aspx?id=2");
			}
			else
			if(Page.IsValid)
			{
				// The reader must be closed before the same connection runs the insert.
				myread.Close();
				DateTime now = DateTime.Now;
				words="Insert into huiyuan(yonghuming,mima,email,face,zhuceshijian,mimatishi,mimadaan) values(@yonghuming,@mima,@email,'face/000.GIF',@time,@wenti,@daan)";
				mycomm_1=new SqlCommand(words,myconn_1);
				mycomm_1.Parameters.Add(new SqlParameter("@yonghuming",System.Data.SqlDbType.Char,15)).Value=t_yonghuming.Text.Trim();
				// With Size 12, a longer password is cut to 12 characters when sent.
				mycomm_1.Parameters.Add(new SqlParameter("@mima",System.Data.SqlDbType.Char,12)).Value=t_mima.Text.Trim();
				mycomm_1.Parameters.Add(new SqlParameter("@email",System.Data.SqlDbType.Char,100)).Value=t_email.Text.Trim();
				mycomm_1.Parameters.Add(new SqlParameter("@wenti",System.Data.SqlDbType.Char,100)).Value=TextBox1.Text.Trim();
				mycomm_1.Parameters.Add(new SqlParameter("@daan",System.Data.SqlDbType.Char,100)).Value=TextBox2.Text.Trim();
				mycomm_1.Parameters.Add(new SqlParameter("@time",System.Data.SqlDbType.DateTime)).Value=now;

				
				// ExecuteNonQuery returns the rows affected; one inserted row gives 1 and takes
				// this branch.
				if(mycomm_1.ExecuteNonQuery()>0)
				{   
					MailMessage message = new MailMessage();
					message.To=t_email.Text;
					message.From="register@mail.example";
					message.Subject="海纳会员注册成功";
					message.Body="   欢迎您成为海纳的一分子，请您记住您的资料：用户名："
					+mycomm_1.Parameters["@yonghuming"].Value+"，密码："+mycomm_1.Parameters["@mima"].Value+"．希望您能多提宝贵的意见！";
					//写开发人员所发的短消息
					words="INSERT INTO duanxiaoxi(neirong,faqiren,jieshoufang,shijian,zhuti) " +
						"VALUES('   海纳百川建站资讯网于2005年2月9日发布，海纳百川全体管理员欢迎您的加盟，海纳百川的每一步成长都离不开您的参与和支持。我们相信因您的加入，海纳百川的成长会更快。我们将尽可能的提供更多的资料与信息，让我们一起共建海纳百川吧！','sysadmin',@jieshoufang,@time,'海纳百川全体管理员欢迎您的加入')";
					mycomm_1=new SqlCommand(words,myconn_1);
					// Parameter types are inferred here from a string and a DateTime.
					mycomm_1.Parameters.Add(new SqlParameter("@jieshoufang",t_yonghuming.Text.Trim()));
					mycomm_1.Parameters.Add(new SqlParameter("@time",now));
					// A failed welcome message is ignored, so registration still counts as
					// successful.
					try
					{
						mycomm_1.ExecuteNonQuery();
					}
					catch
					{

					}
					myconn_1.Close();
					Response.Redirect("zhuce_success.aspx");
				}
				else
				{
					myconn_1.Close();
					Response.Redirect("zhucewrong.aspx?id=3");
				}
			}
			else
			{
				// Invalid input only closes the reader and connection; the page re-renders so the
				// validation summary can show the errors.
				myread.Close();
				myconn_1.Close();
			}
		}

		/// <summary>
		/// Only reports a taken name, by redirecting; an available name leaves the page as it was.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			myconn_1=new SqlConnection(Session["str_connection"].ToString());

			myconn_1.Open();
			string words;
			words="select * from huiyuan where yonghuming=@yonghuming";
			mycomm_1=new SqlCommand(words,myconn_1);
			mycomm_1.Parameters.Add(new SqlParameter("@yonghuming",System.Data.SqlDbType.Char,15)).Value=t_yonghuming.Text.Trim();
			SqlDataReader myread;
			myread=mycomm_1.ExecuteReader();
			if(myread.Read())
			{
				myread.Close();
				myconn_1.Close();
				Response.Redirect("zhucewrong.aspx?id=1");
			}		
			myread.Close();
			myconn_1.Close();
		}


	}
}
