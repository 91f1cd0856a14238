/*
 * Lists the replies (huifu rows) to one post, given by the post_id request value, and lets a
 * permitted user delete them. Page_Load sets youquan. It becomes true when an ancestor row for the
 * ancestor_id value names the cookie's member as banzhu, or when that member is boardadmin. Any
 * other user is redirected to guanlidenglu.aspx, which ends the request before BindGrid or any
 * event handler runs. Unlike guanli, the grid is bound on every request from Page_Load, and the
 * search, paging and delete handlers bind it again afterwards. BindGrid uses the same d_2/t_1 time
 * filter as guanli but orders replies oldest first.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class guanli1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList d_2;
		protected System.Web.UI.WebControls.TextBox t_1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Data.SqlClient.SqlCommand mycomm;
		protected System.Web.UI.WebControls.Literal l_1;
		

		private string sqlstr;
		private System.Data.SqlClient.SqlDataReader myread;
		private string ans;
		private bool youquan=false;//本版版主（或总版主 boardadmin）才能管理回复

		private void Page_Load(object sender, System.EventArgs e)
		{
			myconn=new System.Data.SqlClient.SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			try
			{
				ans=Request.Params["ancestor_id"];
				mycomm=new System.Data.SqlClient.SqlCommand("select neirong from ancestor where (ancestor_id=@ancestor_id and banzhu=@banzhu)",myconn);
				mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ancestor_id",Request.Params["ancestor_id"]));
				mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@banzhu",this.Request.Cookies["free_huiyuan"].Value.ToString()));
				myread=mycomm.ExecuteReader();
				try
				{  
					// When no row matches, Read returns false and the neirong indexer throws. The
					// catch then decides rights by the boardadmin name alone, and youquan becomes
					// true only after both reads succeed.
					myread.Read();
					Session["leibie"]=myread["neirong"].ToString().Trim();
					this.l_1.Text=myread["neirong"].ToString().Trim();						
					myread.Close();
					youquan=true;
				}
				catch
				{
					myread.Close();
					youquan=this.Request.Cookies["free_huiyuan"].Value.ToString()=="boardadmin";
				}


			}
			catch
			{				
			//	没有ancestor_id参数
				try
				{
					// youquan stays false on this path, so the post's topic is placed in l_1 but
					// the redirect below still follows. A failing topic lookup is swallowed.
					mycomm=new System.Data.SqlClient.SqlCommand("select zhuti from posts where postid=@post_id",myconn);
					mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@post_id",Request.Params["post_id"]));
				}
				catch
				{
					Response.Redirect("error1.aspx");
				}
				myread=mycomm.ExecuteReader();
				try
				{  
					myread.Read();				
					this.l_1.Text="主题："+myread["zhuti"].ToString().Trim();						
					myread.Close();
				}
				catch
				{
					
				}

			}
			myconn.Close();
			// Response.Redirect ends the request, so BindGrid and the event handlers run only for
			// users with youquan set.
			if(!youquan)
				Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
			// On a postback the grid is filled here with the posted t_1 and d_2 values, then
			// filled again by whichever handler fired.
			this.BindGrid();		
		}

		private void BindGrid()
		{
			try
			{
				// The join with posts drops any reply whose post_id has no matching post; every
				// selected column comes from huifu. An empty t_1 keeps all replies of the post,
				// oldest first.
				sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by huifu.shijian ";
				// Same index mapping as guanli: 0 is equal, 1 is >=, 2 is <=, 3 is >, and 4 is <
				// on huifu.shijian. For example, index 4 with a value in t_1 keeps the replies
				// before it, oldest first, while index 0 with a value has no order by.
				switch(d_2.SelectedIndex)
				{					
					case 0:
						if(t_1.Text.Trim()=="")
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by huifu.shijian ";
						else
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id and huifu.shijian=@shijian ";
						break;
					case 1:
						if(t_1.Text.Trim()=="")
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by shijian ";
						else
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id and huifu.shijian>=@shijian order by huifu.shijian ";
						break;
			
					case 2:
						if(t_1.Text.Trim()=="")
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by shijian ";
						else
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id and huifu.shijian<=@shijian order by huifu.shijian ";
						break;

					case 3:
						if(t_1.Text.Trim()=="")
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by shijian ";
						else
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id and huifu.shijian>@shijian order by huifu.shijian ";
						break;
			
					case 4:
						if(t_1.Text.Trim()=="")
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id order by shijian ";
						else
							sqlstr="select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where  huifu.post_id=@post_id and posts.postid=huifu.post_id and huifu.shijian<@shijian order by huifu.shijian ";
						break;

				}
			}
			catch
			{
			}
			myconn.Open();
			System.Data.SqlClient.SqlDataAdapter myda=new System.Data.SqlClient.SqlDataAdapter(sqlstr,myconn);
			// Request.Params also reads the query string, so post_id is taken from the page URL on
			// postbacks as well.
			myda.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@post_id",Request.Params["post_id"]));
			myda.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@shijian",t_1.Text.Trim().ToString()));
			DataSet myds=new DataSet();		
			myda.Fill(myds,"zhuti");
			this.DataGrid1.DataSource=myds.Tables["zhuti"].DefaultView;
			DataGrid1.DataBind();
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Set before BindGrid so that the refilled grid shows the requested page.
			this.DataGrid1.CurrentPageIndex=e.NewPageIndex;
			this.BindGrid();
		}

		private void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			
			this.Response.Write("nihao");
			string delstr="delete from huifu where huifu_id=@huifu_id";
			System.Data.SqlClient.SqlCommand mycommand=new System.Data.SqlClient.SqlCommand(delstr,myconn);
			mycommand.Parameters.Add( new System.Data.SqlClient.SqlParameter("@huifu_id", System.Data.SqlDbType.Int) );
			// Key of the clicked row on the current page, passed as the Int huifu_id.
			mycommand.Parameters["@huifu_id"].Value=this.DataGrid1.DataKeys[e.Item.ItemIndex];
			// Page_Load has already closed myconn and redirected anyone without youquan, so the
			// connection is reopened here. BindGrid then refills the grid without the deleted
			// reply.
			mycommand.Connection.Open();
			mycommand.ExecuteNonQuery();
			mycommand.Connection.Close();
			this.BindGrid();
		}

	}
}
