/*
 * Lets the signed-in member, identified by the free_huiyuan cookie value, view, add and remove
 * rows in the friend table. Page_Load opens myconn from the session's connection string, binds the
 * friend grid on the first request, and closes the connection again. Each click handler therefore
 * reopens the same myconn before querying. Adding first checks that the name exists in huiyuan,
 * and removing first checks that the member/friend pair exists in friend. Both refresh the grid
 * through DataBind1 on success and report results with script alerts.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class goodfriend : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		int start;
		System.Data.SqlClient.SqlConnection myconn;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox name1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button2;
		System.Data.SqlClient.SqlCommand mycomm;
		/// <summary>
		/// Joins the current member's friend rows to huiyuan to get each friend's details. Fill
		/// opens myconn itself when it is closed and closes it again afterwards. That lets this
		/// work both from Page_Load, where the connection is already open, and from handlers that
		/// have closed it.
		/// </summary>
		protected void DataBind1() //绑定数据到DataGrid
		{
			string sqlstr="SELECT yonghuming,xingbie,chushengriqi,qq,dianhua,email FROM huiyuan WHERE yonghuming IN (SELECT haoyou FROM friend WHERE yonghuming=@yonghuming)";
			System.Data.SqlClient.SqlDataAdapter myda=new System.Data.SqlClient.SqlDataAdapter(sqlstr,myconn);
			myda.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@yonghuming",this.Request.Cookies["free_huiyuan"].Value));
			DataSet myds=new DataSet();
			myda.Fill(myds,"haoyou");
			this.DataGrid1.DataSource=myds.Tables["haoyou"];
			this.DataGrid1.DataBind();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			myconn=new System.Data.SqlClient.SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			if(!IsPostBack)
			{
				start=0;
				this.DataBind1();
				try
				{
					// A missing friend value makes Params return null, so ToString throws and the
					// catch leaves the box empty. A request with friend=abc prefills abc.
					name.Text=Request.Params["friend"].ToString();
				}
				catch
				{
					name.Text="";
				}
			}
			myconn.Close();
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
			this.Button1.ServerClick += new System.EventHandler(this.Button1_ServerClick);
			this.Button2.ServerClick += new System.EventHandler(this.Button2_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		public void Page_Changed( System.Object send ,System.Web.UI.WebControls.DataGridPageChangedEventArgs E)
		{
			 // Offset of the first row on the new page: page index 2 with PageSize 10 gives 20.
			 // The grid is then rebound so the new page index takes effect.
			 start=E.NewPageIndex*DataGrid1.PageSize;
			this.DataGrid1.CurrentPageIndex=E.NewPageIndex;
			DataBind1();
		
		
		}

		private void Button1_ServerClick(object sender, System.EventArgs e)
		{
			if(name.Text!="")
			{
				// Page_Load left myconn closed, so it is reopened here. Every branch below, the
				// catch included, closes it again.
				myconn.Open();
				//查询用户表中，用户名与输入的名字相同的记录
				try
				{
					string mysql;
					mysql="select * from huiyuan where yonghuming=@yonghuming";
					mycomm=new System.Data.SqlClient.SqlCommand(mysql,myconn);
					mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@yonghuming",name.Text.Trim().ToString()));
					System.Data.SqlClient.SqlDataReader myread=mycomm.ExecuteReader();
					if(myread.Read())
					{
					
						// The reader must be closed before another command runs on the same
						// connection.
						myread.Close();
						//将输入的名字插入到好友表中
						string insertSql = "insert into friend(yonghuming,haoyou) VALUES (@yonghuming,@haoyou)"; 
						mycomm=new System.Data.SqlClient.SqlCommand(insertSql,myconn);
						mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@yonghuming",this.Request.Cookies["free_huiyuan"].Value));
						mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@haoyou",name.Text.Trim().ToString()));
						// Zero affected rows is reported as the name already being a friend. Any
						// exception from the lookup or the insert is swallowed by the catch after
						// the connection closes, so no alert is shown in that case.
						if(mycomm.ExecuteNonQuery()>0)
						{
							this.Response.Write("<script>alert('恭喜，已加为好友！>')</script>");
							DataBind1();	//刷新好友列表
							myconn.Close();
						}
						else
						{
							myconn.Close();
							this.Response.Write("<script>alert('对不起，该会员已经在您的好友列表中！>')</script>");
					
						}
					}
					else
					{
						myread.Close();
						myconn.Close();
					
						this.Response.Write("<script>alert('对不起，您输入的不是会员名！>')</script>");
					}
				}
				catch
				{
					myconn.Close();
				}
				
			}
			else
				this.Response.Write("<script>alert('会员名不能为空！>')</script>");
		}

		private void Button2_ServerClick(object sender, System.EventArgs e)
		{
			if(name1.Text=="")
				this.Response.Write("<script>alert('请先输入好友的用户名>')</script>");
			else
			{	//先查询要删除的好用户名是否存在
				myconn.Open();

				string mysql;
				mysql="select haoyou from friend where yonghuming=@yonghuming and haoyou=@haoyou";
				mycomm=new System.Data.SqlClient.SqlCommand(mysql,myconn);
				mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@yonghuming",this.Request.Cookies["free_huiyuan"].Value.ToString()));
				mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@haoyou",name1.Text.Trim()));
				System.Data.SqlClient.SqlDataReader myread=mycomm.ExecuteReader();
				// The delete runs only when this exact member/friend pair exists; otherwise the
				// user is told the name is not a friend.
				if(myread.Read())
				{
					string StrSql="delete from friend where yonghuming=@yonghuming and haoyou=@haoyou";

					myread.Close();
					System.Data.SqlClient.SqlCommand delcomm=new System.Data.SqlClient.SqlCommand(StrSql,myconn);
					delcomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@yonghuming",this.Request.Cookies["free_huiyuan"].Value.ToString()));
					delcomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@haoyou",name1.Text.Trim()));
					if(delcomm.ExecuteNonQuery()>0)
					{
						// The connection is closed before DataBind1, which reopens it through
						// Fill.
						myconn.Close();
						DataBind1();
						this.Response.Write("<script>alert('好友删除成功！>')</script>");
					}
					else
						myconn.Close();
				}
				
				else
				{
					myread.Close();
					myconn.Close();
					this.Response.Write("<script>alert('输入为非好友姓名！>')</script>");
				}
			}
		}


	}
}
