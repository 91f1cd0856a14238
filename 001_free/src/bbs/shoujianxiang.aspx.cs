/*
 * Binds DataGrid1 to the duanxiaoxi rows whose jieshoufang equals the free_huiyuan cookie value,
 * showing xiaoxi_id, faqiren, zhuti and shijian. DataBind1 runs on every load. A page change sets
 * the new grid page index and binds again.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using free;
	/// <summary>
	///		shoujianxiang 的摘要说明。
	/// </summary>
	public class shoujianxiang : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		private int start;
		protected void DataBind1()
		{
			SqlConnection myconn;
			myconn=new SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			// The cookie value goes in as the @jieshoufang parameter, not as part of the SQL text.
			SqlDataAdapter da=new SqlDataAdapter("SELECT xiaoxi_id,faqiren,zhuti,shijian FROM duanxiaoxi WHERE jieshoufang=@jieshoufang",myconn);
			da.SelectCommand.Parameters.Add(new SqlParameter("@jieshoufang",Request.Cookies["free_huiyuan"].Value));
			DataSet dt=new DataSet();
			da.Fill(dt,"duanxiaoxi");
			DataGrid1.DataSource=dt.Tables["duanxiaoxi"].DefaultView;
			DataGrid1.DataBind();
			myconn.Close();

		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
				start=0;
			DataBind1();
		}

		public void Page_changed(object src ,DataGridPageChangedEventArgs e)
		{
			// start is the first row offset of the new page: page index 2 with PageSize 10 gives
			// 20.
			start = e.NewPageIndex * DataGrid1.PageSize;
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			DataBind1();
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
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
