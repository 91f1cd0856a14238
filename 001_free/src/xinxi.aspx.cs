/*
 * Binds DataGrid1 to the duanxiaoxi rows whose faqiren equals the free_huiyuan cookie value,
 * showing jieshoufang instead of faqiren. It follows the same load and page-change steps as
 * shoujianxiang, rebinding on every request.
 */
namespace free
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	///		xinxi 的摘要说明。
	/// </summary>
	public class xinxi : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		private int start;
		private void DataBind1()
		{
			SqlConnection myconn;
		myconn=new SqlConnection(Session["str_connection"].ToString());

		myconn.Open();
			// The cookie value fills @faqiren, so the rows are matched on faqiren rather than
			// jieshoufang as in shoujianxiang.
			SqlDataAdapter da=new SqlDataAdapter("SELECT xiaoxi_id,jieshoufang,zhuti,shijian FROM duanxiaoxi WHERE faqiren=@faqiren",myconn);
			da.SelectCommand.Parameters.Add(new SqlParameter("@faqiren",Request.Cookies["free_huiyuan"].Value));
			DataSet dt=new DataSet();
			da.Fill(dt,"duanxiaoxi");
			DataGrid1.DataSource=dt.Tables["duanxiaoxi"].DefaultView;
			DataGrid1.DataBind();
			myconn.Close();

		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
				start=0;
			DataBind1();
		}

		public void Page_Changed(object send ,DataGridPageChangedEventArgs E)
		{
			// start becomes the row offset of the new page, for example 3 × 10 = 30, before the
			// index is set and the grid is rebound.
			start = E.NewPageIndex * DataGrid1.PageSize;
			DataGrid1.CurrentPageIndex = E.NewPageIndex;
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
