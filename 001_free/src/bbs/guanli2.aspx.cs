/*
 * Lists and deletes the replies for one board, chosen by the ancestor_id request value. Unless the
 * free_huiyuan cookie holds one fixed literal, Page_Load first checks that the member in the
 * cookie moderates that board. If the check passes, it shows the board's neirong text and keeps it
 * in session. Any failure in the check redirects to guanlidenglu.aspx with the same ancestor_id.
 * BindGrid builds its query from the d_2 choice and the t_1 text, and the search, paging and
 * delete handlers call it again after Load has run, reusing the myconn field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace free.bbs
{
	/// <summary>
	/// guanli2 的摘要说明。
	/// </summary>
	public class guanli2 : System.Web.UI.Page
	{
    
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList d_2;
		protected System.Web.UI.WebControls.TextBox t_1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		/// <summary>
		/// Created in Page_Load on each request, then reopened by BindGrid and the delete handler,
		/// each of which closes it again, so it must be closed before either of them runs.
		/// </summary>
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Data.SqlClient.SqlCommand mycomm;
		protected System.Web.UI.WebControls.Literal l_1;

		/// <summary>
		/// Set by the switch in BindGrid and read right after it; a d_2 index outside 0 to 4 leaves
		/// it unset.
		/// </summary>
		string sqlstr;
		SqlDataReader myread; 
		string ans;
    
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			myconn = new SqlConnection(Session["str_connection"].ToString()); 
			myconn.Open();
			try 
			{
				// A missing cookie makes this throw, and the outer catch turns that into the
				// redirect to the login page; when the cookie holds this literal, the ownership
				// lookup is skipped and only the grid is bound.
				if(Request.Cookies["free_huiyuan"].Value.ToString()!="free911")
				{
					try 
					{
					
						ans=Request.Params["ancestor_id"];

						// The row must match both the board id and a moderator equal to the raw
						// cookie value, so a member who does not moderate this board gets no row.
						mycomm=new SqlCommand("select neirong from ancestor where (ancestor_id=@ancestor_id and banzhu=@banzhu)", myconn);
						mycomm.Parameters.Add(new SqlParameter("@ancestor_id", SqlDbType.NVarChar));
						mycomm.Parameters["@ancestor_id"].Value = Request.Params["ancestor_id"];
						mycomm.Parameters.Add(new SqlParameter("@banzhu", SqlDbType.NVarChar));
						mycomm.Parameters["@banzhu"].Value = Request.Cookies["free_huiyuan"].Value.ToString();
						myread=mycomm.ExecuteReader();
						try 
						{
							// With no matching row Read returns false, so reading neirong throws
							// and the catch below closes the reader and redirects.
							myread.Read ();
							Session["leibie"]=myread["neirong"].ToString().Trim();
							l_1.Text=myread["neirong"].ToString().Trim();
							myread.Close();
                        }
						catch 
						{
							myread.Close (); 
							Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+""); 
						}

					}
					catch 
					{
						Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+""); 
					}
				}
				
			}
			catch 
			{
				Response.Redirect("guanlidenglu.aspx?ancestor_id="+Request.Params["ancestor_id"]+""); 
                    
			}
			// Runs on every request, postbacks included; a search, page change or delete then
			// binds again from its own handler, which runs after Load.
			myconn.Close ();
			BindGrid();
        }

		private void BindGrid()
		{
			try 
				{
				// 构成帖子参数的搜索语句
				switch(d_2.SelectedIndex) 
				{ 
					// Index 0 with text matches replies whose time equals it exactly, in no set
					// order; with empty text it lists all replies oldest first. Indexes 1 to 4
					// apply >=, <=, > and < and sort newest first, e.g. index 3 with text X
					// returns replies later than X. With empty text they all list every reply
					// newest first.
					case 0: 
						// 列出所有回复 
						if( t_1.Text.Trim() == "" ) 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id order by huifu.shijian "; 
						else 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts ,huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id and huifu.shijian=@shijian "; 

						break; 
				
					case 1: 
						if( t_1.Text.Trim() == "" ) 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id order by shijian desc"; 
						else 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id and huifu.shijian>=@shijian  order by shijian desc "; 
			
						break; 
					case 2: 
						if( t_1.Text.Trim() == "" ) 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id order by shijian desc"; 
						else 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id and huifu.shijian<=@shijian  order by shijian desc "; 
			
						break; 
					case 3: 
						if( t_1.Text.Trim() == "" ) 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id order by shijian desc"; 
						else 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id and huifu.shijian>@shijian  order by shijian desc "; 
			
						break; 
					case 4: 
						if( t_1.Text.Trim() == "" ) 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id order by shijian desc"; 
						else 
							sqlstr = "select huifu.huifu_id as huifu_id,huifu.neirong as neirong ,huifu.yonghuming as yonghuming,huifu.shijian as shijian  from posts, huifu  where posts.ancestor_id=@ancestor_id and posts.postid=huifu.post_id and huifu.shijian<@shijian  order by shijian desc "; 
			
						break; 
				}
				
			} 
			catch 
			{
				
			}

			// Both parameters are always added, even when the chosen query has no @shijian, and
			// the text is sent as NVarChar for SQL Server to compare with shijian.
			myconn.Open();

			SqlDataAdapter myda = new SqlDataAdapter(sqlstr, myconn);
			myda.SelectCommand.Parameters.Add(new SqlParameter("@ancestor_id", SqlDbType.NVarChar));
			myda.SelectCommand.Parameters["@ancestor_id"].Value = Request.Params["ancestor_id"];
			myda.SelectCommand.Parameters.Add(new SqlParameter("@shijian", SqlDbType.NVarChar));
			myda.SelectCommand.Parameters["@shijian"].Value = t_1.Text.Trim();
			DataSet myds = new DataSet();
			myda.Fill(myds,"zhuti");			
			// The grid receives the whole result set; CurrentPageIndex, set by the paging handler
			// before it rebinds, picks the page shown.
			DataGrid1.DataSource = myds.Tables["zhuti"].DefaultView;
			DataGrid1.DataBind();
			myconn.Close ();

		}

		//网格分页
		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Setting the index before BindGrid makes the rebinding show the requested page.
			DataGrid1.CurrentPageIndex = e.NewPageIndex;
			BindGrid();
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
			this.DataGrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// 执行搜索按钮
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			BindGrid();
		}


		private void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// 这个字符串是分离搜索语句中用参数化语句删除数据
			string sqlsb = "delete from huifu where huifu_id=@huifu_id";
			
			
			// 建立命令对象，指向将要执行的 SQL 语句，并且提供其连接对象（connection object）。
			SqlCommand cmdDelete = new SqlCommand(sqlsb, myconn);
			
			// 创建用于指定主键的参数对象，并且设置其默认值
			cmdDelete.Parameters.Add(new SqlParameter("@huifu_id", SqlDbType.Int));
			// DataKeys holds one key per row on the current page, so the clicked row's ItemIndex
			// picks its huifu_id.
			cmdDelete.Parameters["@huifu_id"].Value = DataGrid1.DataKeys[e.Item.ItemIndex];
			
			// 执行命令字符串
			cmdDelete.Connection.Open();
			
			cmdDelete.ExecuteNonQuery();
			// 关闭联接
			cmdDelete.Connection.Close();
			// Rebinding after the delete drops the row from the grid; the connection is closed
			// first because BindGrid opens it again.
			BindGrid();
		}
	}
}
