/*
 * Renders one forum thread and accepts replies to it. Page_Load raises the thread's renqi counter,
 * shows the opening post and its author from posts joined with huiyuan, and credits that author
 * one meili. It then loads the replies for post_id, has Get_zhuti work out a 20-row page window,
 * and appends HTML for that window to Session["huifu"], with the paging bar from Set_daohang.
 * Submit1 checks the lock flags on the board and the post, inserts the reply, credits the replier
 * and the thread author, and redirects. xiazai streams the post's attachment. The click handlers
 * reopen myconn, which Page_Load creates earlier in the same request.
 */
namespace free.bbs
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using System.Data;
	using System.Data.SqlClient;

	using System.Web.UI; //Page
	using System.IO;


	public class huifu :System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label name;
		protected System.Web.UI.HtmlControls.HtmlImage face;
		protected System.Web.UI.HtmlControls.HtmlImage touxiang;
		protected System.Web.UI.WebControls.Label touxian;
		protected System.Web.UI.WebControls.Label dengji;
		protected System.Web.UI.WebControls.Image jinqian1;
		protected System.Web.UI.WebControls.Image meili1;
		protected System.Web.UI.WebControls.Label tishi;
		protected System.Web.UI.WebControls.Label wenzhang;
		protected System.Web.UI.WebControls.Label jifen;
		protected System.Web.UI.WebControls.Label chengshi;
		protected System.Web.UI.WebControls.Label shijian;
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Data.SqlClient.SqlCommand mycomm;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label post;
		protected System.Web.UI.HtmlControls.HtmlImage IMG3;
		protected System.Web.UI.HtmlControls.HtmlImage IMG1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit2;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit3;
		protected System.Web.UI.HtmlControls.HtmlTable table;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox qianming_2;
		/// <summary>
		/// Shared by Get_zhuti and Page_Load; each overwrites it before building its adapter.
		/// </summary>
		private string sqlstr="";
		/// <summary>
		/// Page size used by Get_zhuti for the window and by Set_daohang for its page count.
		/// </summary>
		protected const int Record_Per_Page = 20;
		
		/// <summary>
		/// Builds the paging bar as first, previous, a block of up to ten numbered links, next and
		/// last, each linking back here with the request's ancestor_id and post_id. It reads nPage
		/// and nPageCount, so it must run after those are set.
		/// </summary>
		protected string Set_daohang()
		{
			string fenye;
			string First_page;
			string Pre_page;
			string Mid_page=null;
			string Next_page;
			string Last_page;

			// int.Parse throws if post_id is missing or not numeric, so the bar cannot be built
			// without it.
			Pre_page="&nbsp;<A title='上一页'  href='huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page="+(nPage-1)+"'><FONT color='#0000ff'>上一页</FONT></A>";
			// Numbered links come in blocks of ten. For nPage=13 and nPageCount=15, mid is 1 and
			// the links run 11 to 15.
			int mid=(nPage-1)/10;
			for(int i=(mid*10)+1;i<=(mid+1)*10 && i<=nPageCount;i++)
			{
				string z;
				// The current page number is red inside the outer blue FONT; the others are blue.
				if(i==nPage)
					z="<FONT color='red'>"+i+"</FONT>";
				else
					z="<FONT color='#0000ff'>"+i+"</FONT>";
				Mid_page=Mid_page+"&nbsp;<A href='huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page="+i+"'><FONT color='#0000ff'>"+z+"</FONT></A>";
			}

			First_page="<A title='首页'  href='huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page=1'><FONT  color='#0000ff'>首页</FONT></A>";

			Next_page="&nbsp;<A title='下一页'  href='huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page="+(nPage+1)+"'><FONT color='#0000ff'>下一页</FONT></A> ";
			Last_page="&nbsp;<A title='尾页'  href='huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page="+nPageCount+"'><FONT  color='#0000ff'>尾页</FONT></A> ";

			// On the first page, first and previous become plain text with no link.
			if(nPage==1)
			{
				First_page="首页";
				Pre_page="&nbsp;上一页";
			}

			// On the last page, next and last become plain text. With a single page, both this and
			// the first-page case apply.
			if(nPage==nPageCount)
			{
				Next_page="&nbsp;下一页";
				Last_page="&nbsp;尾页";
			}
			fenye=First_page+Pre_page+Mid_page+Next_page+Last_page;
			return fenye;
		}

		/// <summary>
		/// Set by Get_zhuti: total reply count, page count, current page, and the zero-based
		/// inclusive row range nStart..nEnd shown on that page.
		/// </summary>
		protected int nRecCount;
		protected int nPageCount;
		protected int nPage=1;
		protected int nStart;
		protected int nEnd;
		protected int nPageEnd;

		/// <summary>
		/// Counts the replies to post_id and sets the paging fields. Only the row count of this
		/// result is read here; the rows shown come from a second query in Page_Load.
		/// </summary>
		protected void Get_zhuti()
		{
			//数据库读入所有记录
			sqlstr="select shijian,lujing_pic,neirong,post_id,huifu_id,huifu.yonghuming,jifen,dengji,wenzhangshu,fatieshu,qianming,qianming_pic,shi from huiyuan,huifu where (huifu.yonghuming=huiyuan.yonghuming) and (post_id=@post_id) Order by huifu_id desc";
			SqlDataAdapter mydata=new SqlDataAdapter (sqlstr,  myconn);
			mydata.SelectCommand.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
			DataSet myds=new DataSet();
			mydata.Fill(myds,"hui");

			//开始分页  利用sqldataadapter优势
			int nRecCount=myds.Tables[0].Rows.Count;
			// Convert.ToInt32 turns a missing Page into 0 and throws on non-numeric text.
			nPage=Convert.ToInt32(Request.Params["Page"]);
			// The local count shadows the field, so it is copied across for Session and
			// Set_daohang.
			this.nRecCount=nRecCount;
			//总页数
			if(nRecCount>0)
				nPageCount = nRecCount / Record_Per_Page;
			// Rounds the page count up. With 45 replies, 45/20 gives 2 and the remainder of 5 adds
			// one, so there are 3 pages. With 0 replies nPageCount keeps its default of 0.
			if((nRecCount%Record_Per_Page)>0)
				nPageCount++;
    			//页数的合法性检查
			if(nPage<1)nPage=1;
			// Clamps to the last page. With no replies this pulls nPage back to 0, giving nStart
			// -20 and nEnd -1. Page_Load only uses the range when rows exist.
			if(nPage>nPageCount)
				nPage = nPageCount;
			//返回当前页的起始记录数
			nStart=Record_Per_Page*(nPage-1);
			//当前页最后一条记录数
			nEnd=nStart+Record_Per_Page-1;
			// Trims the last page. With 45 replies on page 3, nStart is 40 and nEnd goes from 59
			// down to 44.
			if(nEnd>nRecCount-1)
				nEnd = nRecCount-1;

		}
		/// <summary>
		/// Runs before the button handlers on a postback, so myconn, name.Text and nPageCount are
		/// ready when they run.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// ToString throws if Page is absent. The reply form huifu1 is shown only for the exact
			// strings "1" or "0".
			if(Request.Params["Page"].ToString()=="1" || Request.Params["Page"].ToString()=="0")
				huifu1.Visible=true;
			else
				huifu1.Visible=false;

			// Cleared because the reply loop below appends to it.
			Session["huifu"]="";

			try
			{
				// A missing cookie raises NullReferenceException, which shows the not-logged-in
				// text.
				Label2.Text=Request.Cookies["free_huiyuan"].Value;
			}
			catch
			{
				Label2.Text="没登录";
			}
			//打开数据库联接
			myconn=new SqlConnection(Session["str_connection"].ToString());
			// The connection string comes from Session, so it must have been stored earlier in the
			// session. The connection stays open until the end of Page_Load.
			myconn.Open();

			//open db and update
			mycomm=new SqlCommand("update posts set renqi=renqi+1 where  postid=@post_id",myconn);
			// Adds one to the thread's renqi on every load, postbacks included. Any error is
			// swallowed.
			mycomm.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
			try
			{
				mycomm.ExecuteNonQuery();
			}
			catch
			{
			}

			//显示主题

			sqlstr="select sheng,fatieshu,jinqian,meili,touxian,neirong,wenzhangshu,qianming,huiyuan.yonghuming,huiyuan.shi,huiyuan.face,email,jifen,dengji,zhuti,lujing_pic,lujing,shijian ,showqianming ,qianming,qianming_pic,uptime,isup from posts,huiyuan where huiyuan.yonghuming=posts.yonghuming and postid=@post_id";
			mycomm=new SqlCommand(sqlstr,myconn);
			mycomm.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
			// Reads the opening post with its author's profile. If no row matches, the author
			// controls keep their defaults.
			SqlDataReader myread=mycomm.ExecuteReader();
			if(myread.Read())
			{
				// The signature is kept only when showqianming is "1"; otherwise the Session value
				// is emptied.
				if(myread["showqianming"].ToString()=="1")
					Session["qianming"]="<b>我的签名：</b><br><FONT color=#66cc99>"+htmldecode(myread["qianming"].ToString())+"</font><IMG src=\""+Server.HtmlEncode(myread["qianming_pic"].ToString())+"\" align=left border=0>";
				else
					Session["qianming"]="";
				// The download button and its hint appear only when the post has a stored lujing.
				if(myread["lujing"].ToString()=="")
				{
					this.xiazai.Visible=false;
					tishi.Visible=false;
				}
				else
				{
					this.xiazai.Visible=true;
					tishi.Visible=true;
				}
				int width1,width2;
				// Bar width is the value divided by 200, capped at 100, plus 1. A jinqian of 5000
				// gives 25, so the width is 26; the most it can be is 101.
				width1=int.Parse(myread["jinqian"].ToString())/200;
				width2=int.Parse(myread["meili"].ToString())/200;
				if(width1>100)
					width1=100;
				if(width2>100)
					width2=100;
				jinqian1.Width=width1+1;
				meili1.Width=width2+1;

				// The title is set again a few lines down and later prefixed with the board name.
				Session["title"]="";
				this.touxian.Text=myread["touxian"].ToString();
				this.name.Text=myread["yonghuming"].ToString();
				Session["xingming"]=myread["yonghuming"].ToString();
				Session["email"]=myread["email"].ToString();
				Session["zhuti"]=htmldecode(myread["zhuti"].ToString());
				Session["title"]=htmldecode(myread["zhuti"].ToString());
				Session["neirong"]=htmldecode(myread["neirong"].ToString());

				// The post icon stays hidden unless lujing_pic holds a path.
				this.face.Visible=false;
				if(myread["lujing_pic"].ToString()!="")
				{
					this.face.Visible=true;
					this.face.Src=myread["lujing_pic"].ToString();

				}
				// When isup is "1", the edit notice shows uptime.
				if(myread["isup"].ToString()=="1")
				{
					Literal1.Visible=true;
					Literal1.Text="<FONT color=#0099ff>作者于"+myread["uptime"].ToString()+"编辑过此帖子</font>";
				}
				touxiang.Src=myread["face"].ToString();
				dengji.Text=myread["dengji"].ToString();
				jifen.Text=myread["jifen"].ToString();
				chengshi.Text=Server.HtmlEncode(myread["sheng"].ToString()+" "+myread["shi"].ToString());
				wenzhang.Text=myread["wenzhangshu"].ToString();
				Label11.Text=myread["jinqian"].ToString();
				Label12.Text=myread["meili"].ToString();
				post.Text=myread["fatieshu"].ToString();
				shijian.Text=myread["shijian"].ToString();

				// The reader must be closed before another command runs on the same connection.
				myread.Close();

				// 更新主题作者的魅力
				mycomm=new SqlCommand("update huiyuan set meili=meili+1 where yonghuming=@yonghuming",myconn);
				// Uses the author name shown above, so the thread author gains one meili on every
				// load. Errors here are not caught.
				mycomm.Parameters.Add(new SqlParameter("@yonghuming",name.Text.Trim().ToString()));
				mycomm.ExecuteNonQuery();


			}
			//获取主題
			Get_zhuti();


			//显示主题回复
			//分页处理，先读出数据库记录。进行sqldataadapter数据填充
			nPage=Convert.ToInt32(Request.Params["Page"]);

			//读入回复主题
			sqlstr="select email,qianming,face,lujing_pic,neirong,post_id,huifu_id,huifu.yonghuming,jifen,dengji,wenzhangshu,fatieshu,qianming,qianming_pic,shi,touxian,jinqian,meili,shijian ,showqianming,uptime,isup,sheng  from huiyuan,huifu where (huifu.yonghuming=huiyuan.yonghuming) and (post_id=@post_id) Order by huifu_id asc ";
			// Reloads the replies in ascending huifu_id order. The row index therefore matches the
			// floor number i+1 shown in each block.
			SqlDataAdapter mydata=new SqlDataAdapter (sqlstr,  myconn);
			mydata.SelectCommand.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
			DataSet myds=new DataSet();
			mydata.Fill(myds,"huifu");

			// int.Parse throws on a non-numeric post_id.
			Session["id"]= int.Parse(Request.Params["post_id"].ToString());

			if(myds.Tables[0].Rows.Count>0)
			{
				string isequal1;
				// Walks the inclusive window set by Get_zhuti; for the 45-reply example on page 3,
				// rows 40 to 44.
				for(int i=this.nStart;i<=nEnd;i++)
				{
					// Reply bars divide by 100, cap at 100 and floor at 1. A jinqian of 250 gives
					// 2, and anything from 0 to 99 gives 1.
					jinqian=int.Parse(myds.Tables[0].Rows[i]["jinqian"].ToString())/100;
					meili=int.Parse(myds.Tables[0].Rows[i]["meili"].ToString())/100;
					if(jinqian>100)
						jinqian=100;
					if(meili>100)
						meili=100;
					if(jinqian==0)
						jinqian=1;
					if(meili==0)
						meili=1;

					// Alternating style by absolute row index, so it carries on across pages.
					if(i%2==0)
						isequal1="class='tableBody1'";
					else
						isequal1="class='tableBody2'";

					// Left cell with the author's name, avatar, level, counters with bars, and
					// location.
					Session["huifu"]=Session["huifu"]+"<table class='tableBorder1' cellPadding='0' cellspacing=1 width='760' align='center' border='0' ><tr><td  width='180'valign=top class='tableBody3'><font face='宋体'><B>"+myds.Tables[0].Rows[i]["yonghuming"].ToString()+"<br></B></A><IMG src='"+myds.Tables[0].Rows[i]["face"].ToString()+"' border=0><BR><IMG src='./images/level10.gif'border=0><BR>头衔："+myds.Tables[0].Rows[i]["touxian"].ToString()+"<BR>等级："+myds.Tables[0].Rows[i]["dengji"].ToString()+" <BR>文章："+myds.Tables["huifu"].Rows[i]["wenzhangshu"].ToString()+"<br>帖子："+myds.Tables["huifu"].Rows[i]["fatieshu"].ToString()+"<br>积分："+myds.Tables["huifu"].Rows[i]["jifen"].ToString()+"<br>金钱："+myds.Tables["huifu"].Rows[i]["jinqian"].ToString()+" <br>&nbsp;<IMG id='IMG11' style='WIDTH: "+jinqian+"; HEIGHT: 10px' height='10' alt='' src='./tiezidengji/bar1.gif' width='7' runat='server'><br>魅力："+myds.Tables["huifu"].Rows[i]["meili"].ToString()+" <br>&nbsp;<IMG id='IMG11' style='WIDTH:"+meili+"; HEIGHT: 10px' height='10' alt='' src='./tiezidengji/bar2.gif' width='7' runat='server'><br>来自："+Server.HtmlEncode(myds.Tables["huifu"].Rows[i]["sheng"].ToString()+"  "+myds.Tables["huifu"].Rows[i]["shi"].ToString())+"</font></td>";
					// Right cell header with links for a message, adding a friend, the profile and
					// email, plus the floor number.
					Session["huifu"]=Session["huifu"]+"<td "+isequal1+" width='560'valign=top><font face='宋体'><table width='560'><tr><td width='530'><A href='xinxifasong.aspx?jieshouren="+myds.Tables[0].Rows[i]["yonghuming"]+"' title='给"+myds.Tables[0].Rows[i]["yonghuming"]+"发送一个短消息'><FONT face='宋体'><IMG id=IMG1 style='WIDTH: 48px; HEIGHT: 18px' height=18  src='./images/message.gif' width=48 border=0 runat='server'></FONT></A><FONT >&nbsp;</FONT><A href='goodfriend.aspx?friend="+myds.Tables[0].Rows[i]["yonghuming"]+"'target=_blank title='把"+myds.Tables[0].Rows[i]["yonghuming"]+"加入好友'><FONT ><IMG  src='./images/friend.gif' border=0></FONT></A><FONT>&nbsp;</FONT><A href='hyziliaochakan.aspx?UserId="+myds.Tables[0].Rows[i]["yonghuming"]+"' target=_blank title='查看"+myds.Tables[0].Rows[i]["yonghuming"]+"的个人资料'><FONT ><IMG  src='./images/profile.gif' border=0></FONT></A><FONT >&nbsp;</FONT><FONT >&nbsp;</FONT><A href='mailto:"+myds.Tables[0].Rows[i]["email"]+"'title=点击这里发送电邮给"+myds.Tables[0].Rows[i]["yonghuming"]+" ><IMG src='./images/email.gif' border=0></A></td><td width='30px'><b>"+(i+1)+"楼</b></td></tr><tr><td colSpan=10 height=1 bgcolor=#999999 height=1></td></tr></table></font>";

					// Content goes through htmldecode, so markup is shown as text and only line
					// breaks survive.
					string neirong=htmldecode(myds.Tables["huifu"].Rows[i]["neirong"].ToString());
					// Shows the emotion icon chosen when the reply was posted.
					if(myds.Tables[0].Rows[i]["lujing_pic"].ToString()!="")
						Session["huifu"]=Session["huifu"]+"<IMG src='"+myds.Tables[0].Rows[i]["lujing_pic"].ToString()+"'align=bottom border=0>&nbsp;&nbsp";
					Session["huifu"]=Session["huifu"]+neirong;
					if(myds.Tables[0].Rows[i]["isup"].ToString()=="1")
						Session["huifu"]=Session["huifu"]+"<div align=right > <FONT color=#0099ff>作者于"+myds.Tables[0].Rows[i]["uptime"].ToString()+"编辑过此帖子</font></div>";
					string qianming;
					// Same signature rule as the opening post, applied per reply.
					if(myds.Tables[0].Rows[i]["showqianming"].ToString()=="1")
						qianming="<b>我的签名：</b><br><FONT color=#66cc99>"+htmldecode(myds.Tables[0].Rows[i]["qianming"].ToString())+"</font><br><IMG src=\""+Server.HtmlEncode(myds.Tables[0].Rows[i]["qianming_pic"].ToString())+"\" border=0>";
					else
						qianming="";
					Session["huifu"]=Session["huifu"]+"<font face='宋体'><hr color=Gray  size=1  ><LI>"+qianming+"</font></td></tr>";
					// Footer row with the post time, then the edit link keyed by huifu_id.
					Session["huifu"]=Session["huifu"]+"<tr><td "+isequal1+"' ><font face='宋体'><IMG src='./images/ip.gif' border=0>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp"+myds.Tables["huifu"].Rows[i]["shijian"].ToString()+"</font></td>";
					Session["huifu"]=Session["huifu"]+"<td "+isequal1+"'><A href='bianji_huitie.aspx?huifu_id="+myds.Tables[0].Rows[i]["huifu_id"].ToString()+"'target=_blank title=编辑这个贴子><FONT size=2><IMG  src='./images/edit.gif' align=absMiddle border=0></FONT></A></td></tr></table>";

				}

				// Paging state is published to Session only when replies exist.
				Session["npage"]="";
				Session["nPageCount"]="";
				Session["Record_Per_Page"]="";
				Session["nRecCount"]="";
				Session["fenye"]="";
				Session["npage"]=nPage;
				Session["nPageCount"]=nPageCount;
				Session["Record_Per_Page"]=Record_Per_Page;
				Session["nRecCount"]=this.nRecCount;
				// nPage here is the raw Page value read again after Get_zhuti, not the clamped
				// one. So Page=0 reaches Set_daohang as 0, while the rows came from page 1.
				Session["fenye"]=Set_daohang();
			}

			mycomm=new SqlCommand("select neirong from ancestor where ancestor_id=@ancestor_id",myconn);
			// ToString throws if ancestor_id is absent.
			mycomm.Parameters.Add(new SqlParameter("@ancestor_id",Request.Params["ancestor_id"].ToString()));
			SqlDataReader ancestor=mycomm.ExecuteReader();
			if(ancestor.Read())
			{
				// The board name is prefixed to the topic for the page title.
				Session["title"]=ancestor["neirong"].ToString().Trim()+"  "+Session["title"];
				Session["leibie"]=ancestor["neirong"].ToString().Trim();
			}
			ancestor.Close();

			myconn.Close();

		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the handlers in InitializeComponent before base.OnInit.
		/// </summary>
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
			this.xiazai.Click += new System.Web.UI.ImageClickEventHandler(this.xiazai_Click);
			this.Submit1.ServerClick += new System.EventHandler(this.Submit1_ServerClick);
			this.Submit3.ServerClick += new System.EventHandler(this.Submit3_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected System.Web.UI.WebControls.ImageButton xiazai;
		/// <summary>
		/// Reopens the connection object that Page_Load created and closed earlier in this request.
		/// </summary>
		private void xiazai_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myconn.Open();
			SqlCommand mycomm=new SqlCommand("select lujing,attachfileext,attachfile from posts where postid=@post_id",myconn);
			mycomm.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
			SqlDataReader myread=mycomm.ExecuteReader();
			// The Read result is not checked, so a missing post makes the column lookup throw.
			myread.Read();
			string ext		= myread["attachfileext"].ToString().Trim();
			string filename = myread["attachfile"].ToString().Trim();
			// The stored folder and file name are joined directly, so lujing must end with a path
			// separator.
			string path		= myread["lujing"].ToString()+filename;
			myread.Close();
			myconn.Close();
			// When the file is missing, the user is sent to an error page instead.
			if(! System.IO.File.Exists(path))
				Response.Redirect("download_wrong.aspx");
			else
			{
				// Clears any buffered page output so only the file is sent. Response.End then
				// stops the rest of the page.
				this.Page.Response.Clear();  
				// Content-Type is taken as-is from the stored attachfileext value.
				this.Page.Response.AddHeader("Content-Type",ext);  
				this.Page.Response.AddHeader("Content-Disposition","attachment;filename="+filename);  
				this.Page.Response.WriteFile(path);  
				this.Page.Response.End(); 
			}
		}

		/// <summary>
		/// Empties the reply text box.
		/// </summary>
		private void Submit3_ServerClick(object sender, System.EventArgs e)
		{
			Info.Value="";
		}
		
		/// <summary>
		/// Posts a reply only if both the board and the post are unlocked. Every failure path ends
		/// by closing the connection.
		/// </summary>
		private void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			string	my_free_huiyuan;
			try
			{
				// A missing cookie redirects to the error page, and Redirect ends the request
				// there.
				my_free_huiyuan=Request.Cookies["free_huiyuan"].Value.ToString();
			}
			catch
			{
				Response.Redirect("error.aspx");
			}

			myconn.Open();


			////看是否整个版被锁定
			mycomm=new SqlCommand("select islock from ancestor where ancestor_id=@ancestor_id",myconn);
			mycomm.Parameters.Add(new SqlParameter("@ancestor_id",Request.Params["ancestor_id"]+""));
			// If the board has no row, Read returns false and the column lookup throws. The outer
			// catch then closes the connection.
			SqlDataReader audit_ancestor=mycomm.ExecuteReader();
			try
			{
				audit_ancestor.Read();
				if(audit_ancestor["islock"].ToString()=="1")
				{
					Response.Write("<script>alert('对不起，该论坛模块已经被锁定，不能回复>')</script>");
					audit_ancestor.Close();
					myconn.Close();
				}
				else
				{
					audit_ancestor.Close();
					//看是否该信息被锁定
					mycomm=new SqlCommand("select islock from posts where postid=@post_id",myconn);
					mycomm.Parameters.Add(new SqlParameter("@post_id",Request.Params["post_id"]+""));
					// Same check for the thread itself, with its own catch.
					SqlDataReader audit_post=mycomm.ExecuteReader();
					try
					{
						audit_post.Read();
						if(audit_post["islock"].ToString()=="1")
						{
							Response.Write("<script>alert('对不起，该主题已经被锁定，不能回复>')</script>");
							audit_post.Close();
							myconn.Close();
						}
						else
						{
							audit_post.Close();

							////开始发送帖子
							string showbiaoqing;


							// The first checked emotion wins; with none checked the icon path is
							// empty.
							if(this.biaoqing1.Checked)
								showbiaoqing="./emotion/emotion-1.gif";
							else if(this.biaoqing2.Checked)
								showbiaoqing="./emotion/emotion-2.gif";
							else if(this.biaoqing3.Checked)
								showbiaoqing="./emotion/emotion-3.gif";
							else if(this.biaoqing4.Checked)
								showbiaoqing="./emotion/emotion-4.gif";
							else if(this.biaoqing5.Checked)
								showbiaoqing="./emotion/emotion-5.gif";
							else if(this.biaoqing6.Checked)
								showbiaoqing="./emotion/emotion-6.gif";
							else if(this.biaoqing7.Checked)
								showbiaoqing="./emotion/emotion-7.gif";
							else if(this.biaoqing8.Checked)
								showbiaoqing="./emotion/emotion-8.gif";
							else if(this.biaoqing9.Checked)
								showbiaoqing="./emotion/emotion-9.gif";
							else if(this.biaoqing10.Checked)
								showbiaoqing="./emotion/emotion-10.gif";
							else if(this.biaoqing11.Checked)
								showbiaoqing="./emotion/emotion-11.gif";
							else if(this.biaoqing12.Checked)
								showbiaoqing="./emotion/emotion-12.gif";
							else if(this.biaoqing13.Checked)
								showbiaoqing="./emotion/emotion-13.gif";
							else if(this.biaoqing14.Checked)
								showbiaoqing="./emotion/emotion-14.gif";
							else
								showbiaoqing="";

							string showqianming;
							// Stored as "1" or "0", matching the showqianming test used when
							// rendering.
							if(this.qianming_2.Checked)
								showqianming="1";
							else
								showqianming="0";

							// post_id is parsed to int before being placed in the text. The time
							// is the server clock in the current culture's format.
							string sql="insert into huifu(post_id,neirong,yonghuming,lujing_pic,shijian,showqianming) values('"+int.Parse(Request.Params["post_id"].ToString())+"',@neirong,@yonghuming,'"+showbiaoqing+"','"+System.DateTime.Now.ToString()+"','"+showqianming+"')";
							
							mycomm=new SqlCommand(sql,myconn);
							// Declared as Text so long content is not cut to a default size.
							mycomm.Parameters.Add(new SqlParameter("@neirong", SqlDbType.Text));
							mycomm.Parameters["@neirong"].Value =Info.Value.ToString();
							mycomm.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));
							try
							{
								// A failed insert is swallowed, and the counter updates below
								// still run.
								mycomm.ExecuteNonQuery();
							}
							catch
							{
							}

							// The replier gains one fatieshu and five each of jifen and jinqian.
							mycomm=new SqlCommand("update huiyuan set fatieshu=fatieshu+1,jifen=jifen+5,jinqian=jinqian+5 where yonghuming=@yonghuming",myconn);
							mycomm.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));
							try
							{
								mycomm.ExecuteNonQuery();
							}
							catch
							{
							}

							// The thread author, taken from the name Page_Load just filled, gains
							// ten meili and five each of jifen and jinqian. Someone replying to
							// their own thread gets both updates.
							mycomm=new SqlCommand("update huiyuan set meili=meili+10 ,jifen=jifen+5,jinqian=jinqian+5 where yonghuming=@yonghuming",myconn);
							mycomm.Parameters.Add(new SqlParameter("@yonghuming",name.Text.ToString().Trim()));
							try
							{
								mycomm.ExecuteNonQuery();
							}
							catch
							{
							}

							Info.Value="";
							myconn.Close();

							// nPageCount was counted before the insert. With 40 replies, a 41st
							// still redirects to page 2. Redirect raises ThreadAbortException; the
							// catch blocks below then call Close again, which SqlConnection
							// allows.
							Response.Redirect("huifu.aspx?ancestor_id="+Request.Params["ancestor_id"]+"&post_id="+int.Parse(Request.Params["post_id"].ToString())+"&Page="+nPageCount+"");


						}
					}
					catch
					{
						myconn.Close();
					}
				}
			}
			catch
			{
				myconn.Close();
			}


		}

		/// <summary>
		/// Encodes the text, turns CRLF into br tags, then removes every space.
		/// </summary>
		private   string htmlencode(string   str) 
		{ 
			str = Server.HtmlEncode(str); 
			str   =   str.Replace("\r\n","<br>");
			Char   c   =   ' '; 
			str   =   str.Replace(c.ToString(),"");  
			return str; 
		} 
		/// <summary>
		/// Decoding before encoding means stored text ends up encoded exactly once. Both
		/// "a&amp;lt;b" and "a&lt;b" become "a&amp;lt;b", and a stored br tag comes back as a real
		/// line break.
		/// </summary>
		private   string htmldecode(string   str) 
		{ 
			//库里的文字有编码过的，也有原样的：还原后再编码显示，只保留换行
			str   =  Server.HtmlEncode(Server.HtmlDecode(str));
			str   =   str.Replace("&lt;br&gt;","<br>").Replace("\r\n","<br>"); 
			return str; 
		} 

		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.HtmlControls.HtmlTextArea Info;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing1;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing2;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing3;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing4;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing5;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing6;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing12;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing11;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing10;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing9;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing8;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing7;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing14;
		protected System.Web.UI.HtmlControls.HtmlInputRadioButton biaoqing13;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox qianming;
		protected System.Web.UI.HtmlControls.HtmlInputCheckBox email;
		protected System.Web.UI.HtmlControls.HtmlTable huifu1;
		protected System.Web.UI.HtmlControls.HtmlTableCell c6;
		protected System.Web.UI.HtmlControls.HtmlButton o;
		/// <summary>
		/// Reply bar widths, overwritten on each pass through the reply loop.
		/// </summary>
		private int jinqian;
		private int meili;
		protected System.Web.UI.WebControls.TextBox textbox;
		protected System.Web.UI.HtmlControls.HtmlInputButton go;

        protected System.Web.UI.WebControls.Literal Literal1;

}
}
