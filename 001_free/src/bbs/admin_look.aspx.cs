/*
 * Admin-only page that shows selected huiyuan columns in a paged DataGrid. Page_Load requires
 * Session["free_quanxian"] to equal "0", redirects to the admin default page otherwise, and then
 * binds the grid on every request. ChangePage sets the new page index and binds again.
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
	///		admin_lookhuiyuan 的摘要说明。
	/// </summary>
	public class admin_lookhuiyuan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid mydatagrid;
		private SqlConnection monn ;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				if(Session["free_quanxian"].ToString()!="0")
				{
					Response.Write("<script>alert('您无权使用！！')</script>");
					Response.Redirect("../admin/default.aspx");
				}
			}
			catch
			{
				Response.Write("<script>alert('您无权使用！！')</script>");
				Response.Redirect("../admin/default.aspx");
			}
			// Binding runs on postbacks too, so a page change binds twice: once here with the old
			// index and again in ChangePage with the new one.
			bangding();
		}

		//自定义方法

		private void bangding()
		{
			// Each bind builds a fresh connection from the session string and opens and closes it
			// around Fill.
			monn=new SqlConnection(Session["str_connection"].ToString());
			//创建临时内存表Dataset
			DataSet mydataset=new DataSet();
			string sql="select yonghuming,xingbie,touxian,jifen,wenzhangshu,zhuceshijian,lastlogin,fatieshu from huiyuan";
			monn.Open();
			SqlDataAdapter mydata=new SqlDataAdapter(sql,monn);
			mydata.Fill(mydataset,"huiyuan");
			mydatagrid.DataSource=mydataset.Tables["huiyuan"].DefaultView;
			mydatagrid.DataBind();
			monn.Close();
		}

		public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
		{
			mydatagrid.CurrentPageIndex=e.NewPageIndex;
			bangding();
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
