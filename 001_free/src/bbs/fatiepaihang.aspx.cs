/*
 * Shows up to 30 huiyuan rows with non-zero fatieshu in mydatagrid, highest fatieshu first, along
 * with today's date and the time in two labels. Page_Load fills the labels and binds on every
 * request. ChangePage sets the new page index and binds again, because bangding reloads the data
 * each time.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
	///	<summary>
	///
	///		fatiepaihang 的摘要说明。
	///
	///	</summary>
	public class fatiepaihang : System.Web.UI.Page
	{

	
		protected System.Web.UI.WebControls.Label shijian;
		protected System.Web.UI.WebControls.Label time;
		protected System.Web.UI.WebControls.DataGrid mydatagrid;
		/// <summary>
		/// These are set when the page object is created, so the values belong to the current
		/// request.
		/// </summary>
		private DateTime now=DateTime.Now;
		private DateTime now2=DateTime.Now;
		private DateTime now3=DateTime.Today;
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
	
		private void bangding()
		{
			DataSet myDataSet=new DataSet();
			string SqlCommandStr="SELECT top 30 yonghuming,dengji,fatieshu,qq,email  FROM huiyuan  WHERE fatieshu!=0  order by fatieshu desc";
			myconn=new SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			SqlDataAdapter  mycommand=new SqlDataAdapter(SqlCommandStr,myconn);
			mycommand.Fill(myDataSet,"huiyuan");
			mydatagrid.DataSource=myDataSet.Tables["huiyuan"].DefaultView;
			mydatagrid.DataBind();
			myconn.Close();
		}
		public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
		{
			mydatagrid.CurrentPageIndex=e.NewPageIndex;
			bangding();
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			   shijian.Text=now.ToString("yyyy-MM-dd");
			   // hh is the 12-hour clock with no AM/PM marker, so 14:05 shows as 02:05.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
