/*
 * Lets a signed-in user submit an article. Page_Load sends a missing cookie or a "dengchu" value
 * to error.aspx, copies the cookie into TextBox1 and fills leibie from ziliao_kind. tijiao_Click
 * maps the chosen category to its id, rejects an empty title or body, inserts an HTML-encoded
 * article row and then adds 15 jifen, 1 wenzhangshu, 10 jinqian and 2 meili to the cookie's user.
 * myconn is created in Page_Load and reused by the click handler, which runs after Page_Load on a
 * post-back.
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
	///		fabiaowenzhang 的摘要说明。
	/// </summary>
	public class fabiaowenzhang : System.Web.UI.Page
	{
	
		protected System.Web.UI.WebControls.Label cuowu;
		protected System.Web.UI.WebControls.TextBox biaoti;
		protected System.Web.UI.WebControls.DropDownList leibie;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox neirong;
		protected System.Web.UI.WebControls.Button tijiao;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// These hold the member's new totals between the read of huiyuan and the UPDATE in
		/// tijiao_Click.
		/// </summary>
		private int shu1;
		private int shu2;
		private int shu3;
		private int shu4;
		protected SqlConnection myconn;
		protected SqlDataAdapter mycommand;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

		    	try
				{
					// A missing cookie makes Value throw, and the catch turns that into the same
					// redirect as a "dengchu" value.
					if(Request.Cookies["free_huiyuan"].Value=="dengchu")
				{
					Response.Redirect("error.aspx");
				}  
					TextBox1.Text=Request.Cookies["free_huiyuan"].Value;
				}
				catch
				{
					Response.Redirect("error.aspx");
				}

			myconn=new SqlConnection(Session["str_connection"].ToString());
		
			string SqlCommandStr="select neirong  from ziliao_kind ";
			mycommand=new SqlDataAdapter(SqlCommandStr,myconn);
			DataSet myDataSet=new DataSet();
			myconn.Open();
			mycommand.Fill(myDataSet,"leixing");
			// The ziliao_kind query runs on every request, but leibie is filled only on the first
			// load, not on post-backs.
			if(!IsPostBack)
			{
				for(int count=0;count<=myDataSet.Tables[0].Rows.Count-1;count++)
				{
					leibie.Items.Add(myDataSet.Tables["leixing"].Rows[count]["neirong"].ToString());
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.tijiao.Click += new System.EventHandler(this.tijiao_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void tijiao_Click(object sender, System.EventArgs e)
		{
			// The chosen text is mapped back to its ziliao_kind id; if no row matches, the else
			// branch only closes the reader and connection, and nothing is saved.
			string SqlCommandStr="select id  from ziliao_kind where neirong=@neirong";
			SqlCommand mycommand=new SqlCommand(SqlCommandStr,myconn);
			mycommand.Parameters.AddWithValue("@neirong",leibie.SelectedValue.Trim().ToString());
			myconn.Open();
			SqlDataReader myReader=mycommand.ExecuteReader();
			if(myReader.Read())
			{
				string SqlCommandStr1=myReader.GetValue(0).ToString();
				myReader.Close();
				if(biaoti.Text==""||neirong.Text=="")
				{
					Response.Write("<script>alert('标题、内容都不能为空！')</script>");
				}
				else
				{   
				
					DateTime i=DateTime.Now; 
					// Every new article starts with counter 1 and flag 0, and chuqu is the user
					// name taken from TextBox1.
					SqlCommandStr="INSERT article (biaoti,chuqu,neirong,shijian,leixing,counter,flag) VALUES (@biaoti,@chuqu,@neirong,@shijian,@leixing,1,0)";
					mycommand=new SqlCommand(SqlCommandStr,myconn);
					mycommand.Parameters.Add(new SqlParameter("@biaoti",SqlDbType.NVarChar,50));
					mycommand.Parameters["@biaoti"].Value=htmlencode(biaoti.Text);
					mycommand.Parameters.Add(new SqlParameter("@chuqu",SqlDbType.NVarChar,30));
					mycommand.Parameters["@chuqu"].Value=htmlencode(TextBox1.Text);
					mycommand.Parameters.Add(new SqlParameter("@neirong",SqlDbType.NText));
					mycommand.Parameters["@neirong"].Value=htmlencode(neirong.Text.ToString());
					mycommand.Parameters.Add(new SqlParameter("@shijian",SqlDbType.DateTime,8));
					mycommand.Parameters["@shijian"].Value=i;
					mycommand.Parameters.Add(new SqlParameter("@leixing",SqlDbType.Char,2));
					mycommand.Parameters["@leixing"].Value=htmlencode(SqlCommandStr1);
					try
					{  int result=mycommand.ExecuteNonQuery();
						biaoti.Text="";
						TextBox1.Text="";  
						neirong.Text="";
						// Points are added only when exactly one article row was inserted.
						if(result==1)
						{
							string cmdText="select jifen,wenzhangshu,jinqian,meili from huiyuan WHERE yonghuming=@yonghuming";
							mycommand=new SqlCommand(cmdText,myconn);
							mycommand.Parameters.AddWithValue("@yonghuming",Request.Cookies["free_huiyuan"].Value);
							SqlDataReader myReader2=mycommand.ExecuteReader();
							bool duchu=false;//读到了会员原来的积分等，才能在其上累加
							try
							{
								if (myReader2.Read())
								{
									// For example, jifen 100, wenzhangshu 4, jinqian 50 and meili
									// 8 become 115, 5, 60 and 10.
									shu1=myReader2.GetInt32(0)+15;
									shu2=myReader2.GetInt32(1)+1;
									shu3=myReader2.GetInt32(2)+10;
									shu4=myReader2.GetInt32(3)+2;
									duchu=true;
								}
								myReader2.Close();
							}
							catch
							{myReader2.Close();}

							if(duchu)
							{
								// The totals go into the SQL as literal numbers; when the member
								// row was not read, duchu stays false and no update is sent.
								cmdText="UPDATE huiyuan SET jifen="+shu1+",wenzhangshu="+shu2+",jinqian="+shu3+",meili="+shu4+" WHERE yonghuming=@yonghuming";
								mycommand=new SqlCommand(cmdText,myconn);
								mycommand.Parameters.AddWithValue("@yonghuming",Request.Cookies["free_huiyuan"].Value);
								mycommand.ExecuteNonQuery();
							}
						}
						Response.Write("<script>alert('已添加记录！')</script>");
					}
					catch(SqlException err)
					{
						// 2627 is SQL Server's error number for a duplicate key.
						if (err.Number==2627)
							Response.Write("<script>alert('错误：已存在具有相同主键的记录！')</script>");
						else
							Response.Write("<script>alert('错误：未能添加记录，请确保正确填写了字段！')</script>");
					}

				}

				myconn.Close();
			}
			else
			{
				myReader.Close();
				myconn.Close();
			}
		}

		/// <summary>
		/// HTML special characters are encoded first and only then is each CRLF turned into
		/// &lt;br&gt;, so the added tags stay markup while the user's text shows literally.
		/// </summary>
		private string htmlencode(string str)
		{
			str=Server.HtmlEncode(str);
			str=str.Replace("\r\n","<br>");

			return str;
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{
			
		    Response.Redirect("default.aspx");
		}

	}
}
