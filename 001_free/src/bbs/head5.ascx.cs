/*
 * Attaches an empty Page_Load to the Load event through OnInit and InitializeComponent, so the
 * control runs no code of its own when it loads.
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
	public class head5 : System.Web.UI.UserControl
	{


		private void Page_Load(object sender, EventArgs e)
		{
           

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
