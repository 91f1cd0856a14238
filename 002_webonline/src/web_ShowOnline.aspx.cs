/*
 * Shows the rz_online table in a paged DataGrid, with labels for the current page, the page count,
 * the total rows and the page size. Each load goes through BindGrid, which refills the DataSet
 * with SELECT * and rebinds the grid, followed by ShowStats to update the labels. The first
 * request loads in Page_Load. On postbacks, only the pager buttons, the grid's page change event
 * and the paging checkbox reload. While rows bind, ItemDataBound replaces the user agent text in
 * two cells with an operating system name and a browser name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace web_online
{
    public class web_ShowOnline : System.Web.UI.Page
    {
        /// <summary>
        /// Created for each page instance and filled into a table named table1, which is the grid's
        /// DataMember.
        /// </summary>
        private DataSet myDst;
        private SqlDataAdapter myDad;
        protected Label lblPerPage;
        protected SqlCommand myCmd;
        protected CheckBox chkAllowPaging;
        protected Label lblCurrentIndex;
        protected Label lblPageCount;
        protected DataGrid myDatagrid;
        protected SqlConnection myConn;
        protected LinkButton btnNext;
        protected LinkButton btnPrev;
        protected Label lblTotalRec;

        private object designerPlaceholderDeclaration;

        public web_ShowOnline()
        {
            base.Init += new EventHandler(this.Page_Init);
            base.Load += new EventHandler(this.Page_Load);
            myDst = new DataSet();
            myDad = new SqlDataAdapter();
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            this.InitializeComponent();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.myConn.ConnectionString = Module1.connStr();
            // DataSource and DataMember are set on every request, but the set is filled only by
            // BindGrid.
            myDatagrid.DataSource = myDst;
            myDatagrid.DataMember = "table1";
            myDatagrid.DataKeyField = "id";

            // Postbacks skip this load, because the handlers that change paging call BindGrid
            // themselves.
            if (!IsPostBack)
            {
                BindGrid();
                ShowStats();
            }
        }

        public void PagerButtonClick(object sender, EventArgs e)
        {
            // CommandArgument is next, prev, last or a numeric page index; for example "0" jumps
            // to the first page.
            string arg = ((LinkButton)sender).CommandArgument;

            if (arg == "next")
            {
                // The bounds checks keep the index within 0 to PageCount-1; with 5 pages at index
                // 4, next does nothing.
                if (myDatagrid.CurrentPageIndex < (myDatagrid.PageCount - 1))
                    myDatagrid.CurrentPageIndex = myDatagrid.CurrentPageIndex + 1;
            }
            else if (arg == "prev")
            {
                if (myDatagrid.CurrentPageIndex > 0)
                    myDatagrid.CurrentPageIndex = myDatagrid.CurrentPageIndex - 1;
            }
            else if (arg == "last")
                myDatagrid.CurrentPageIndex = myDatagrid.PageCount - 1;
            else
                myDatagrid.CurrentPageIndex = System.Convert.ToInt32(arg);

            // BindGrid must run before ShowStats, which reads Tables[0] of the freshly filled set.
            BindGrid();
            ShowStats();
        }

        private void myDatagrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDatagrid.CurrentPageIndex = e.NewPageIndex;
            BindGrid();
            ShowStats();
        }

        private void myDatagrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Cells 2 and 3 of each non-header item are passed through GetSystem and GetBrowser,
            // and their text is replaced with the returned label.
            if (e.Item.ItemType != ListItemType.Header)
            {
                e.Item.Cells[2].Text = GetSystem(e.Item.Cells[2].Text);
                e.Item.Cells[3].Text = GetBrowser(e.Item.Cells[3].Text);
            }
        }

        private void chkAllowPaging_CheckedChanged(object sender, EventArgs e)
        {
            // A change in paging mode takes effect only after the rebind below.
            if (chkAllowPaging.Checked)
                myDatagrid.AllowPaging = true;
            else
                myDatagrid.AllowPaging = false;
            BindGrid();
            ShowStats();
        }

        //返回浏览器类型
        public string GetBrowser(object info)
        {
            string temp;
            // Conditions are tested from top to bottom and the first match wins, so "MSIE 5.01" is
            // checked before "MSIE 5.0"; an agent that matches none becomes 其它.
            if (Convert.ToString(info).Contains("NetCaptor 6.5.0"))
                temp = "NetCaptor 6.5.0";
            else if (Convert.ToString(info).Contains("MyIe 3.1"))
                temp = "MyIe 3.1";
            else if (Convert.ToString(info).Contains("NetCaptor 6.5.0RC1"))
                temp = "NetCaptor 6.5.0RC1";
            else if (Convert.ToString(info).Contains("NetCaptor 6.5.PB1"))
                temp = "NetCaptor 6.5.PB1";
            else if (Convert.ToString(info).Contains("MSIE 5.5"))
                temp = "Internet Explorer 5.5";
            else if (Convert.ToString(info).Contains("MSIE 6.0"))
                temp = "Internet Explorer 6.0";
            else if (Convert.ToString(info).Contains("MSIE 6.0b"))
                temp = "Internet Explorer 6.0b";
            else if (Convert.ToString(info).Contains("MSIE 5.01"))
                temp = "Internet Explorer 5.01";
            else if (Convert.ToString(info).Contains("MSIE 5.0"))
                temp = "Internet Explorer 5.00";
            else if (Convert.ToString(info).Contains("MSIE 4.0"))
                temp = "Internet Explorer 4.01";
            else
                temp = "其它";
            return temp;
        }

        //返回操作系统类型
        public string GetSystem(object info)
        {
            string temp = "";

            // Order matters here too: "NT 5.1" comes before "NT 5", so an agent containing
            // "Windows NT 5.1" is reported as Windows XP rather than Windows 2000.
            if (Convert.ToString(info).Contains("NT 5.1"))
                temp += "Windows XP";
            else if (Convert.ToString(info).Contains("Tel"))
                temp += "Telport";
            else if (Convert.ToString(info).Contains("webzip"))
                temp += "webzip";
            else if (Convert.ToString(info).Contains("flashget"))
                temp += "flashget";
            else if (Convert.ToString(info).Contains("offline"))
                temp += "offline";
            else if (Convert.ToString(info).Contains("NT 5"))
                temp += "Windows 2000";
            else if (Convert.ToString(info).Contains("NT 4"))
                temp += "Windows NT4";
            else if (Convert.ToString(info).Contains("98"))
                temp += "Windows 98";
            else if (Convert.ToString(info).Contains("95"))
                temp += "Windows 95";
            else if (Convert.ToString(info).Contains("unix") || Convert.ToString(info).Contains("linux") || Convert.ToString(info).Contains("SunOS") || Convert.ToString(info).Contains("BSD"))
                temp += "类Unix";
            else if (Convert.ToString(info).Contains("Mac"))
                temp += "Mac";
            else
                temp += "其它";
            return temp;
        }

        public void BindGrid()
        {
            myDad.SelectCommand = myCmd;
            // Fill runs SELECT * each time; when myConn is closed, the adapter opens it and closes
            // it again itself.
            myDad.Fill(myDst, "table1");
            myDatagrid.DataBind();
        }

        public void ShowStats()
        {
            // The page index is zero-based, so index 0 is displayed as 1.
            lblCurrentIndex.Text = System.Convert.ToString(myDatagrid.CurrentPageIndex + 1);
            lblPageCount.Text = System.Convert.ToString(myDatagrid.PageCount);
            // The total counts all fetched rows, not only those on the current page.
            lblTotalRec.Text = System.Convert.ToString(myDst.Tables[0].Rows.Count);
            lblPerPage.Text = System.Convert.ToString(myDatagrid.PageSize);
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Sets up the query and subscribes the grid and checkbox handlers, so those controls must
        /// already exist by Page_Init.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.myConn = new System.Data.SqlClient.SqlConnection();
            this.myCmd = new System.Data.SqlClient.SqlCommand();
            // 
            // myCmd
            // 
            this.myCmd.CommandText = "SELECT * FROM rz_online";
            this.myCmd.Connection = this.myConn;
            this.myDatagrid.ItemDataBound += new DataGridItemEventHandler(this.myDatagrid_ItemDataBound);
            this.myDatagrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.myDatagrid_PageIndexChanged);
            this.chkAllowPaging.CheckedChanged += new EventHandler(this.chkAllowPaging_CheckedChanged);

        }
        #endregion
    }
}
