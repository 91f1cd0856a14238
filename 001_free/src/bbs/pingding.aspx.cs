/*
 * Lets the free_huiyuan cookie value siteadmin, or a user listed as banzhu for the requested
 * ancestor_id, change a post's isceam, islock or isfix. Page_Load sets youquan on every request,
 * and Button1_Click runs after it in the same request and does nothing unless youquan is true. The
 * update also matches ancestor_id, so only posts in the checked board change. Results reach the
 * browser as alert and window.close scripts.
 */
namespace free.bbs
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using free;

	/// <summary>
	///		pingding 的摘要说明。
	/// </summary>
	public class pingding : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox zhuti;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;

		// Associations
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
		private SqlDataReader myread;
		/// <summary>
		/// This field is set anew on each request because Page_Load runs before the button click
		/// events.
		/// </summary>
		private bool youquan=false;//通过了身份验证才能评定

		// Operations
		private void  Page_Load(Object sender, EventArgs e)
		{
			myconn=new SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
		
			//验证身份
			try
			{
				if(Request.Cookies["free_huiyuan"].Value.ToString()=="siteadmin")
				{
					//超级管理员可以消除
					youquan=true;
				}
				else
				{
				
					// A missing cookie throws before this point, and the outer catch writes the
					// refusal script.
					try
					{
							//验证是否为版主
							string anc_id2=Request.Params["ancestor_id"];
							mycomm=new SqlCommand("select neirong from ancestor where (ancestor_id=@ancestor_id and banzhu=@banzhu)",myconn);
							mycomm.Parameters.Add(new SqlParameter("@ancestor_id",anc_id2));
							mycomm.Parameters.Add(new SqlParameter("@banzhu",Request.Cookies["free_huiyuan"].Value.ToString()));
							myread=mycomm.ExecuteReader();

							try
							{
								// When no ancestor row matches, Read returns false and reading
								// neirong throws, so the catch closes the reader and writes the
								// refusal script instead of setting youquan.
								myread.Read();
								string neirong=myread["neirong"].ToString().Trim();
								myread.Close();
								youquan=true;
							}
							catch
							{
								myread.Close();


								Response.Write("<script>alert('你无权评定该主题')</script>");
								Response.Write("<script>window.close()</script>");
							}
						
					}
					catch
					{
						Response.Write("<script>alert('你无权评定该主题')</script>");
						Response.Write("<script>window.close()</script>");
					}
				}
			}
			catch
			{
				Response.Write("<script>alert('你无权评定该主题')</script>");
				Response.Write("<script>window.close()</script>");
			}
			myconn.Close();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button2_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close()</script>");
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string strSql;
			if(!youquan)
				return;
			// Value 1 sets isceam 2, value 2 sets islock 1, value 3 sets isfix 2, and any other
			// value sets isfix 1. All but value 2 clear islock, so the list pages' islock-first
			// check shows the new icon.
			if(RadioButtonList1.SelectedValue=="1")
				strSql="update posts set  isceam=2,islock=0 where postid=@postid";
			else if(RadioButtonList1.SelectedValue=="2")
				strSql="update posts set  islock=1 where postid=@postid";
			else if(RadioButtonList1.SelectedValue=="3")
				strSql="update posts set  isfix=2,islock=0 where postid=@postid";
			else
				strSql="update posts set  isfix=1,islock=0 where postid=@postid";	

			//只评定所验证版块里的主题
			mycomm=new SqlCommand(strSql+" and ancestor_id=@ancestor_id",myconn);
			// The appended condition gives WHERE postid=@postid AND ancestor_id=@ancestor_id, so a
			// post outside the board checked in Page_Load affects 0 rows and reports failure.
			mycomm.Parameters.Add(new SqlParameter("@postid",Request.Params["post_id"]));
			mycomm.Parameters.Add(new SqlParameter("@ancestor_id",Request.Params["ancestor_id"]));
			mycomm.Connection.Open();
			try
			{
				if(mycomm.ExecuteNonQuery()>0)
				{
					Response.Write("<script>alert('评定成功')</script>");
					Response.Write("<script>window.close()</script>");
				}
				else
					Response.Write("<script>alert('评定失败')</script>");
			}
			catch
			{
				Response.Write("<script>alert('评定失败')</script>");
			}
			mycomm.Connection.Close();

		}
	}
}
