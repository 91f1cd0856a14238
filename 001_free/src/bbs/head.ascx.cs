/*
 * Shows the login state in a page header from the free_huiyuan cookie. A missing cookie or the
 * value dengchu hides the control-panel and logout links and labels the login link for signing in.
 * Any other value is shown in Label1, enables both links and relabels the login link for logging
 * in again. Logging out overwrites the cookie with dengchu and goes to the site's default page.
 */
namespace free.bbs {
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    
    
    public class head : System.Web.UI.UserControl {
        protected System.Web.UI.WebControls.LinkButton dengchu;
        protected System.Web.UI.HtmlControls.HtmlAnchor kongzhimianban;
        protected System.Web.UI.HtmlControls.HtmlAnchor denglu;
        protected System.Web.UI.WebControls.Label Label1;
        private string name;
        
        private void Page_Load(System.Object sender, System.EventArgs e) {
			//判断用户是否在线
			try
			{
				// A missing cookie makes this throw, and the catch shows the logged-out header.
				Label1.Text=Request.Cookies["free_huiyuan"].Value.ToString();
                
				name=Request.Cookies["free_huiyuan"].Value.ToString();
                if (name=="dengchu")
				{
					Label1.Text="";
					kongzhimianban.Visible=false;
					dengchu.Visible=false;
					denglu.InnerText="登录";
				}
				else
				{
					denglu.InnerText="重新登录";
					kongzhimianban.Visible=true;
					dengchu.Visible=true;
				}
			} 
			catch
			{
				kongzhimianban.Visible=false;
				dengchu.Visible=false;
				denglu.InnerText="登录";
                
			}

		}

		override protected void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent() {
			this.dengchu.Click += new System.EventHandler(this.dengchu_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		private void dengchu_Click(object sender, System.EventArgs e) {
            // The cookie is overwritten rather than removed, and Page_Load treats this value as
            // logged out.
            Response.Cookies["free_huiyuan"].Value="dengchu";
			Response.Redirect("../default.aspx");
		}
	}
}
