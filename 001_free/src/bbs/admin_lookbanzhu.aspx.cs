/*
 * Admin page for the five banzhu slots (banzhu to banzhu4) of each ancestor row. It shows the
 * slots in a paged grid, clears one slot and resets the named user's dengji, or fills an empty
 * slot with an existing user and sets their dengji; either change also inserts a duanxiaoxi
 * message to the user. Access requires Session["free_quanxian"] to equal "0". Page_Load builds the
 * monn connection that the handlers reuse, fills bankuai and mokuai from ancestor.neirong on first
 * load, and rebinds the grid on every request. jibie1 and jiebie choose the slot by a value from 1
 * to 5.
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
	///		admin_lookbanzhu 的摘要说明。
	/// </summary>
	public class admin_lookbanzhu : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid mydatagrid;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox name1;
		protected System.Web.UI.WebControls.DropDownList bankuai;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.DropDownList jiebie;
		protected System.Web.UI.WebControls.DropDownList jibie1;
		protected System.Web.UI.WebControls.DropDownList mokuai;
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
			Session["jieguo"]="";
			monn=new SqlConnection(Session["str_connection"].ToString());
			monn.Open();
			string sql="select neirong from ancestor";
			SqlCommand mycmd=new SqlCommand(sql,monn);
			SqlDataReader myread=mycmd.ExecuteReader();
			// Both lists get the same neirong values; mokuai drives Button1_Click and bankuai
			// drives Button2_Click.
			if(!IsPostBack)
				while(myread.Read())
				{
					bankuai.Items.Add(myread["neirong"].ToString());
					mokuai.Items.Add(myread["neirong"].ToString());
				}
			myread.Close();
			monn.Close();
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//自定义方法

		private void bangding()
		{
			string sql="select banzhu,banzhu1,banzhu2,banzhu3,banzhu4,neirong from ancestor ";
			//创建临时内存表Dataset
			DataSet mydataset=new DataSet();
			// This Open is explicit, so bangding must be entered with monn closed; each caller
			// closes it first, since Open on an open connection throws.
			monn.Open();
			SqlDataAdapter mydata=new SqlDataAdapter(sql,monn);
			mydata.Fill(mydataset,"ancestor");
			mydatagrid.DataSource=mydataset.Tables["ancestor"].DefaultView;
			mydatagrid.DataBind();

			monn.Close();
		}

		public void ChangePage(Object sender, DataGridPageChangedEventArgs e)
		{
			mydatagrid.CurrentPageIndex=e.NewPageIndex;
			bangding();
		}
		//以下两块进行按钮响应时间的脚本编写
		private void Button1_Click(object sender, System.EventArgs e)//将该会员撤销版主身份
		{
			// mydatetime is concatenated into the INSERT as text, so the stored time uses the
			// server's current culture format.
			DateTime mydatetime=DateTime.Now;
			//判断各项输入参数
			if(name.Text=="")
			{
				Response.Write("<script>alert('您必须输入用户名！')</script>");
				Session["jieguo"]="您必须输入用户名！";
			}
			else
			{
				try
				{
				string mysql="update huiyuan set dengji='普通会员' where yonghuming=@yonghuming";
					string mysql2="";
					// The chosen value maps to the slot column that is cleared: 1 clears banzhu,
					// and 2 to 5 clear banzhu1 to banzhu4.
					switch(Convert.ToUInt32(jibie1.SelectedValue.ToString()))
					{
						case 1:
							mysql2="update ancestor set banzhu='' where neirong=@neirong";
							break;
						case 2:
							mysql2="update ancestor set banzhu1='' where neirong=@neirong";
							break;
						case 3:
							mysql2="update ancestor set banzhu2='' where neirong=@neirong";
							break;
						case 4:
							mysql2="update ancestor set banzhu3='' where neirong=@neirong";
							break;
						case 5:
							mysql2="update ancestor set banzhu4='' where neirong=@neirong";
							break;

					}
					// The two updates use independent keys: dengji by the entered name, and the
					// slot by the mokuai choice, so the name is not matched against the slot's
					// current holder.
					monn.Open();
					SqlCommand mycomm1=new SqlCommand(mysql,monn);
					mycomm1.Parameters.Add(new SqlParameter("@yonghuming",name.Text.Trim()));
					mycomm1.ExecuteNonQuery();
					SqlCommand mycomm2=new SqlCommand(mysql2,monn);
					mycomm2.Parameters.Add(new SqlParameter("@neirong",mokuai.SelectedValue));
					mycomm2.ExecuteNonQuery();
					// The sender and subject are literals, the time is embedded as text, and the
					// body and recipient go in as parameters.
					string mysql3="INSERT INTO duanxiaoxi(neirong,faqiren,jieshoufang,shijian,zhuti) VALUES(@neirong,'siteadmin',@jieshoufang,'"+mydatetime+"','对不起，您的工作不到位。')";
					mycomm1=new SqlCommand(mysql3,monn);
					mycomm1.Parameters.Add(new SqlParameter("@neirong","   示例论坛管理团队的调动，您已退出<<"+mokuai.SelectedValue.ToString()+">>版主职责。示例论坛建站资讯网于2005年2月9日发布，希望您继续参与和支持我们。"));
					mycomm1.Parameters.Add(new SqlParameter("@jieshoufang",name.Text.Trim()));
					// A failed message insert is swallowed, so the demotion still reports success.
					try
					{
						mycomm1.ExecuteNonQuery();
					}
					catch
					{
					}
					monn.Close();
					Response.Write("<script>alert('操作成功，该版主已经被降为普通会员！')</script>");
					bangding();
				}
				catch
				{
					// Any failure in the block above, including a non-numeric slot value that
					// makes ToUInt32 throw, ends here with this alert.
					Response.Write("<script>alert('该版主不存在！')</script>");
				}
			}

		}

		private void Button2_Click(object sender, System.EventArgs e)//将普通会员升级为相应版块的版主
		{
			DateTime mydatetime=DateTime.Now;
			//判断各项输入参数
			if(name1.Text=="")
			{
				Response.Write("<script>alert('您必须输入用户名！')</script>");
			}
			else
			{
				monn.Open();
				string mysql="";
				// jiebie maps 1 to banzhu and 2 to 5 to banzhu1 to banzhu4; the update switch
				// below repeats this mapping, and the two switches must stay in step.
				switch(Convert.ToUInt32(jiebie.SelectedValue.ToString()))

				{
					case 1:
						mysql="select banzhu from ancestor where neirong=@neirong";
						break;
					case 2:
						mysql="select banzhu1 from ancestor where neirong=@neirong";
						break;
					case 3:
						mysql="select banzhu2 from ancestor where neirong=@neirong";
						break;
					case 4:
						mysql="select banzhu3 from ancestor where neirong=@neirong";
						break;
					case 5:
						mysql="select banzhu4 from ancestor where neirong=@neirong";
						break;
				}				
				SqlCommand mycomm=new SqlCommand(mysql,monn);
				mycomm.Parameters.Add(new SqlParameter("@neirong",bankuai.SelectedValue));
				SqlDataReader mydata=mycomm.ExecuteReader();
				mydata.Read();
				// GetValue(0) reads whichever slot column the switch chose; NULL counts as free
				// because DBNull.ToString() is "", and blanks count as free because of Trim.
				if(mydata.GetValue(0).ToString().Trim()!="")
				{
					Response.Write("<script>alert('该版块的版主已经存在！')</script>");
					mydata.Close();
				}
				else
				{
					mydata.Close();
					string sql="",sql1;
					string sql2="select yonghuming from huiyuan where yonghuming=@yonghuming";
					mycomm=new SqlCommand(sql2,monn);
					mycomm.Parameters.Add(new SqlParameter("@yonghuming",name1.Text.ToString().Trim()));
					SqlDataReader myread=mycomm.ExecuteReader();
					// The user must already exist in huiyuan; only then are the slot and dengji
					// written, slot first.
					if(myread.Read())
					{
						myread.Close();
						switch(Convert.ToUInt32(jiebie.SelectedValue.ToString()))
						{
							case 1:
								sql="update ancestor set banzhu=@banzhu where neirong=@neirong";
								break;
							case 2:
								sql="update ancestor set banzhu1=@banzhu where neirong=@neirong";
								break;
							case 3:
								sql="update ancestor set banzhu2=@banzhu where neirong=@neirong";
								break;
							case 4:
								sql="update ancestor set banzhu3=@banzhu where neirong=@neirong";
								break;
							case 5:
								sql="update ancestor set banzhu4=@banzhu where neirong=@neirong";
								break;
						}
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
							string mysql3="INSERT INTO duanxiaoxi(neirong,faqiren,jieshoufang,shijian,zhuti) VALUES(@neirong,'siteadmin',@jieshoufang,'"+mydatetime+"','欢迎您加入示例论坛管理团队')";
							mycomm1=new SqlCommand(mysql3,monn);
							mycomm1.Parameters.Add(new SqlParameter("@neirong","   恭喜您成为示例论坛<<"+bankuai.SelectedValue.ToString()+">>新任版主。示例论坛建站资讯网于2005年2月9日发布，示例论坛全体管理员欢迎您的加盟，示例论坛的每一步成长都离不开您的参与和支持。我们相信因您的加入，示例论坛的成长会更快。让我们一起共建示例论坛吧！"));
							mycomm1.Parameters.Add(new SqlParameter("@jieshoufang",name1.Text.Trim()));
							// As with the demotion, a failed message insert does not stop the
							// success path.
							try
							{
								mycomm1.ExecuteNonQuery();
							}
							catch
							{
							}
							monn.Close();
							Session["chuli"]="升级版主成功！";
							Response.Write("<script>alert('升级版主成功！')</script>");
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
						Response.Write("<script>alert('您输入的用户不是会员！')</script>");
					}
				}
			}
		}
	}
}
