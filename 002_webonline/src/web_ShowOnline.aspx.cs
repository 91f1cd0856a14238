using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data.OleDb;

namespace web_online
{
    public class web_ShowOnline : System.Web.UI.Page
    {
        private DataSet myDst;
        private SqlDataAdapter myDad;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblPerPage")]
        private Label _lblPerPage;
        [System.Runtime.CompilerServices.AccessedThroughProperty("myCmd")]
        private SqlCommand _myCmd;
        [System.Runtime.CompilerServices.AccessedThroughProperty("chkAllowPaging")]
        private CheckBox _chkAllowPaging;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblCurrentIndex")]
        private Label _lblCurrentIndex;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblPageCount")]
        private Label _lblPageCount;
        [System.Runtime.CompilerServices.AccessedThroughProperty("myDatagrid")]
        private DataGrid _myDatagrid;
        [System.Runtime.CompilerServices.AccessedThroughProperty("myConn")]
        private SqlConnection _myConn;
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnNext")]
        private LinkButton _btnNext;
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnPrev")]
        private LinkButton _btnPrev;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblTotalRec")]
        private Label _lblTotalRec;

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
            myDatagrid.DataSource = myDst;
            myDatagrid.DataMember = "table1";
            myDatagrid.DataKeyField = "id";

            if (!IsPostBack)
            {
                BindGrid();
                ShowStats();
            }
        }

        public void PagerButtonClick(object sender, EventArgs e)
        {
            string arg = Conversions.ToString(NewLateBinding.LateGet(sender, null, "CommandArgument", new object[0], null, null, null));
            string Expression = arg;

            if (Operators.CompareString(Expression, "next", false) == 0)
            {
                if (myDatagrid.CurrentPageIndex < (myDatagrid.PageCount - 1))
                    myDatagrid.CurrentPageIndex = checked(myDatagrid.CurrentPageIndex + 1);
            }
            else if (Operators.CompareString(Expression, "prev", false) == 0)
            {
                if (myDatagrid.CurrentPageIndex > 0)
                    myDatagrid.CurrentPageIndex = checked(myDatagrid.CurrentPageIndex - 1);
            }
            else if (Operators.CompareString(Expression, "last", false) == 0)
                myDatagrid.CurrentPageIndex = checked(myDatagrid.PageCount - 1);
            else
                myDatagrid.CurrentPageIndex = System.Convert.ToInt32(arg);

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
            if (!(e.Item.ItemType == ListItemType.Header))
            {
                e.Item.Cells[2].Text = GetSystem(e.Item.Cells[2].Text);
                e.Item.Cells[3].Text = GetBrowser(e.Item.Cells[3].Text);
            }
        }

        private void chkAllowPaging_CheckedChanged(object sender, EventArgs e)
        {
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
            if (Strings.InStr(Conversions.ToString(info), "NetCaptor 6.5.0", 0) > 0)
                temp = "NetCaptor 6.5.0";
            else if (Strings.InStr(Conversions.ToString(info), "MyIe 3.1", 0) > 0)
                temp = "MyIe 3.1";
            else if (Strings.InStr(Conversions.ToString(info), "NetCaptor 6.5.0RC1", 0) > 0)
                temp = "NetCaptor 6.5.0RC1";
            else if (Strings.InStr(Conversions.ToString(info), "NetCaptor 6.5.PB1", 0) > 0)
                temp = "NetCaptor 6.5.PB1";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 5.5", 0) > 0)
                temp = "Internet Explorer 5.5";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 6.0", 0) > 0)
                temp = "Internet Explorer 6.0";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 6.0b", 0) > 0)
                temp = "Internet Explorer 6.0b";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 5.01", 0) > 0)
                temp = "Internet Explorer 5.01";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 5.0", 0) > 0)
                temp = "Internet Explorer 5.00";
            else if (Strings.InStr(Conversions.ToString(info), "MSIE 4.0", 0) > 0)
                temp = "Internet Explorer 4.01";
            else
                temp = "其它";
            return temp;
        }

