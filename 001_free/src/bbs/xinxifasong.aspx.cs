/*
 * Lets a member send one short message. Page_Load builds the connection from the session string,
 * sends visitors without the free_huiyuan cookie to error.aspx, and on first load fills the
 * recipient box from the jieshouren request value. fasong_Click requires a recipient, a subject
 * and a body, then inserts a row into duanxiaoxi with the cookie value as sender and the current
 * time, and answers with alert and window-closing scripts; quxiao_Click only closes the window.
 * The connection made in Page_Load is the one fasong_Click opens, which works because Load runs
 * before postback click events.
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


namespace free.bbs
{
	public class xinxifasong : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		private string UserName;
		protected System.Web.UI.WebControls.TextBox zhuti;
		protected System.Web.UI.WebControls.LinkButton fasong;
		protected System.Web.UI.WebControls.LinkButton quxiao;
		protected System.Web.UI.WebControls.Panel p2;
		protected System.Web.UI.WebControls.TextBox jieshouzhe;

		/// <summary>
		/// Created anew in Page_Load on each request and opened only by fasong_Click, which closes
		/// it after the insert whether it succeeds or fails.
		/// </summary>
		SqlConnection myconn;
        SqlCommand mycomm;

		private void GetName(string LogName)
		{
			UserName = LogName;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			myconn = new SqlConnection(Session["str_connection"].ToString());
			

			try
			{
				// Reading Value throws when the cookie is absent, which lands in the catch and
				// redirects; the value itself is not kept.
				string name = Request.Cookies["free_huiyuan"].Value.ToString();
			}
			catch
			{
				Response.Redirect("error.aspx");
			}
			if (!Page.IsPostBack) 
			{
				try
				{  
					// Params searches the query string, form, cookies and server variables; a
					// missing key yields null, ToString throws, and the catch leaves the box
					// empty.
					jieshouzhe.Text=Request.Params["jieshouren"].ToString();
				}
				catch
				{
					jieshouzhe.Text = "";
				}
			}
			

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
			fasong.Click += new System.EventHandler(this.fasong_Click);
			quxiao.Click += new System.EventHandler(this.quxiao_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void quxiao_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close()</script>");
		}

		private void fasong_Click(object sender, System.EventArgs e)
		{
			
			try
			{
                    // Checked in the order recipient, subject, body; only the first empty field is
                    // reported and nothing is written.
                    if (jieshouzhe.Text == "")
                        Response.Write("<script>alert('您必须指定一个接收人！')</script>");
                    else if (zhuti.Text == "")
                        Response.Write("<script>alert('发送主题不能为空！')</script>");
                    else if (TextBox1.Text == "")
                        Response.Write("<script>alert('发送内容不能为空！')</script>");
                    else
                    {

                        DateTime now = DateTime.Now;
                        //Open re connection.
                        myconn.Open();
                        string words;
                        words = "INSERT INTO duanxiaoxi(neirong,faqiren,jieshoufang,shijian,zhuti) " +
                            "VALUES(@neirong,@faqiren,@jieshoufang,@time,@zhuti)";
                        mycomm = new SqlCommand(words, myconn);

                        mycomm.Parameters.Add(new SqlParameter("@neirong", System.Data.SqlDbType.NText)).Value = TextBox1.Text;
                        // The sender is the raw cookie value; with Size 15, a longer string is cut
                        // to 15 characters when sent.
                        mycomm.Parameters.Add(new SqlParameter("@faqiren", System.Data.SqlDbType.Char, 15)).Value = Request.Cookies["free_huiyuan"].Value;
                        mycomm.Parameters.Add(new SqlParameter("@jieshoufang", System.Data.SqlDbType.Char, 15)).Value = jieshouzhe.Text.Trim();
                        mycomm.Parameters.Add(new SqlParameter("@time", System.Data.SqlDbType.DateTime)).Value = now;
                        mycomm.Parameters.Add(new SqlParameter("@zhuti", System.Data.SqlDbType.Char, 100)).Value = zhuti.Text;


                        // Either outcome closes the connection and the window; the exception
                        // detail is dropped and only an alert is shown.
                        try
                        {
                        
                            mycomm.ExecuteNonQuery();
                            myconn.Close();
                            Response.Write("<script>alert('短消息发送成功！')</script>");
                            Response.Write("<script>window.close()</script>");
                        }
                        catch (Exception ex)
                        {
                            myconn.Close();
                            Response.Write("<script>alert('短消息发送失败！')</script>");
                            Response.Write("<script>window.close()</script>");
                        }
                    }
			}
			catch
			{
			}
		}
	}
}
