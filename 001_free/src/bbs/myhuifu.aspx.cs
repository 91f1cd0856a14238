/*
 * Lists, 40 per page, the posts rows whose postid appears in a huifu row with yonghuming equal to
 * the free_huiyuan cookie value. Page_Load checks the cookie, fills a DataSet once, and clamps the
 * Page query value to the page range. For each row on that page it runs two more queries on the
 * same open connection, one for the huifu count and one for the newest huifu row. Pager values and
 * links are written to Session before the connection is closed.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using free;
	/// <summary>
	///		myhuifu 的摘要说明。
	/// </summary>
	public class myhuifu : System.Web.UI.Page
	{
		// Constants
	    protected const int Record_Per_Page=40;

		// Attributes
		protected System.Web.UI.HtmlControls.HtmlTable table_1;

		// Attributes
		protected int nRecCount,nPageCount,nPage,nStart,nEnd,nPageEnd;

		// Associations
		protected SqlConnection myconn;
		protected SqlCommand mycomm;
		protected SqlDataReader reader;
		protected SqlDataAdapter mydda;

		private HtmlTableRow myrow;
		private HtmlTableCell mycell;
		private string h_yonghuming;
		private string h_shijian;
        
		// Operations
		private void  Page_Load(Object sender, EventArgs e)
		{
			// A missing free_huiyuan cookie makes .Value throw, so the catch sends the request to
			// error.aspx, the same as the value dengchu.
			try
			{
				//验证是否登陈

				string logintrue=Request.Cookies["free_huiyuan"].Value.ToString();

				if(logintrue=="dengchu")
					Response.Redirect("error.aspx");



			}
			catch
			{
				Response.Redirect("error.aspx");

			}


			myconn=new SqlConnection(Session["str_connection"].ToString());
			

			//数据库查询语句
			string strSql2="SELECT  islock,isceam,isfix, zhuti, yonghuming, postid, neirong, shijian,ancestor_id FROM posts WHERE (postid in (select post_id from huifu where yonghuming=@yonghuming)) ORDER BY isfix desc ,postid desc";
			
		//	现实记载数据量
			mydda=new SqlDataAdapter(strSql2,myconn);
			// The cookie value is passed as @yonghuming, and the ORDER BY puts higher isfix first,
			// then newer postid.
			mydda.SelectCommand.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));

			//主题数据绑定
			
			myconn.Open();
			DataSet mydataset=new DataSet();
			// The connection is opened before Fill, so the adapter leaves it open and the per-row
			// adapters below reuse it until Close at the end.
			mydda.Fill(mydataset,"myzhuti");



			//设置页数



			nPage = Convert.ToInt32(Request.Params["Page"]);

			//实现数据分页

			try
			{
				nRecCount=mydataset.Tables["myzhuti"].Rows.Count;
			}
			catch
			{
				nRecCount=0;
			}

			// The page count is the rounded-up quotient: 85 rows give 85/40 = 2, and the remainder
			// 5 adds a third page. With no rows, nPageCount keeps its default 0.
			if(nRecCount>0) 
				nPageCount= nRecCount / Record_Per_Page;


			if(nRecCount % Record_Per_Page>0)
				nPageCount++;

		
			// A missing Page value converts to 0 and is raised to 1, and a value past the last
			// page is lowered to nPageCount, so with 85 rows Page=7 shows page 3. With no rows
			// nPage ends at 0.
			if(nPage<1) 
				nPage=1;

			if(nPage > nPageCount)
				nPage=nPageCount;
			nStart=Record_Per_Page*(nPage-1);
			// nStart and nEnd are inclusive row indexes: page 3 of 85 rows gives 80 to 119, which
			// the next check clips to 84.
			nEnd=nStart+Record_Per_Page-1;


			if(nEnd > nRecCount-1) 
				nEnd=nRecCount-1;
			//主题部分
			if(mydataset.Tables["myzhuti"].Rows.Count>0)
			{
				for(int i=nStart;i<=nEnd;i++)
				{
					myrow=new HtmlTableRow();
				
					mycell=new HtmlTableCell();
					mycell.Align="center";
					mycell.Height="25px";

					string mytable = null;
					// The icon is chosen in a fixed order: islock, then isceam 1, 2, 3, then isfix
					// 1, 2, else folder.gif, so a locked row that is also pinned shows
					// lockfolder.gif.
					if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["islock"].ToString()) ==1)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='锁定主题' src='./images/lockfolder.gif'>"+"</td>";
					else if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["isceam"].ToString()) ==1)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='回复数超过1000的主题' src='./images/hotfolder.gif'>"+"</td>";
					else if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["isceam"].ToString()) ==2)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='精华帖子' src='./images/isbest.gif'>"+"</td>";
					else if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["isceam"].ToString()) ==3)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='投票帖子' src='./images/closedb.gif'>"+"</td>";
					else if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["isfix"].ToString()) ==1)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='固顶主题' src='./images/istop.gif'>"+"</td>";
					else if(int.Parse(mydataset.Tables["myzhuti"].Rows[i]["isfix"].ToString()) ==2)
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle' alt='总固顶主题' src='./images/ztop.gif'>"+"</td>";
					else
						mytable="<TD class='tablebody1'"+"Align='center' height='20'>"+"<IMG align='absmiddle'alt='开放主题' src='./images/folder.gif'>"+"</td>";
					mytable=mytable+"<TD   class='tablebody2' height='20'>"+"<IMG runat='sever' style='CURSOR: hand'  src='./images/plus.gif'>"+"<A BgColor='#ffffff '"+" href='huifu.aspx?post_id="+int.Parse(mydataset.Tables["myzhuti"].Rows[i]["postid"].ToString())+"&amp;ancestor_id="+mydataset.Tables["myzhuti"].Rows[i]["ancestor_id"]+"&amp;Page=1'>"+"<font face='宋体'>"+mydataset.Tables["myzhuti"].Rows[i]["zhuti"].ToString()+"</font>"+"</A>"+"</td>";
					mytable=mytable+"<TD class='tablebody1'"+"Align='center' height='20'>"+Server.HtmlEncode(mydataset.Tables["myzhuti"].Rows[i]["yonghuming"].ToString())+"</td>";
					// postid goes through int.Parse, so only its integer text enters the SQL, and
					// a non-numeric value throws FormatException.
					string strSqlz="SELECT count(*)as huifushu FROM huifu where post_id="+int.Parse(mydataset.Tables["myzhuti"].Rows[i]["postid"].ToString())+" ";
					mydda=new SqlDataAdapter(strSqlz,myconn);

					DataTable mydd=new DataTable();
					mydda.Fill(mydd);
					mydd.TableName="huifushu";

					mytable=mytable+"<TD Align='center' class='tablebody2' height='20'>"+mydd.Rows[0]["huifushu"]+"</td>";
					string strSql="SELECT top 1  yonghuming, shijian FROM huifu where post_id="+int.Parse(mydataset.Tables["myzhuti"].Rows[i]["postid"].ToString())+" order by huifu_id desc";
					mydda=new SqlDataAdapter(strSql,myconn);
					DataTable mydd2=new DataTable();
					mydda.Fill(mydd2);
					mydd2.TableName="huifu";
					// Only the huifu row with the highest huifu_id is read. When the post has
					// none, Rows[0] throws and the catch sets both fields to null, which
					// concatenate as empty text.
					try
					{
						h_yonghuming=Server.HtmlEncode(mydd2.Rows[0]["yonghuming"].ToString());
						h_shijian=mydd2.Rows[0]["shijian"].ToString();
					}
					catch
					{
						h_yonghuming=null;
						h_shijian=null;

					}
					mytable=mytable+"<TD class='tablebody1'"+"Align='center' height='20'>"+"<A  Align='center'>"+h_shijian+"</A>"+"&nbsp;"+"<FONT color='#ff0000'>"+"|"+"</FONT>"+"&nbsp;"+"<A  Align='center' href='hyziliaochakan.aspx?UserId="+h_yonghuming+"' target'_blank'>"+h_yonghuming+"</A>"+"</td>";
					

					// All five TD fragments go into one HtmlTableCell as a LiteralControl, so the
					// whole row's markup sits inside that single cell.
					mycell.Controls.Add(new LiteralControl(""+mytable+""));
				

					myrow.Cells.Add(mycell);
					table_1.Rows.Add(myrow);
				}
			}
			else
			{
				myrow=new HtmlTableRow();
				
				mycell=new HtmlTableCell();
				mycell.Align="center";
				mycell.Height="25px";
				mycell.ColSpan=1;
				mycell.Controls.Add(new LiteralControl("<TD class='tablebody1' ColSpan=5 Align='center' height='20'>"+"您还参与主题"+"</td>"));
				
				myrow.Cells.Add(mycell);
				table_1.Rows.Add(myrow);
			}
			//采用分页的功能(加的页数)

			Session["npage"]=nPage;
			Session["nPageCount"]=nPageCount;
			Session["Record_Per_Page"]=Record_Per_Page;
			Session["nRecCount"]=nRecCount;
			string str_Previous=
				"&nbsp;"+"<A href='myhuifu.aspx?name="+Request.Cookies["free_huiyuan"].Value.ToString()+"&Page="+(nPage-1)+"'>"+
				"<FONT  color='#0000ff'>"+"上一页"+"</FONT>"+" "+"</A>";
			string str_Next=
				"&nbsp;"+"<A href='myhuifu.aspx?name="+Request.Cookies["free_huiyuan"].Value.ToString()+"&Page="+(nPage+1)+"'>"+
				"<FONT  color='#0000ff'>"+"下一页"+"</FONT>"+"</A>"+" ";
			
			// With no rows, nPage and nPageCount are both 0, so both pager links fall back to
			// plain text.
			if(nPage==1 || nPage==0)
				str_Previous="上一页";
			if(nPage==nPageCount)
				str_Next="&nbsp;"+"下一页";
			Session["fenye"]=str_Previous+str_Next;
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


	}
}
