/*
 * Points the myzhuti and myhuifu links at myzhuti.aspx and myhuifu.aspx, passing the free_huiyuan
 * cookie value as name with Page=1. A missing cookie sends the visitor to error.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace free.bbs
{
	public class head2 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.HyperLink myzhuti;
		protected System.Web.UI.WebControls.HyperLink myhuifu;

		private void Page_Load(object sender, EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            try
            {
                // Without the cookie, Request.Cookies returns null and reading Value throws, so
                // control passes to the catch.
                myzhuti.NavigateUrl = "myzhuti.aspx?name=" + Request.Cookies["free_huiyuan"].Value.ToString() + "&Page=1";
                myhuifu.NavigateUrl = "myhuifu.aspx?name=" + Request.Cookies["free_huiyuan"].Value.ToString() + "&Page=1";
            }
            catch
            {
                Response.Redirect("error.aspx");
            }

		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
