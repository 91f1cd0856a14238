/*
 * Reads one row of the ancestor table, chosen by the request's ancestor_id, and publishes its
 * neirong and up to five banzhu columns into session keys for other pages to render. Page_Load
 * opens a connection from the session's str_connection value and empties the six keys. It fills
 * them only when a row is found, turning each nonempty banzhu column into an HTML link to
 * hyziliaochakan.aspx. OnInit attaches Page_Load to the Load event.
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
    public class head1 : System.Web.UI.UserControl
    {

        private void Page_Load(object sender, EventArgs e)
        {
			// A missing str_connection session value throws here, before the try, so no connection
			// has been opened.
			SqlConnection conn=new SqlConnection(Session["str_connection"].ToString());
			conn.Open();
			try
			{
	            //******分论坛
				SqlCommand myquery=new SqlCommand("select neirong,banzhu,banzhu1,banzhu2,banzhu3,banzhu4  from ancestor where ancestor_id=@ancestor_id",conn);
				// Request.Params also searches form fields, cookies and server variables. If no
				// ancestor_id is found, ToString throws inside the try.
				myquery.Parameters.AddWithValue("@ancestor_id", Request.Params["ancestor_id"].ToString());
				SqlDataReader myreader=myquery.ExecuteReader();
				//清空前一个版块留下的版块名与版主
				Session["leibie"]="";
				Session["name"]="";
				Session["name1"]="";
				Session["name2"]="";
				Session["name3"]="";
				Session["name4"]="";
				// Only the first matching row is read. With no match, every key stays an empty
				// string, so no board from an earlier request shows through.
				if(myreader.Read())
				{
	                //****设置版区分论坛*****
					Session["leibie"]=myreader["neirong"].ToString().Trim();
	                // A DBNull or whitespace-only column trims to "" and leaves the key empty. The
	                // UserId value is URL-encoded and then HTML-encoded for the quoted href, while
	                // the visible text is only HTML-encoded. For example, "a b" appears in the
	                // link as "a+b".
	                if (myreader["banzhu"].ToString().Trim()!="")
					    Session["name"]="<A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+Server.HtmlEncode(Server.UrlEncode(myreader["banzhu"].ToString().Trim()))+"' target='_blank'><font face='宋体'><font color=Red>"  +Server.HtmlEncode(myreader["banzhu"].ToString().Trim())+"</font></font> </b></A>";
	                // Keys name1 to name4 start with a "|" separator and use #800000 instead of
	                // Red, so the concatenated keys read as a bar-separated list after the first
	                // name.
	                if (myreader["banzhu1"].ToString().Trim() != "")
	                    Session["name1"] = "|<A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId=" + Server.HtmlEncode(Server.UrlEncode(myreader["banzhu1"].ToString().Trim())) + "' target='_blank'><font face='宋体'><font color=#800000>" + Server.HtmlEncode(myreader["banzhu1"].ToString().Trim()) + "</font></font> </b></A>";
	                if (myreader["banzhu2"].ToString().Trim() != "")
	                    Session["name2"] = "|<A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId=" + Server.HtmlEncode(Server.UrlEncode(myreader["banzhu2"].ToString().Trim())) + "' target='_blank'><font face='宋体'><font color=#800000>" + Server.HtmlEncode(myreader["banzhu2"].ToString().Trim()) + "</font></font> </b></A>";
	                if (myreader["banzhu3"].ToString().Trim() != "")
	                    Session["name3"] = "|<A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId=" + Server.HtmlEncode(Server.UrlEncode(myreader["banzhu3"].ToString().Trim())) + "' target='_blank'><font face='宋体'><font color=#800000>" + Server.HtmlEncode(myreader["banzhu3"].ToString().Trim()) + "</font></font> </b></A>"; 
	                if (myreader["banzhu4"].ToString().Trim() != "")
	                    Session["name4"] = "|<A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId=" + Server.HtmlEncode(Server.UrlEncode(myreader["banzhu4"].ToString().Trim())) + "' target='_blank'><font face='宋体'><font color=#800000>" + Server.HtmlEncode(myreader["banzhu4"].ToString().Trim()) + "</font></font> </b></A>"; 
	            }
				myreader.Close();
			}
			finally
			{
				// 查询出错（如缺少 ancestor_id）时也要关闭连接
				conn.Close();
			}
        }

        protected override void OnInit(EventArgs e)
        {
            // Without this call Page_Load is never attached and the keys are never set.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
