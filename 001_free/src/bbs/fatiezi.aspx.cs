/*
 * Posts a new topic to the board given by the ancestor_id request parameter. Page_Load takes the
 * user name from the free_huiyuan cookie and stores the board id in Session["id"]. Unless the user
 * is "siteadmin", it checks ancestor.islock and sets suoding when the board is locked. Submit2
 * saves an upload under upload/ and leaves its name, content type and folder in Session. Submit1
 * validates the form, inserts a posts row carrying those attachment values, clears them and raises
 * the poster's jifen, fatieshu, jinqian and meili. For ancestor_id "124" the post is inserted once
 * per ancestor row instead.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.IO;
	///	<summary>
	///
	///		fatiezi 的摘要说明。
	///
	///	</summary>
	public class fatiezi : System.Web.UI.Page
	{

		
		protected System.Web.UI.HtmlControls.HtmlTextArea Info;
		protected System.Web.UI.WebControls.TextBox zhuti;
		protected System.Web.UI.WebControls.TextBox yonghuming;
		protected System.Web.UI.HtmlControls.HtmlSelect select1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.CheckBox qianming;
		protected System.Web.UI.WebControls.CheckBox tongzhi;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing2;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing3;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing4;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing5;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing6;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing7;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing8;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing9;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing10;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing11;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing12;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing13;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing14;
		protected System.Web.UI.HtmlControls.HtmlSelect stdaxiao;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlInputFile fileup;
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
		protected System.Web.UI.HtmlControls.HtmlSelect stziti;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
		protected System.Web.UI.HtmlControls.HtmlSelect styanse;
		/// <summary>
		/// These hold the member's new totals between the read of huiyuan and the UPDATE in
		/// Submit1.
		/// </summary>
		private int shu1;
		private int shu2;
		private int shu3;
		private int shu4;
		string path="";
		private bool suoding=false;//版块已锁定，不能发表新主题
		protected System.Web.UI.WebControls.RadioButtonList face;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				yonghuming.Text=Request.Cookies["free_huiyuan"].Value.ToString();
				// int.Parse throws when ancestor_id is missing or not a number, and the catch
				// turns that into a redirect to error.aspx.
				Session["id"]=int.Parse( Request.Params["ancestor_id"].ToString());
				if(yonghuming.Text=="dengchu")
				{
					Response.Redirect("error.aspx");
				}

			}
			catch
			{
				Response.Redirect("error.aspx");
			}

			


			myconn=new SqlConnection(Session["str_connection"].ToString());
			myconn.Open();

			mycomm=new SqlCommand("select islock from ancestor where ancestor_id=@ancestor_id",myconn);
			mycomm.Parameters.AddWithValue("@ancestor_id",Request.Params["ancestor_id"]);
			SqlDataReader myReader=mycomm.ExecuteReader();; 
			try
			{
			
			// If no ancestor row matches, reading islock throws and the catch only closes the
			// connection, so suoding stays false.
			myReader.Read(); 

			// The if/else pairs nest: the first else is the unlocked case, and the last else is
			// the siteadmin case, which skips the islock test. Every path closes the reader and
			// the connection.
			if(Request.Cookies["free_huiyuan"].Value.ToString()!="siteadmin")
			if (myReader["islock"].ToString()=="1")
			{ 
				Response.Write("<script>alert('对不起，该论坛模块已经被锁定，不能发表新主题>')</script>");
				myReader.Close(); 
				myconn.Close();
				Response.Write("<script>window.close()</script>");
				// suoding is a page field, so it lasts only for this request; Page_Load sets it
				// again on each post-back before Submit1 runs.
				suoding=true;
			}
			else{
				myReader.Close(); 
				myconn.Close();}			else{
				myReader.Close(); 
				myconn.Close();}
			}
			catch{

				myReader.Read(); 
				
				myconn.Close();
			}

		}
		private void Submit2_ServerClick(object sender, System.EventArgs e)
		{
			
			// There are three outcomes: an empty file, a file over 300000 bytes, or an attempt to
			// save the file.
			if(fileup.PostedFile.ContentLength==0)
			{
				Response.Write("<script>alert('你没有选择要上载的文件或者上传的文件长度为0!')</script>");
			}
			else if(fileup.PostedFile.ContentLength>300000)
			{
				Response.Write("<script>alert('你上载的文件或者上传的文件长度不能超过300K!')</script>");			
			}
			else
			{
				// GetFileName keeps only the name part, so any client folder path is dropped.
				Session["filename"]=Path.GetFileName(fileup.PostedFile.FileName);
				path=Server.MapPath("upload//");
				if(!Directory.Exists(path))
					Directory.CreateDirectory(path);
				path=path+Session["filename"].ToString();
				// A file with the same name is never overwritten; the upload is refused instead.
				if(File.Exists(path))
				{
					Response.Write("<script>alert('该文件名已经存在')</script>");
				}
				else
				{
					fileup.PostedFile.SaveAs(path);
					Session["filename"]=Path.GetFileName(fileup.PostedFile.FileName);
					Session["houzui"]=fileup.PostedFile.ContentType.ToString();
					// These three Session values are what the next successful Submit1 attaches to
					// its post, and lujing holds the physical folder path.
					Session["path"]=Server.MapPath("upload//");     				
					Response.Write("<script>alert('恭喜，文件上传成功！')</script>");					
				}
			}	
		}	
		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{ 
				// On a locked board the method returns before reopening myconn, which Page_Load
				// has already opened and closed.
				if(suoding)
					return;
          		myconn.Open();
				if(zhuti.Text=="")
				{
					Response.Write("<script>alert('***主题不能为空！')</script>");
				}
				else if(Info.Value=="")
				{
					Response.Write("<script>alert('***发表的内容不能为空！')</script>");
				}           
				else if(zhuti.Text.Length>100)
				{
					Response.Write("<script>alert('对不起，你输入的主题过长！')</script>");
				}
				else{

				     
				
					string str_html_in=null;
						// With select1 value X and subject S, the stored subject is 【X】S.
						if(select1.Value=="")
						{
							str_html_in=zhuti.Text;
						}
						else
						{
							str_html_in="【"+select1.Value+"】"+zhuti.Text;
						}
				

						string showbiaoqing="";
						// Only the first checked face counts; with none checked, lujing_pic is an
						// empty string.
						if(biaoqing1.Checked==true)
							showbiaoqing="./emotion/emotion-1.gif";
						else if(biaoqing2.Checked==true)
							showbiaoqing="./emotion/emotion-2.gif";
						else if(biaoqing3.Checked==true)
							showbiaoqing="./emotion/emotion-3.gif";
						else if(biaoqing4.Checked==true)
							showbiaoqing="./emotion/emotion-4.gif";
						else if(biaoqing5.Checked==true)
							showbiaoqing="./emotion/emotion-5.gif";
						else if(biaoqing6.Checked==true)
							showbiaoqing="./emotion/emotion-6.gif";
						else if(biaoqing7.Checked==true)
							showbiaoqing="./emotion/emotion-7.gif";
						else if(biaoqing8.Checked==true)
							showbiaoqing="./emotion/emotion-8.gif";
						else if(biaoqing9.Checked==true)
							showbiaoqing="./emotion/emotion-9.gif";
						else if(biaoqing10.Checked==true)
							showbiaoqing="./emotion/emotion-10.gif";
						else if(biaoqing11.Checked==true)
							showbiaoqing="./emotion/emotion-11.gif";
						else if(biaoqing12.Checked==true)
							showbiaoqing="./emotion/emotion-12.gif";
						else if(biaoqing13.Checked==true)
							showbiaoqing="./emotion/emotion-13.gif";
						else if(biaoqing14.Checked==true)
							showbiaoqing="./emotion/emotion-14.gif";
                         
						string showqianming;
					if(qianming.Checked==true)
							showqianming="1";
						else
							showqianming="0";
					DateTime i=DateTime.Now; 
			    	// With no upload in this session, Session["houzui"] is null and ToString
			    	// throws; the catch then sets all three attachment values to empty so the
			    	// inserts can read them.
			    	try{
				
						Session["houzui"].ToString();
			    	}
						catch{
						
						Session["filename"]="";
						Session["houzui"] ="";
						Session["path"] ="";
					      } 
						string str_SqlCommand;
						string str_SqlCommand1;
						
					
					    SqlDataReader sqldatareader;
					    SqlDataAdapter sqldataadapter;
					    DataSet dataset;
					    string str_SqlCommand3;
				        // Board id "124" takes the branch that copies the post into every board;
				        // any other id inserts a single row.
				        if(Request.Params["ancestor_id"].ToString()!="124")
						{


							// islock, isceam and isfix start at 0 here, while the copied posts
							// below use isfix 2.
							str_SqlCommand="insert into posts(zhuti,neirong,yonghuming,shijian,islock,isceam,isfix,ancestor_id,attachfile,attachfileext,lujing,lujing_pic,showqianming)"+
								"VALUES(@chuqu,@neirong,@yonghuming,@shijian,0,0,0,@ancestor_id,@attachfile,@attachfileext,@lujing,@lujing_pic,@showqianming)"; 
						
						
							mycomm=new SqlCommand(str_SqlCommand,myconn);
							mycomm.Parameters.Add(new SqlParameter("@chuqu",SqlDbType.NVarChar,50));
							// The subject goes through htmlencode, but the body from Info is
							// stored as posted.
							mycomm.Parameters["@chuqu"].Value=htmlencode(str_html_in);
							mycomm.Parameters.Add(new SqlParameter("@neirong",SqlDbType.NText));
							mycomm.Parameters["@neirong"].Value=Info.Value;
							mycomm.Parameters.AddWithValue("@yonghuming",yonghuming.Text);
							mycomm.Parameters.AddWithValue("@shijian",i.ToString());
							mycomm.Parameters.AddWithValue("@ancestor_id",Convert.ToString(Session["id"]));
							mycomm.Parameters.AddWithValue("@attachfile",Session["filename"].ToString());
							mycomm.Parameters.AddWithValue("@attachfileext",Session["houzui"].ToString());
							mycomm.Parameters.AddWithValue("@lujing",Session["path"].ToString());
							mycomm.Parameters.AddWithValue("@lujing_pic",showbiaoqing);
							mycomm.Parameters.AddWithValue("@showqianming",showqianming);
							if(mycomm.ExecuteNonQuery()==1)
							{
								//附件已随本帖保存，下一帖不再带它
								Session["filename"]="";
								Session["houzui"]="";
								Session["path"]="";
								str_SqlCommand1="select jifen,fatieshu,jinqian,meili from huiyuan WHERE yonghuming=@yonghuming";
								mycomm=new SqlCommand(str_SqlCommand1,myconn);
								mycomm.Parameters.AddWithValue("@yonghuming",yonghuming.Text);
								sqldatareader=mycomm.ExecuteReader();
								try
								{
									if (sqldatareader.Read())
									{
										// For example, jifen 200, fatieshu 9, jinqian 40 and meili
										// 6 become 210, 10, 50 and 8.
										shu1=sqldatareader.GetInt32(0)+10;
										shu2=sqldatareader.GetInt32(1)+1;
										shu3=sqldatareader.GetInt32(2)+10;
										shu4=sqldatareader.GetInt32(3)+2;
									}
									sqldatareader.Close();
								}
								catch
								{sqldatareader.Close();}

								// The totals computed above go into the SQL as literal numbers.
								str_SqlCommand ="UPDATE huiyuan SET jifen="+shu1+",fatieshu="+shu2+",jinqian="+shu3+",meili="+shu4+" WHERE yonghuming=@yonghuming";
								mycomm=new SqlCommand(str_SqlCommand,myconn);
								mycomm.Parameters.AddWithValue("@yonghuming",yonghuming.Text);
								try
								{
									// The redirect happens only when exactly one member row was
									// updated; otherwise control falls through to the final Close.
									if(mycomm.ExecuteNonQuery()==1)
									{
										myconn.Close();
										Response.Redirect("fatiechenggong.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&Page=1");
									}
								}
								catch
								{}
							}
						}

						else{


							// A failing insert ends the loop, and execution then continues with
							// the clean-up and the redirect.
							dataset=new DataSet();
							str_SqlCommand3="select ancestor_id from ancestor";
							try
							{

								sqldataadapter=new SqlDataAdapter(str_SqlCommand3,myconn);
								sqldataadapter.Fill(dataset,"wenzhang");

								try
								{	
									
									// One posts row is inserted per ancestor row, and every
									// inserted copy adds 10 jifen, 1 fatieshu, 10 jinqian and 2
									// meili. Copying to 5 boards therefore adds 50, 5, 50 and 10.
									for(int count=0;count<=dataset.Tables["wenzhang"].Rows.Count-1;count++)
									{

										str_SqlCommand="insert into posts(zhuti,neirong,yonghuming,shijian,islock,isceam,isfix,ancestor_id,attachfile,attachfileext,lujing,lujing_pic,showqianming)"+
											"VALUES(@chuqu,@neirong,@yonghuming,@shijian,0,0,2,@ancestor_id,@attachfile,@attachfileext,@lujing,@lujing_pic,@showqianming)"; 
										mycomm=new SqlCommand(str_SqlCommand,myconn);
										mycomm.Parameters.Add(new SqlParameter("@chuqu",SqlDbType.NVarChar,50));
										mycomm.Parameters["@chuqu"].Value=htmlencode(str_html_in);
										mycomm.Parameters.Add(new SqlParameter("@neirong",SqlDbType.NText));
										mycomm.Parameters["@neirong"].Value=Info.Value; 
										mycomm.Parameters.AddWithValue("@yonghuming",yonghuming.Text);
										mycomm.Parameters.AddWithValue("@shijian",i.ToString());
										mycomm.Parameters.AddWithValue("@ancestor_id",dataset.Tables["wenzhang"].Rows[count]["ancestor_id"].ToString());
										mycomm.Parameters.AddWithValue("@attachfile",Session["filename"].ToString());
										mycomm.Parameters.AddWithValue("@attachfileext",Session["houzui"].ToString());
										mycomm.Parameters.AddWithValue("@lujing",Session["path"].ToString());
										mycomm.Parameters.AddWithValue("@lujing_pic",showbiaoqing);
										mycomm.Parameters.AddWithValue("@showqianming",showqianming);
										if(mycomm.ExecuteNonQuery()==1)
										{    
							
											// The increments are done in SQL, so the old totals do
											// not need to be read first.
											string cmdText="UPDATE huiyuan SET jifen=jifen+10,fatieshu=fatieshu+1,jinqian=jinqian+10,meili=meili+2  WHERE yonghuming=@yonghuming";
											mycomm=new SqlCommand(cmdText,myconn);
											mycomm.Parameters.AddWithValue("@yonghuming",yonghuming.Text);
											mycomm.ExecuteNonQuery();

						
										}
									}
								}
								catch
								{
								
								}

								// The attachment values are cleared only after the loop, so every
								// copy carries the same attachment.
								Session["filename"]="";
								Session["houzui"]="";
								Session["path"]="";
								myconn.Close();
								Response.Redirect("fatiechenggong.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&Page=1");
							}
							catch
							{


							}
						}
				}

				// This is reached after a failed check or when no redirect happened.
				myconn.Close();
		}
 		/// <summary>
 		/// HTML special characters are encoded first and then each CRLF is replaced with
 		/// &lt;br&gt;; this order keeps the inserted tags as markup.
 		/// </summary>
 		private string htmlencode(string str)
		{ 
 			str=Server.HtmlEncode(str);
            str=str.Replace("\r\n","<br>");

			return str;
  		}
 

		private void Button1_Click(object sender, System.EventArgs e)
		{
		
			Response.Redirect("bbs_zhutiyulan.aspx");
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
		    // This clears the subject and body but leaves the attachment values in Session
		    // untouched.
		    zhuti.Text="";
			Info.Value="";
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
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Submit2.ServerClick += new System.EventHandler(this.Submit2_ServerClick);
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
