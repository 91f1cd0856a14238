/*
 * Builds a statistics page of today's replies. Page_Load shows the visitor's cookie name and reads
 * three totals on one connection: all topics, replies stamped today and all replies. binding then
 * opens a new connection and loads every board from ancestor into the shared DataSet. For each
 * board it counts today's replies and appends a row with a link to the board, an image bar sized
 * by the count, and the count in red. Today runs from midnight, the time field, to the next
 * midnight.
 */
namespace free.bbs.state
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	public class jinritieshu : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label shui;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label xinjian;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label tieshu;
		protected System.Web.UI.WebControls.Label zongshu;
		protected System.Web.UI.WebControls.Label zhuti;
		private System.Web.UI.HtmlControls.HtmlTableRow myrow;
		private System.Web.UI.HtmlControls.HtmlTableCell mycell;
		private System.Data.SqlClient.SqlDataReader myread;
		private System.Data.SqlClient.SqlCommand command;
		private System.Data.SqlClient.SqlDataAdapter myada;
		protected System.Web.UI.HtmlControls.HtmlTable liu;
		private System.Data.SqlClient.SqlConnection monn;
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			// Midnight tomorrow; this local hides the time1 field. Both bounds enter the SQL text
			// in DateTime's default string form, so the database must parse the server culture's
			// date format, and BETWEEN includes both ends.
			System.DateTime time1=time.AddDays(1);
			try{
				// Without the cookie, the Value access throws and the guest text is shown. The
				// name is HTML-encoded because it comes from the request.
				shui.Text=Server.HtmlEncode(Request.Cookies["free_huiyuan"].Value.ToString());
			}catch{shui.Text="游客";}
			try
			{
				//建立一个到数据库的连接对象
				monn=new SqlConnection(Session["str_connection"].ToString());
			}
			catch
			{
				Response.Write("<script>alert('数据库连接出现错误!!')</script>");
			}
			//建立查询所有帖子命令
			string str="select count(huifu.huifu_id) from posts,huifu where posts.postid=huifu.post_id and (huifu.shijian between '"+time+"' and '"+time1+"')";	
			string strall="select count(*) from huifu";
			string strzhuti="select count(zhuti) from posts";
			//打开数据库连接
			monn.Open();
			// Each reader is closed before the next ExecuteReader, since a connection without
			// multiple active result sets allows only one open reader.
			SqlCommand zhutiweis=new SqlCommand(strzhuti,monn);
			SqlDataReader zhutier=zhutiweis.ExecuteReader();
			if(zhutier.Read())
			{
				int zhutiallwei=zhutier.GetInt32(0);			
				this.zhuti.Text=zhutiallwei.ToString();			
				zhutier.Close();
			}
			SqlCommand comm=new SqlCommand(str,monn);
			SqlDataReader weier=comm.ExecuteReader();
			if(weier.Read())
			{
				int weiall=weier.GetInt32(0);			
				tieshu.Text=weiall.ToString();			
				weier.Close();
			}
			SqlCommand allcomm=new SqlCommand(strall,monn);
			SqlDataReader allweier=allcomm.ExecuteReader();
			if(allweier.Read())
			{
				int weiall=allweier.GetInt32(0);
				zongshu.Text=weiall.ToString();
				allweier.Close();
			}
			monn.Close();
			// Called after the first connection is closed; binding creates its own.
			binding();
			
			
			
			
			
		}
		private void binding()
		{
			try
			{
				//建立一个到数据库的连接对象
				monn=new SqlConnection(Session["str_connection"].ToString());
			}
			catch
			{
				Response.Write("<script>alert('数据库连接出现错误!!')</script>");
			}
			//查询板块表出所有的子项
			string zitixiang="select ancestor_id,neirong from ancestor";
			try
			{
				//打开数据库连接
				monn.Open();
				//把数据读入到一个数据适配器对象
				myada=new SqlDataAdapter(zitixiang,monn);
			
				//把datatable数据适配器对象填充到数据集中
				myada.Fill(ds,"luntan");
				// No boards means no rows. An exception in the loop ends it without a message, and
				// rows already added stay in the table.
				if(ds.Tables["luntan"].Rows.Count>0)
				{					
					try
					{	
						System.DateTime time4=time.AddDays(1);
						for(int i=0;i<=ds.Tables["luntan"].Rows.Count-1;i++)
						{
							int zhanli=i+1;
						
							// Replies are joined to posts to filter by the post's board.
							// ancestor_id is parsed to int first, so a non-numeric id stops the
							// loop.
							string strall="select count(huifu.huifu_id) from posts,huifu where posts.postid=huifu.post_id and ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+" and huifu.shijian between '"+time+"' and '"+time4+"'";						
							command=new SqlCommand(strall,monn);
						
							myread=command.ExecuteReader();
							myread.Read();
							int tieshunum=myread.GetInt32(0);
							// Width is the count plus 4 pixels, capped at 520: 37 replies give 41,
							// 600 give 520, and a board with no replies still gets a 4-pixel stub.
							int zhanlinum=tieshunum+4;
							if(zhanlinum>=520)
								zhanlinum=520;
							myread.Close();
							myrow=new HtmlTableRow();
							mycell=new HtmlTableCell();
							string zhutiname=ds.Tables["luntan"].Rows[i]["neirong"].ToString();
							// The image number repeats 1 to 10 over the first 30 boards: board 11
							// (i = 10) gets 10 - 9 = 1, and board 21 gets 1 again. From board 31
							// it climbs from 1 without wrapping, so board 41 uses 11.gif.
							if((zhanli>10)&(zhanli<=20))
							{
								zhanli=i-9;
								mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+"&amp;Page=1'>"+zhutiname+"</a>※</td>"+"<td class='tableBody2'>"+"<img src='./tuli_pic/"+zhanli+".gif' width="+zhanlinum+" height=10>"+"</td>"+"<td class='tableBody2' align='center'>"+"<font color='red'>"+tieshunum+"</font></td>"));							
							}
							else
							{
								
								if((zhanli>20)&(zhanli<=30))
								{
									zhanli=i-19;
									mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+"&amp;Page=1'>"+zhutiname+"</a>※</td>"+"<td class='tableBody2'>"+"<img src='./tuli_pic/"+zhanli+".gif' width="+zhanlinum+" height=10>"+"</td>"+"<td class='tableBody2' align='center'>"+"<font color='red'>"+tieshunum+"</font></td>"));							
								}
								else
								{
									if(zhanli>30)
									{
										zhanli=i-29;
										mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center'>※<a href='zhuti.aspx?ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+"&amp;Page=1'>"+zhutiname+"</a>※</td>"+"<td class='tableBody2'>"+"<img src='./tuli_pic/"+zhanli+".gif' width="+zhanlinum+" height=10>"+"</td>"+"<td class='tableBody2' align='center'>"+"<font color='red'>"+tieshunum+"</font></td>"));							
									}
									else
									{
										mycell.Controls.Add(new LiteralControl("<td class='tableBody2' align='center' >※<a href='zhuti.aspx?ancestor_id="+Convert.ToInt32(ds.Tables["luntan"].Rows[i]["ancestor_id"].ToString())+"&amp;Page=1'>"+zhutiname+"</a>※</td>"+"<td class='tableBody2'>"+"<img src='./tuli_pic/"+zhanli+".gif' width="+zhanlinum+" height=10>"+"</td>"+"<td class='tableBody2' align='center'>"+"<font color='red'>"+tieshunum+"</font></td>"));							
									}
								}
							}
							myrow.Cells.Add(mycell);
							liu.Rows.Add(myrow);
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			monn.Close();
		}
		System.DateTime time=System.DateTime.Today;
		System.DateTime time1=System.DateTime.Now;
		/// <summary>
		/// Filled by binding under the table name "luntan".
		/// </summary>
		DataSet ds=new DataSet();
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
