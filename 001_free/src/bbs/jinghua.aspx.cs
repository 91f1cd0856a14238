/*
 * Lists the posts whose isceam flag is 2, newest first, each joined with its board name from
 * ancestor, in a paged DataGrid. Every request rebinds the grid from a fresh query. The
 * page-change handler only moves the page index before rebinding.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class jinghua : System.Web.UI.Page
	{
		System.DateTime now=System.DateTime.Now;
		System.DateTime now2=System.DateTime.Now;
		
		
		
		
		
		protected System.Web.UI.WebControls.Label shijian;
		protected System.Web.UI.WebControls.Label time;
		protected System.Web.UI.WebControls.DataGrid mydatagrid;
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Data.SqlClient.SqlCommand mycomm;
		private void Page_Load(object sender, System.EventArgs e)
		{
			shijian.Text=now.ToString("yyyy-MM-dd");
			// "hh" is the 12-hour clock with no AM/PM marker.
			time.Text=now.ToString("hh:mm");
			bangding();
		}

		private void bangding()
		{
			string sql="SELECT posts.postid,posts.yonghuming,posts.zhuti,ancestor.neirong,posts.ancestor_id FROM posts,ancestor  WHERE ancestor.ancestor_id=posts.ancestor_id and isceam=2 ORDER BY posts.postid DESC";
			//建立一个到数据库的连接对象
			myconn=new SqlConnection(Session["str_connection"].ToString());
			//打开数据库连接
			myconn.Open();
			//创建一个数据适配器对象
			SqlDataAdapter checkadapter=new SqlDataAdapter(sql,myconn);			
			//把数据读取到DataSet对象中
			DataSet mydataset=new DataSet();
			checkadapter.Fill(mydataset,"posts");
			// The grid pages through this full view itself, so every page request reruns the whole
			// query.
			mydatagrid.DataSource=mydataset.Tables["posts"].DefaultView;		
			mydatagrid.DataBind();
			//数据库连接关闭
			myconn.Close();


		}
		public void ChangePage	(Object sender,DataGridPageChangedEventArgs e)
		{
			// The index must be set before bangding runs, since DataBind renders whichever page
			// CurrentPageIndex names at that moment.
			mydatagrid.CurrentPageIndex = e.NewPageIndex;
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
