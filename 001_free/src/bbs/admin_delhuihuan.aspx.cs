/*
 * Admin page that lists every huiyuan row in a paged, editable DataGrid and offers three writes:
 * making a user the banzhu of a chosen ancestor row, changing a user's dengji from the grid, and
 * deleting a user by name. Page_Load first requires Session["free_quanxian"] to equal "0" and
 * otherwise redirects to the admin default page. It then creates the monn connection that the
 * writing handlers reopen and close, and on first load it fills bankuai from ancestor.neirong and
 * binds the grid. bangding reloads the grid after each change.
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
	///		admin_delhuihuan 的摘要说明。
	/// </summary>
	public class admin_delhuihuan : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox name1;
		protected System.Web.UI.WebControls.DropDownList bankuai;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		private SqlConnection monn;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.WebControls.TextBox huiyuanming;
		private SqlCommand mycomm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				// A missing session value makes ToString throw, and the catch treats that like a
				// non-admin value; Response.Redirect ends the request, so nothing below runs in
				// either case.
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
				//根据条件连接数据库
			Session["chuli"]="";
			// monn is created on every request, postbacks included, because the event handlers run
			// after Page_Load and reuse this field.
			monn=new SqlConnection(Session["str_connection"].ToString());
			monn.Open();
			string sql="select neirong from ancestor";
			SqlCommand mycmd=new SqlCommand(sql,monn);
			SqlDataReader myread=mycmd.ExecuteReader();
			// The reader is opened on every request but only read on first load; on postbacks
			// bankuai keeps its items from view state.
			if(!IsPostBack)
				while(myread.Read())
				{
					bankuai.Items.Add(myread["neirong"].ToString());

				}
			myread.Close();
			monn.Close();
			if(!IsPostBack)
				bangding();
		}
		//用户定义的方法开始

		private void bangding()
		{
			// SqlDataAdapter.Fill opens monn itself when it is closed and restores its prior state
			// afterwards, so the callers here may call this with monn open or closed.
			DataSet mydataset=new DataSet();
			// Rows come in ascending zhuceshijian order.
			string sql="select yonghuming,xingbie,jifen,wenzhangshu,zhuceshijian,lastlogin,fatieshu,dengji,jinqian,meili from huiyuan order by zhuceshijian";
									
			SqlDataAdapter mydata=new SqlDataAdapter(sql,monn);
			mydata.Fill(mydataset,"huiyuan");

			DataGrid1.DataSource=mydataset.Tables["huiyuan"].DefaultView;
			DataGrid1.DataBind();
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
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
			this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
			this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//建立按钮响应事件
		private void Button1_Click(object sender, System.EventArgs e)//升级版主
		{
			//判断各项输入参数
			if(name1.Text==""||bankuai.SelectedValue=="")
			{
				Response.Write("<script>alert('您必须输入用户名！')</script>");
				Session["chuli"]="您必须输入用户名！";
			}
			else
			{
				monn.Open();
				string mysql="select banzhu from ancestor where neirong=@neirong";
				SqlCommand mycomm=new SqlCommand(mysql,monn);
				mycomm.Parameters.Add(new SqlParameter("@neirong",bankuai.SelectedValue));
				SqlDataReader mydata=mycomm.ExecuteReader();
				mydata.Read();
				// Only an empty banzhu lets the assignment go ahead; a NULL counts as empty
				// because DBNull.ToString() is "", and so does a run of spaces because of Trim.
				if(mydata["banzhu"].ToString().Trim()!="")
				{
					Response.Write("<script>alert('该版块的版主已经存在！')</script>");
					mydata.Close();
					monn.Close();
				}
				else
				{

					mydata.Close();
					string sql;
					string sql1;
					string sql2="select yonghuming from huiyuan where yonghuming=@yonghuming";
					mycomm=new SqlCommand(sql2,monn);
					mycomm.Parameters.Add(new SqlParameter("@yonghuming",name1.Text.ToString().Trim()));
					SqlDataReader myread=mycomm.ExecuteReader();
					// The user must exist in huiyuan before anything is written; the ancestor row
					// is then updated first and dengji second, as two separate commands.
					if(myread.Read())
					{
						myread.Close();
							sql="update ancestor set banzhu=@banzhu where neirong=@neirong";
					
						//需要升级为版主的用户类别设为版主
						sql1="update huiyuan set dengji='版主' where yonghuming=@yonghuming";
						
						try
						{
							SqlCommand mycomm1=new SqlCommand(sql,monn);
							mycomm1.Parameters.Add(new SqlParameter("@banzhu",name1.Text.Trim()));
							mycomm1.Parameters.Add(new SqlParameter("@neirong",bankuai.SelectedValue.ToString()));
							mycomm1.ExecuteNonQuery();
							SqlCommand mycomm2=new SqlCommand(sql1,monn);
							mycomm2.Parameters.Add(new SqlParameter("@yonghuming",name1.Text.Trim()));
							mycomm2.ExecuteNonQuery();
							monn.Close();
							Session["chuli"]="升级版主成功！";
							Response.Write("<script>alert('升级版主成功！')</script>");
							// monn is closed by now, which Fill handles, and the rebind shows the
							// new dengji.
							bangding();
						}
						catch
						{
							Response.Write("<script>alert('请检查该用户是否存在！')</script>");
							Session["chuli"]="该用户不存在！";
						}

					}
					else
					{
						myread.Close();
						monn.Close();
						Response.Write("<script>alert('您输入的用户不是会员！')</script>");
					}
				}
			}
		}

		private void DataGrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 在此处放置用户代码以处理页索引更改事件
			DataGrid1.CurrentPageIndex=e.NewPageIndex;
			bangding();
		}

		private void DataGrid1_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			DataGrid1.EditItemIndex=e.Item.ItemIndex;
			bangding();
		}

		private void DataGrid1_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// -1 leaves edit mode, and bangding redraws the rows without editors.
			DataGrid1.EditItemIndex=-1;
			bangding();
		}

		private void DataGrid1_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			mycomm=new SqlCommand("update huiyuan SET dengji=@dengji WHERE yonghuming=@yonghuming ",monn);
			// Cells[3] must hold the edit TextBox and Cells[1] the user name as text, so these
			// indexes have to follow the grid's column layout.
			mycomm.Parameters.Add(new SqlParameter("@dengji",((TextBox)e.Item.Cells[3].Controls[0]).Text));
			mycomm.Parameters.Add(new SqlParameter("@yonghuming",e.Item.Cells[1].Text.ToString()));
			// monn was closed at the end of Page_Load, so the command's connection is reopened
			// here and closed before the rebind.
			mycomm.Connection.Open();
			mycomm.ExecuteNonQuery();
			mycomm.Connection.Close();
			DataGrid1.EditItemIndex=-1;
			bangding();	
		}
		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			if(huiyuanming.Text=="")
				Response.Write("<script>alert('请先输入要删除的会员名！')</script>");
			else
			{
				monn.Open();
				string sql="delete from huiyuan where yonghuming=@yonghuming";
				SqlCommand mycomm=new SqlCommand(sql,monn);
				mycomm.Parameters.Add(new SqlParameter("@yonghuming",huiyuanming.Text.ToString().Trim()));
				// ExecuteNonQuery returns the count of deleted rows; only exactly 1 is reported as
				// success, so 0 reports the user as missing, and so would 2 from duplicate names.
				if(mycomm.ExecuteNonQuery()==1)
				{
					Response.Write("<script>alert('该会员删除成功！')</script>");
					bangding();
					huiyuanming.Text="";
				}
				else
					Response.Write("<script>alert('该会员不存在！')</script>");
				monn.Close();
			}
		}
	}
}
