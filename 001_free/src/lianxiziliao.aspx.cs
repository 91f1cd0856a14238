/*
 * Lets the signed-in member view and edit their contact details (email, qq, icq, phone and home
 * page) in huiyuan. Page_Load resolves the member from the free_huiyuan cookie, and on the first
 * request only, bangding fills the text boxes from the database. The button handler writes the
 * trimmed box values back, then calls bangding again so the form shows what was stored.
 */
namespace free
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using free.bbs;

	public class lianxiziliao : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.WebControls.TextBox qq;
		protected System.Web.UI.WebControls.TextBox icq;
		protected System.Web.UI.WebControls.TextBox tell;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox free;
		protected SqlDataReader reader;
		private SqlConnection myconn;
		private SqlCommand mycom;
		protected System.Web.UI.WebControls.Label cuowu;
		private string name;
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				name=Request.Cookies["free_huiyuan"].Value.ToString();
			}
			catch
			{
				Response.Redirect("error.aspx");
			}
			myconn = new SqlConnection(Session["str_connection"].ToString());

			// Loading only on the first request keeps the values the user typed, so the button
			// handler sees them on postback.
			if(! this.IsPostBack)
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Reads the member row and copies five contact columns into the text boxes; gerenzhuye
		/// goes into the box named free. A missing row redirects to error.aspx. The method opens
		/// and closes myconn itself.
		/// </summary>
		private void bangding()
		{
			myconn.Open();
			string SqlString="select * from huiyuan where yonghuming=@yonghuming";
			mycom = new SqlCommand(SqlString,myconn);
			mycom.Parameters.Add(new SqlParameter("@yonghuming", name));
			reader = mycom.ExecuteReader();
			string tem1="";
			string tem2="";
			string tem3="";
			string tem4="";
			string tem5="";
			if(!reader.Read())
			{
				reader.Close();
				myconn.Close();
				Response.Redirect("error.aspx");
			}
			// If a column read fails, the values read so far are kept and the remaining boxes are
			// set to empty strings.
			try
			{
				tem1=reader["email"].ToString().Trim();
				tem2=reader["qq"].ToString().Trim();
				tem3=reader["icq"].ToString().Trim();
				tem4=reader["dianhua"].ToString().Trim();
				tem5=reader["gerenzhuye"].ToString().Trim();
			}
			catch
			{
			}
			email.Text = tem1;
			qq.Text= tem2;
			icq.Text= tem3;
			tell.Text= tem4;
			free.Text= tem5;
			reader.Close();
			myconn.Close();
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Email is the only required field; when it is empty, nothing is written.
			if (email.Text=="")
				Response.Write("<script>alert('出错啦：***电子邮件不能为空！')</script>");
			else
			{
				string parth="UPDATE huiyuan SET " 
					+" qq=@qq,"
					+" icq=@icq,"
					+" email=@email,"
					+" dianhua=@dianhua,"
					+" gerenzhuye=@gerenzhuye"
					+" WHERE yonghuming=@yonghuming";
				myconn.Open();
				SqlCommand mycommand = new SqlCommand(parth,myconn);
				// Each value uses a char parameter with its own size: 15 for qq and icq, 100 for
				// email and home page, and 20 for phone.
				mycommand.Parameters.Add(new SqlParameter("@qq", SqlDbType.Char,15));
				mycommand.Parameters["@qq"].Value=qq.Text.Trim();
				mycommand.Parameters.Add(new SqlParameter("@icq", SqlDbType.Char,15));
				mycommand.Parameters["@icq"].Value=icq.Text.Trim();
				mycommand.Parameters.Add(new SqlParameter("@email", SqlDbType.Char,100));
				mycommand.Parameters["@email"].Value=email.Text.Trim();
				mycommand.Parameters.Add(new SqlParameter("@gerenzhuye",SqlDbType.Char,100));
				mycommand.Parameters["@gerenzhuye"].Value=free.Text.Trim();
				mycommand.Parameters.Add(new SqlParameter("@dianhua",SqlDbType.Char,20));
				mycommand.Parameters["@dianhua"].Value=tell.Text.Trim();
				mycommand.Parameters.Add(new SqlParameter("@yonghuming", name));
				// A failed update is reported in an alert and does not stop the reload below.
				try
				{
					mycommand.ExecuteNonQuery();
					Response.Write("<script>alert('恭喜：***资料修改成功！')</script>");
				}
				catch
				{
					Response.Write("<script>alert('错误：***资料修改失败！')</script>");
				}
				myconn.Close();
				// Re-reads the row so the boxes show the stored values after the update.
				bangding();
			}			
		}
	}
}
