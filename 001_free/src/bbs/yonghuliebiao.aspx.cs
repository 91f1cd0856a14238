/*
 * Shows all members, newest registration first, in a paged DataGrid, after sending visitors whose
 * free_huiyuan cookie is missing or equals dengchu to error.aspx. Page_Load sets the date and time
 * labels and calls banding on every request, postbacks included. banding reloads the whole huiyuan
 * query into a DataSet and binds the grid to it. ChangePage sets the new page index before
 * rebinding, so the grid renders that page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace free.bbs
{
    public class yonghuliebiao : System.Web.UI.Page
    {
       
        protected System.Web.UI.WebControls.Label time;
        private DateTime now = DateTime.Now;
        private DateTime now2 = DateTime.Now;
        protected SqlConnection myconn;
        protected SqlCommand mycomm;
        protected System.Web.UI.WebControls.DataGrid mydatagrid;
        int i;
        protected System.Web.UI.WebControls.Label shijian;
    

        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Response.Redirect ends the request by throwing; that throw lands in the catch,
                // which redirects to the same page, so both paths end at error.aspx.
                if (Request.Cookies["free_huiyuan"].Value == "dengchu")
                {
                    Response.Redirect("error.aspx");
                }
            }
            catch
            {
                Response.Redirect("error.aspx");
            }

            if (!IsPostBack)
            {
                i = 0;
            }



            shijian.Text = now.ToString("yyyy-MM-dd");
            // hh is the 12-hour clock without an AM/PM marker, so 14:05 shows as 02:05.
            time.Text = now2.ToString("hh:mm");

            banding();

        }



        private void banding()
        {
            DataSet ds = new DataSet();

            string selectSql = "SELECT yonghuming,xingbie,dengji,sheng,email,qq " +
                    "FROM huiyuan order by zhuceshijian desc ";


            myconn = new SqlConnection(Session["str_connection"].ToString());
            myconn.Open();

            SqlDataAdapter myda =
                new SqlDataAdapter(selectSql, myconn);

            myda.Fill(ds, "huiyuan");

            mydatagrid.DataSource = ds.Tables["huiyuan"].DefaultView;
            mydatagrid.DataBind();
            myconn.Close();

        }

        public void ChangePage(object sender,
            DataGridPageChangedEventArgs e)
        {
            // Offset of the first row on the new page: index 2 with PageSize 10 gives 20.
            i = e.NewPageIndex * this.mydatagrid.PageSize;
            this.mydatagrid.CurrentPageIndex = e.NewPageIndex;
            banding();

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
