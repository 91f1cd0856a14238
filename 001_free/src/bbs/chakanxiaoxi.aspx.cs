/*
 * Shows one duanxiaoxi message, chosen by the id request value, only to its recipient: the row
 * must match xiaoxi_id and have a jieshoufang equal to the free_huiyuan cookie value, otherwise
 * the request goes to error.aspx. The sender and subject are HTML-encoded into Literals, the
 * sender is also kept in Session["post"], and the message is then flagged islook='1'.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	
	/// <summary>
	///		chakanxiaoxi 的摘要说明。
	/// </summary>
	public class chakanxiaoxi : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal zhuti;
		protected System.Web.UI.WebControls.TextBox neirong;
		protected System.Web.UI.WebControls.Literal fasongzhe;
		private SqlConnection monn;
		private SqlCommand cmd;
		private SqlDataReader read;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string xiaoxi_id=Request.Params["id"].ToString();
			monn=new SqlConnection(Session["str_connection"].ToString());

			//只有收件人能看
			string mysql="select faqiren,zhuti,neirong from duanxiaoxi where xiaoxi_id=@xiaoxi_id and jieshoufang=@jieshoufang";
			
			monn.Open();
			cmd=new SqlCommand(mysql,monn);
			cmd.Parameters.Add(new SqlParameter("@xiaoxi_id",xiaoxi_id));
			// A missing cookie falls back to an empty name instead of throwing.
			cmd.Parameters.Add(new SqlParameter("@jieshoufang",Request.Cookies["free_huiyuan"]==null?"":Request.Cookies["free_huiyuan"].Value));
			read=cmd.ExecuteReader();
			if(!read.Read())
			{
				read.Close();
				monn.Close();
				// Redirect ends the request, so the reads below run only when a row was found.
				Response.Redirect("error.aspx");
			}
			// GetString(0) and GetString(1) follow the select order faqiren, zhuti, and throw on a
			// NULL value.
			fasongzhe.Text=Server.HtmlEncode(read.GetString(0).ToString().Trim());
			Session["post"]=fasongzhe.Text;
			zhuti.Text=Server.HtmlEncode(read.GetString(1).ToString().Trim());
			// The body goes into a TextBox, which encodes its text when it renders.
			neirong.Text=read["neirong"].ToString();
			
			read.Close();

			string sql1=" update duanxiaoxi set islook='1' where xiaoxi_id=@xiaoxi_id";
			cmd=new SqlCommand(sql1,monn);
			cmd.Parameters.Add(new SqlParameter("@xiaoxi_id",Request.Params["id"]));
			// ExecuteReader runs the UPDATE just as ExecuteNonQuery would, and closing monn also
			// ends the unused reader.
			cmd.ExecuteReader();
			monn.Close();
		}

		#region Web Form 设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
