/*
 * Lists and deletes the posts of one board, chosen by the ancestor_id request value, for the
 * board's moderator or the boardadmin account. Page_Load lets boardadmin through. For anyone else
 * it requires an ancestor row whose banzhu equals the free_huiyuan cookie value and stores that
 * row's neirong in Session["leibie"]; any failure redirects to guanlidenglu.aspx. The grid is
 * bound only by the search button, paging and delete, all through BindGrid. BindGrid filters by
 * the time typed in t_1, using the comparison chosen in d_2. Each of these steps opens and closes
 * myconn itself, because Page_Load has already closed it.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class guanli : System.Web.UI.Page
	{
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox t_1;
		protected System.Web.UI.WebControls.DropDownList d_2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Data.SqlClient.SqlCommand mycomm;

		private void Page_Load(object sender, System.EventArgs e)
		{
			myconn=new System.Data.SqlClient.SqlConnection(Session["str_connection"].ToString());
			myconn.Open();
			try
			{
				// The boardadmin name skips the moderator lookup, so it passes for any
				// ancestor_id.
				if((this.Request.Cookies["free_huiyuan"].Value.ToString()=="boardadmin"))
				{}
				else
				{
					try
					{
						// This is stored before the moderator check, so it is set even for a user
						// who is then redirected.
						Session["ancestor_id"]=Request.Params["ancestor_id"];
						mycomm=new System.Data.SqlClient.SqlCommand("select neirong from ancestor where ancestor_id=@ancestor_id and banzhu=@banzhu",myconn);
						mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ancestor_id",Request.Params["ancestor_id"]));
						mycomm.Parameters.Add(new System.Data.SqlClient.SqlParameter("@banzhu",this.Request.Cookies["free_huiyuan"].Value.ToString()));
					}
					catch
					{
						this.Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
					}

					System.Data.SqlClient.SqlDataReader myread=mycomm.ExecuteReader();
					try
					{  
						// When no row matches, Read returns false and the neirong indexer throws.
						// The catch then sends a user who is not the moderator to the login page.
						myread.Read();
						Session["leibie"]=myread["neirong"].ToString().Trim();
						myread.Close();
					}
					catch
					{ 
						myread.Close();
						this.Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
					}
				}


			}
			catch
			{
				// Reached when the cookie is absent, because accessing its Value throws, or when
				// the lookup itself fails.
				this.Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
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
			this.LinkButton5.Click += new System.EventHandler(this.LinkButton5_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void BindGrid()
		{
			string sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
			// Maps d_2's index to a comparison on shijian: 0 is equal, 1 is >=, 2 is <=, 3 is >,
			// and 4 is <. For example, index 3 with a value in t_1 lists posts whose shijian is
			// later than it, newest first. An empty t_1, or any other index, keeps the unfiltered
			// newest-first list. The equality case has no order by.
			switch(d_2.SelectedIndex)
			{					
				case 0:
					if(t_1.Text.Trim()=="")
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
					else
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts  where shijian=@shijian and ancestor_id=@ancestor_id ";
				break;
				case 1:
					if(t_1.Text.Trim()=="")
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
					else
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts  where shijian>=@shijian and ancestor_id=@ancestor_id order by shijian desc";
				break;
			
				case 2:
					if(t_1.Text.Trim()=="")
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
					else
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts  where shijian<=@shijian and ancestor_id=@ancestor_id order by shijian desc";
				break;

				case 3:
					if(t_1.Text.Trim()=="")
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
					else
					sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts  where shijian>@shijian and ancestor_id=@ancestor_id order by shijian desc";
				break;
			
				case 4:
					if(t_1.Text.Trim()=="")
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts where ancestor_id=@ancestor_id order by shijian desc";
					else
						sqlstr="select postid, zhuti,attachfile,shijian,attachfileext,lujing from posts  where shijian<@shijian and ancestor_id=@ancestor_id order by shijian desc ";
				break;

			}
			myconn.Open();
			System.Data.SqlClient.SqlDataAdapter myda=new System.Data.SqlClient.SqlDataAdapter(sqlstr,myconn);
			myda.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ancestor_id",Request.Params["ancestor_id"]));
			// @shijian is always added as the trimmed text, even when the chosen query does not
			// reference it.
			myda.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@shijian",t_1.Text.Trim().ToString()));
			DataSet myds=new DataSet();		
			myda.Fill(myds,"zhuti");
			this.DataGrid1.DataSource=myds.Tables["zhuti"].DefaultView;
			DataGrid1.DataBind();
			myconn.Close();
		}

		private void DataGrid1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			this.BindGrid();
		}

		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The page index must be set before BindGrid so that the refilled grid shows the
			// requested page.
			this.DataGrid1.CurrentPageIndex=e.NewPageIndex;
			this.BindGrid();
		}

		private void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			string delstr="delete from posts where postid=@postid";
			System.Data.SqlClient.SqlCommand mycommand=new System.Data.SqlClient.SqlCommand(delstr,myconn);
			mycommand.Parameters.Add( new System.Data.SqlClient.SqlParameter("@postid", System.Data.SqlDbType.Int) );
			// DataKeys holds one key per row on the current page, so ItemIndex picks the clicked
			// row's key, which is passed as the Int postid.
			mycommand.Parameters["@postid"].Value=this.DataGrid1.DataKeys[e.Item.ItemIndex];
			// myconn was closed at the end of Page_Load, so it is opened here. BindGrid then
			// reopens it to show the list without the deleted post.
			mycommand.Connection.Open();
			mycommand.ExecuteNonQuery();
			mycommand.Connection.Close();
			this.BindGrid();
		}



		private void LinkButton5_Click(object sender, System.EventArgs e)
		{
			// Passes the same board id on to guanli2.aspx.
			this.Response.Redirect("guanli2.aspx?ancestor_id="+Request.Params["ancestor_id"]+"");
		}

	
	}
}
