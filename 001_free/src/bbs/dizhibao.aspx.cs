/*
 * Lists, in DataGrid1, the yonghuming, xingbie, chushengriqi, qq, dianhua and email of every
 * huiyuan row whose yonghuming appears as a haoyou in friend for the user named by the
 * free_huiyuan cookie. Page_Load sends a request without that cookie to error.aspx and otherwise
 * binds. Page_Changed sets the grid's page and binds again, because each bind refills the grid
 * from the database.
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
	///		dizhibao 的摘要说明。
	/// </summary>
	public class dizhibao : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
        private SqlConnection myConn;
        private int start;
        public void DataBind1()
		{
			myConn=new SqlConnection(Session["str_connection"].ToString()); 
			myConn.Open();

			SqlDataAdapter  myCommand = new SqlDataAdapter("SELECT yonghuming,xingbie,chushengriqi,qq,dianhua,email FROM huiyuan WHERE yonghuming IN (SELECT haoyou FROM friend WHERE yonghuming=@yonghuming)", myConn);
			// The raw cookie value is used as the yonghuming to look up.
			myCommand.SelectCommand.Parameters.AddWithValue("@yonghuming",Request.Cookies["free_huiyuan"].Value);
			DataSet  myDataSet = new DataSet();
			myCommand.Fill(myDataSet,"huiyuan"); 
			DataGrid1.DataSource=myDataSet.Tables["huiyuan"].DefaultView;
			DataGrid1.DataBind();
			myConn.Close();
			
		}
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
                start = 0;
            // 在此处放置用户代码以初始化页面
            if (Request.Cookies["free_huiyuan"] == null)
                Response.Redirect("error.aspx");
            // This is reached only when the cookie exists, since Redirect ends the response.
            DataBind1();
 
        }
        public void Page_Changed(Object send, DataGridPageChangedEventArgs E)
        {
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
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
