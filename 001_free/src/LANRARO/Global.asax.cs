/*
 * Keeps application-wide state for the site: a live session count in Application["user_sessions"],
 * raised in Session_Start and lowered in Session_End under Application.Lock, and the connection
 * string copied from app settings into each new session. A per-request timer is started in
 * BeginRequest, and the elapsed time is appended to the response in EndRequest. On each request
 * the value of the free_huiyuan cookie is replaced with the user name decrypted from its forms
 * ticket, so later readers of that cookie see a plain name.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;
namespace LANRARO
{
	public class Global : System.Web.HttpApplication
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{
			// Both counters must exist before any session starts, because Session_Start and
			// Session_End unbox user_sessions as int and would throw on null.
			Application["user_sessions"]=0;
			Application["count"] = 0;
		}

		protected void Session_Start(Object sender, EventArgs e)
		{

			// Lock makes the read-increment-write one step, so two sessions starting together
			// cannot both read the same old count.
			Application.Lock();
			Application["user_sessions"]=(int)Application["user_sessions"]+1;
			Application.UnLock();
			// Pages build their SqlConnection from this session value, so it has to be set before
			// any page opens the database.
			Session["str_connection"]=ConfigurationSettings.AppSettings["Connectionstring"];

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			Application["StartTime"]=DateTime.Now;
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
			DateTime Start;
			Start=(DateTime)Application["StartTime"];
			DateTime End=DateTime.Now;		
			// ts is a TimeSpan written in its default form; about 15.6 ms prints as
			// 00:00:00.0156250.
			TimeSpan ts=(End-Start);
			Response.Write("<table border=0' bgcolor='#ffffff'  width='100%'><tr><td height='20' align='center' width='100%'><font size=1 color='Silver'>页面执行耗时："+  ts +"秒<font></td></tr></table>");
		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			//登录 Cookie free_huiyuan 是登录页签发的加密票据（只证明用户名，不限时）：还原出用户名，验不过的当作已退出（dengchu）
			HttpCookie huiyuan=Request.Cookies["free_huiyuan"];
			if(huiyuan!=null)
			{
				try
				{
					// Decrypt restores the ticket and only its Name is kept; an unreadable value,
					// or a null ticket whose Name then throws, falls into the catch.
					huiyuan.Value=FormsAuthentication.Decrypt(huiyuan.Value).Name;
				}
				catch
				{
					huiyuan.Value="dengchu";
				}
			}
		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{
			Application.Lock();
			// Mirrors Session_Start so the count tracks open sessions; Session_End is raised only
			// for in-process session state.
			Application["user_sessions"]=(int)Application["user_sessions"]-1;
			Application.UnLock();
			
		
		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
