/*
 * Shows one board's posts as an HTML table, one page at a time. Page_Load reads every post of the
 * board along with its reply count into a DataSet. It then turns the Page parameter into a row
 * range and adds only those rows to table_1. Set_daohang builds the page-navigation links from the
 * fields Page_Load has just set, so it has to run after them.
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
	///		zhuti 的摘要说明：一个版块的主题列表，固顶的在前，新的在前，每页20条。
	/// </summary>
	public class zhuti : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlTable table_1;
		protected System.Web.UI.HtmlControls.HtmlAnchor fatie;
		protected System.Web.UI.HtmlControls.HtmlAnchor guanli;
		protected SqlConnection myconn;
		protected const int Record_Per_Page=20;
		protected int ancestor_id,nRecCount,nPageCount,nPage,nStart,nEnd;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing ancestor_id throws NullReferenceException, and a value that is not a
			// number throws FormatException.
			ancestor_id=int.Parse(Request.Params["ancestor_id"].ToString());
			fatie.HRef="fatiezi.aspx?ancestor_id="+ancestor_id;
			guanli.HRef="guanli.aspx?ancestor_id="+ancestor_id;

			//读出本版主题及其回复数、人气
			myconn=new SqlConnection(Session["str_connection"].ToString());
			string sql="select postid,zhuti,yonghuming,shijian,isfix,renqi,(select count(*) from huifu where huifu.post_id=posts.postid) as huifushu from posts where ancestor_id=@ancestor_id order by isfix desc,postid desc";
			SqlDataAdapter mydda=new SqlDataAdapter(sql,myconn);
			mydda.SelectCommand.Parameters.Add(new SqlParameter("@ancestor_id",ancestor_id));
			DataSet myds=new DataSet();
			mydda.Fill(myds,"posts");

			//分页
			nRecCount=myds.Tables["posts"].Rows.Count;
			// This is ceiling division: 41 posts give (41+19)/20 = 3 pages, and 0 posts give 0
			// pages.
			nPageCount=(nRecCount+Record_Per_Page-1)/Record_Per_Page;
			// Convert.ToInt32 gives 0 for a missing Page, so it ends up as page 1. Clamping to
			// nPageCount comes before clamping to 1, so a board with no posts gets nPage 1, nStart
			// 0 and nEnd -1, and the loop adds no rows.
			nPage=Convert.ToInt32(Request.Params["Page"]);
			if(nPage>nPageCount)
				nPage=nPageCount;
			if(nPage<1)
				nPage=1;
			nStart=Record_Per_Page*(nPage-1);
			// On page 3 of 41 posts, nStart is 40 and nEnd is min(60,41)-1 = 40, so one row is
			// shown.
			nEnd=Math.Min(nStart+Record_Per_Page,nRecCount)-1;

			for(int i=nStart;i<=nEnd;i++)
			{
				DataRow row=myds.Tables["posts"].Rows[i];
				HtmlTableRow myrow=new HtmlTableRow();
				HtmlTableCell mycell=new HtmlTableCell();
				string guding=row["isfix"].ToString()!="0" ? "<font color=red>[固顶]</font>" : "";
				mycell.InnerHtml=guding+"<a href='huifu.aspx?ancestor_id="+ancestor_id+"&amp;post_id="+row["postid"]+"&amp;Page=1'>"+row["zhuti"]+"</a>";
				myrow.Cells.Add(mycell);
				//作者、回复、人气、发表时间
				foreach(string lie in new string[]{"yonghuming","huifushu","renqi","shijian"})
				{
					mycell=new HtmlTableCell();
					mycell.InnerText=row[lie].ToString();
					myrow.Cells.Add(mycell);
				}
				table_1.Rows.Add(myrow);
			}
			// The navigation HTML goes into the session under "fenye". It is not written into the
			// table.
			Session["fenye"]=Set_daohang();
		}

		//分页导航：首页、上一页、页码、下一页、尾页
		protected string Set_daohang()
		{
			string url="<A href='zhuti.aspx?ancestor_id="+ancestor_id+"&amp;Page=";
			string fenye=nPage>1 ? url+"1'>首页</A>&nbsp;"+url+(nPage-1)+"'>上一页</A>" : "首页&nbsp;上一页";
			// Page links come in blocks of ten. For nPage 23, mid is 2, so links 21 to 30 are
			// shown, cut off at nPageCount.
			int mid=(nPage-1)/10;
			for(int i=mid*10+1;i<=(mid+1)*10 && i<=nPageCount;i++)
			{
				if(i==nPage)
					fenye=fenye+"&nbsp;<FONT color='red'>"+i+"</FONT>";
				else
					fenye=fenye+"&nbsp;"+url+i+"'>"+i+"</A>";
			}
			fenye=fenye+(nPage<nPageCount ? "&nbsp;"+url+(nPage+1)+"'>下一页</A>&nbsp;"+url+nPageCount+"'>尾页</A>" : "&nbsp;下一页&nbsp;尾页");
			return fenye;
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
