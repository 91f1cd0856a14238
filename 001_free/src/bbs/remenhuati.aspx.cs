/*
 * Shows the current date and time in labels and binds a DataGrid to up to 30 posts, each joined
 * with its ancestor row's neirong. The posts are chosen from the 30 post_id values with the most
 * huifu rows. Data is rebound on every load, and again when the grid page changes.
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
	///		remenhuati 的摘要说明。
	/// </summary>
	public class remenhuati : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label shijian;
		protected System.Web.UI.WebControls.Label time;
		protected System.Web.UI.WebControls.DataGrid mydatagrid;

		private  DateTime now = DateTime.Now; //代表当前系统时间的
		private DateTime now2=DateTime.Now;
		private DateTime now3=DateTime.Today;
		// Associations
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
		//绑定数据
		private void bangding()
		{
			DataSet ds=new DataSet();
			// The subquery groups huifu by post_id and keeps the 30 with the highest count(*).
			string strSql2="SELECT top 30 posts.postid,posts.yonghuming,posts.zhuti,ancestor.neirong,posts.ancestor_id   FROM posts,ancestor  WHERE ( ancestor.ancestor_id=posts.ancestor_id and postid in (select top 30  post_id from huifu group by post_id order by count(*) desc))";
			myconn=new SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			SqlDataAdapter myda=new SqlDataAdapter(strSql2,myconn);
			myda.Fill(ds,"posts");
			mydatagrid.DataSource=ds.Tables["posts"].DefaultView;
			mydatagrid.DataBind();
			myconn.Close();
		}
		public void ChangePage(object sender, DataGridPageChangedEventArgs e)
		{   
			// The new page index must be set before rebinding, because DataBind renders the page
			// that CurrentPageIndex names.
			mydatagrid.CurrentPageIndex =e.NewPageIndex;
			bangding();
		}
		private void  Page_Load(Object sender, EventArgs e)
		{
			shijian.Text=now.ToString("yyyy-MM-dd");
			// The format hh gives a 12-hour clock, so 14:05 shows as 02:05.
			time.Text=now2.ToString("hh:mm");
			bangding();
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