        //返回操作系统类型
        public string GetSystem(object info)
        {
            string temp = default;

            if (Strings.InStr(Conversions.ToString(info), "NT 5.1", 0) > 0)
                temp += "Windows XP";
            else if (Strings.InStr(Conversions.ToString(info), "Tel", 0) > 0)
                temp += "Telport";
            else if (Strings.InStr(Conversions.ToString(info), "webzip", 0) > 0)
                temp += "webzip";
            else if (Strings.InStr(Conversions.ToString(info), "flashget", 0) > 0)
                temp += "flashget";
            else if (Strings.InStr(Conversions.ToString(info), "offline", 0) > 0)
                temp += "offline";
            else if (Strings.InStr(Conversions.ToString(info), "NT 5", 0) > 0)
                temp += "Windows 2000";
            else if (Strings.InStr(Conversions.ToString(info), "NT 4", 0) > 0)
                temp += "Windows NT4";
            else if (Strings.InStr(Conversions.ToString(info), "98", 0) > 0)
                temp += "Windows 98";
            else if (Strings.InStr(Conversions.ToString(info), "95", 0) > 0)
                temp += "Windows 95";
            else if (Strings.InStr(Conversions.ToString(info), "unix", 0) > 0 | Strings.InStr(Conversions.ToString(info), "linux", 0) > 0 | Strings.InStr(Conversions.ToString(info), "SunOS", 0) > 0 | Strings.InStr(Conversions.ToString(info), "BSD", 0) > 0)
                temp += "类Unix";
            else if (Strings.InStr(Conversions.ToString(info), "Mac", 0) > 0)
                temp += "Mac";
            else
                temp += "其它";
            return temp;
        }

        public void BindGrid()
        {
            myDad.SelectCommand = myCmd;
            myDad.Fill(myDst, "table1");
            myDatagrid.DataBind();
        }

        public void ShowStats()
        {
            lblCurrentIndex.Text = System.Convert.ToString(myDatagrid.CurrentPageIndex + 1);
            lblPageCount.Text = System.Convert.ToString(myDatagrid.PageCount);
            lblTotalRec.Text = System.Convert.ToString(myDst.Tables[0].Rows.Count);
            lblPerPage.Text = System.Convert.ToString(myDatagrid.PageSize);
        }

        #region Web Form Designer generated code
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

        }
        #endregion

        protected virtual DataGrid myDatagrid
        {
            get
            {
                return this._myDatagrid;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._myDatagrid != null)
                {
                    this._myDatagrid.ItemDataBound -= new DataGridItemEventHandler(this.myDatagrid_ItemDataBound);
                    this._myDatagrid.PageIndexChanged -= new DataGridPageChangedEventHandler(this.myDatagrid_PageIndexChanged);
                }

                this._myDatagrid = value;

                if (this._myDatagrid != null)
                {
                    this._myDatagrid.ItemDataBound += new DataGridItemEventHandler(this.myDatagrid_ItemDataBound);
                    this._myDatagrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.myDatagrid_PageIndexChanged);
                }
            }
        }

        protected virtual SqlConnection myConn
        {
            get
            {
                return this._myConn;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._myConn != null)
                {
                }
                this._myConn = value;
                if (this._myConn != null)
                {
                }
            }
        }

        protected virtual SqlCommand myCmd
        {
            get
            {
                return this._myCmd;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._myCmd != null)
                {
                }
                this._myCmd = value;
                if (this._myCmd != null)
                {
                }
            }
        }

        protected virtual Label lblCurrentIndex
        {
            get
            {
                return this._lblCurrentIndex;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._lblCurrentIndex != null)
                {
                }
                this._lblCurrentIndex = value;
                if (this._lblCurrentIndex != null)
                {
                }
            }
        }

        protected virtual Label lblPageCount
        {
            get
            {
                return this._lblPageCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._lblPageCount != null)
                {
                }
                this._lblPageCount = value;
                if (this._lblPageCount != null)
                {
                }
            }
        }

        protected virtual Label lblTotalRec
        {
            get
            {
                return this._lblTotalRec;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._lblTotalRec != null)
                {
                }
                this._lblTotalRec = value;
                if (this._lblTotalRec != null)
                {
                }
            }
        }

        protected virtual Label lblPerPage
        {
            get
            {
                return this._lblPerPage;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._lblPerPage != null)
                {
                }
                this._lblPerPage = value;
                if (this._lblPerPage != null)
                {
                }
            }
        }

        protected virtual CheckBox chkAllowPaging
        {
            get
            {
                return this._chkAllowPaging;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._chkAllowPaging != null)
                    this._chkAllowPaging.CheckedChanged -= new EventHandler(this.chkAllowPaging_CheckedChanged);
                this._chkAllowPaging = value;
                if (this._chkAllowPaging != null)
                    this._chkAllowPaging.CheckedChanged += new EventHandler(this.chkAllowPaging_CheckedChanged);
            }
        }

        protected virtual LinkButton btnNext
        {
            get
            {
                return this._btnNext;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._btnNext != null)
                {
                }
                this._btnNext = value;
                if (this._btnNext != null)
                {
                }
            }
        }

        protected virtual LinkButton btnPrev
        {
            get
            {
                return this._btnPrev;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (this._btnPrev != null)
                {
                }
                this._btnPrev = value;
                if (this._btnPrev != null)
                {
                }
            }
        }
    }
}
