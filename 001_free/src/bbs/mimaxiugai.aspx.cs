/*
 * Changes the signed-in member's password. Page_Load takes the user name from the free_huiyuan
 * cookie and prepares a connection without opening it. The button handler opens the connection and
 * checks the old password against the stored huiyuan.mima. When the new password passes its
 * checks, the handler writes it back and reports each outcome in a script alert.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class mimaxiugai : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox yuanmima;
		protected System.Web.UI.WebControls.TextBox xinmima1;
		protected System.Web.UI.WebControls.TextBox xinmima2;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		SqlConnection conn;
		SqlDataReader r;
		private string name;
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				name=Request.Cookies["free_huiyuan"].Value.ToString();
			}
			catch
			{
				Response.Redirect("error.aspx");
			}

			conn=new SqlConnection(Session["str_connection"].ToString());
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// The old password is compared after trimming both sides. If no member row exists, reading
		/// mima throws and the catch shows the input-error alert.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			conn.Open();
			
			SqlCommand c=new SqlCommand("select mima from huiyuan where yonghuming=@yonghuming",conn);
			c.Parameters.Add(new SqlParameter("@yonghuming", name));
			r=c.ExecuteReader();
			try
			{
				r.Read();
				if(yuanmima.Text.Trim()==r["mima"].ToString().Trim())
				{
					// The reader is closed before the update because the connection can hold only
					// one open reader at a time.
					r.Close();
					if(xinmima1.Text.Trim()=="")
						Response.Write("<script>alert('新密码不能为空!')</script>");
					else
						if(xinmima1.Text.Trim()==xinmima2.Text.Trim() && xinmima2.Text.Trim()!="" && Page.IsValid)
					{
						c=new SqlCommand("update huiyuan set mima=@mima where yonghuming=@yonghuming",conn);
						// The new password is sent as a char parameter of size 15.
						c.Parameters.Add(new SqlParameter("@mima",SqlDbType.Char,15));
						c.Parameters["@mima"].Value=xinmima1.Text.Trim();
						c.Parameters.Add(new SqlParameter("@yonghuming", name));
						c.ExecuteNonQuery();
						Response.Write("<script>alert('密码修改成功!')</script>");
						conn.Close();
					}
						else
							Response.Write("<script>alert('新密码不一致!!')</script>");
				}
				else
					Response.Write("<script>alert('旧密码不正确!')</script>");
			}
			catch
			{
				Response.Write("<script>alert('错误，你的输入有误!')</script>");
			}
			// After the success path's own Close, this call does nothing; on every other path it
			// releases the connection.
			conn.Close();
		}
	}
}
