/*
 * Builds a signed-in member's control page. The member name comes from the free_huiyuan cookie.
 * Page_Load fills labels, images and bar widths from the member's huiyuan row. It then calls
 * databind1 and databind2, which list the member's received messages (duanxiaoxi) in peter1 and
 * their articles (article) in peter2, ten per page. Every query shares the single myconn
 * connection, whose connection string is held in Session["str_connection"]. Each step opens and
 * closes that connection itself, so the calls must keep the order used in Page_Load. Both listings
 * read xiaoxi_page and wenzhang_page, so every pager link carries both page numbers and paging one
 * list keeps the other list's place.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	public class kongzhiye : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink8;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
		protected System.Web.UI.WebControls.HyperLink HyperLink9;
		protected System.Web.UI.WebControls.HyperLink HyperLink10;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.HyperLink HyperLink11;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label liu;
		/// <summary>
		/// Created in Page_Load and shared by Page_Load, duoxiaoxi, databind1 and databind2; it is
		/// left closed between the steps that open it.
		/// </summary>
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Web.UI.WebControls.Image touxiang;
		protected System.Web.UI.WebControls.Image fatie;
		protected System.Web.UI.WebControls.Image wenzhang;
		protected System.Web.UI.WebControls.Image jifen;
		protected System.Web.UI.WebControls.Image jinqian;
		protected System.Web.UI.WebControls.Image meili;
		protected System.Data.SqlClient.SqlCommand mycomm;
		protected System.Web.UI.WebControls.Image qianming_pic;
		protected System.Web.UI.WebControls.Literal jiguan;
		protected System.Web.UI.WebControls.Literal name;
		protected System.Web.UI.WebControls.Literal xingbie;
		protected System.Web.UI.WebControls.Literal shengri;
		protected System.Web.UI.WebControls.Literal touxian;
		protected System.Web.UI.WebControls.Literal dengji;
		protected System.Web.UI.WebControls.Literal zhuce;
		protected System.Web.UI.WebControls.Literal denglu;
		protected System.Web.UI.HtmlControls.HtmlTable peter1;
		protected System.Web.UI.HtmlControls.HtmlTable peter2;
		/// <summary>
		/// SQL text for the profile lookup, set only after the cookie read has succeeded.
		/// </summary>
		string parth;

		private System.Data.SqlClient.SqlDataAdapter myada;
		private System.Data.DataSet myset;
		private System.Data.DataSet mst;
		private HtmlTableRow myrow;
		private HtmlTableCell mycell;
		/// <summary>
		/// One-based page of the message list, taken from xiaoxi_page; it becomes 1 when the query
		/// values are missing or unreadable.
		/// </summary>
		private int ncount1;
		/// <summary>
		/// One-based page of the article list, taken from wenzhang_page and handled the same way.
		/// </summary>
		private int ncount2;
		/// <summary>
		/// Pager row markup appended after the listing rows; later branches overwrite earlier
		/// values, so the last assignment wins.
		/// </summary>
		string jiaru;

		/// <summary>
		/// Shows the member's received messages ten per page in peter1, each linking to
		/// chakanxiaoxi.aspx by xiaoxi_id, with a pager row below. It opens myconn itself, so
		/// Page_Load must have closed the connection first.
		/// </summary>
		private void databind1()
			//短信数据得到以及分页控制
		{
			int ncount = 0;
			int a1 = 10;
			int a3 = 1;

			// If either query value is absent, ToString on null throws and both pages fall back to
			// 1, even when the other value was present.
			try
			{
				ncount1 = System.Convert.ToInt32(Request.Params["xiaoxi_page"].ToString());
				ncount2 = System.Convert.ToInt32(Request.Params["wenzhang_page"].ToString());
			}
			catch
			{
				ncount1 = 1;
				ncount2 = 1;
			}
			myconn.Open();
			myada = new SqlDataAdapter("SELECT xiaoxi_id,faqiren,zhuti,shijian "
				+ "FROM duanxiaoxi "
				+ "WHERE jieshoufang=@jieshoufang",
				myconn);
			myada.SelectCommand.Parameters.Add(new SqlParameter("@jieshoufang", Request.Cookies["free_huiyuan"].Value));
			myset=new DataSet();
			myada.Fill(myset,"haina");
			// The page count is the ceiling of rows divided by 10. For 23 messages, 23/10 gives 2
			// with remainder 3, so ia becomes 3; exactly 20 messages give 2.
			int ia=myset.Tables["haina"].Rows.Count / a1;//计算要出现多少页！
			if (myset.Tables["haina"].Rows.Count % a1 == 0)
				ia=ia;
			else 
				ia++;
			ncount = ia;
			// A single row and a single cell are reused for all output; each listing line is
			// appended to mycell's controls as raw <tr> markup.
			myrow=new HtmlTableRow();
			mycell=new HtmlTableCell();
			if(myset.Tables["haina"].Rows.Count > 0)
			{
				// A single page (1 to 10 messages) lists every row, followed by a pager whose only
				// active link is the first-page link.
				if(ncount==1)
				{
					for(int i=0; i < myset.Tables["haina"].Rows.Count;i++)
					{
						mycell.Controls.Add(new LiteralControl("<tr height='22'><td height='22' class='tableBody1'><a href='chakanxiaoxi.aspx?id=" 
							+ myset.Tables["haina"].Rows[i]["xiaoxi_id"] + "' target='_blank'>" 
							+ Server.HtmlEncode(myset.Tables["haina"].Rows[i]["zhuti"].ToString().Trim()) + "</a></td>"
							+ "<td height='20' class='tableBody1'>" + Server.HtmlEncode(myset.Tables["haina"].Rows[i]["faqiren"].ToString()) + "</td>"
							+ "<td height='20' class='tableBody1'>" + myset.Tables["haina"].Rows[i]["shijian"].ToString() + "</td></tr>"));
						myrow.Cells.Add(mycell);
						peter1.Rows.Add(myrow);
					}
					mycell.Controls.Add(new LiteralControl(
						"<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>" 
						+ "<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;末页</td></tr>"));
					myrow.Cells.Add(mycell);
					peter1.Rows.Add(myrow);
				}//ncount==1的死结尾！
				else
				{
					if(ncount>=2)
					{
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page=" + (ncount1-1) + "&amp;wenzhang_page="+ncount2+"'>上一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page=" + (ncount1+1) + "&amp;wenzhang_page="+ncount2+"'>下一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page=" + ncount1 + "&amp;wenzhang_page="+ncount2+"'>末页</td></tr>";
					}//ncount>2的死结尾！
					else
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;末页</td></tr>";
						// Re-reads xiaoxi_page on its own, defaulting to "1" when it is absent. A
						// request that carries xiaoxi_page but no wenzhang_page therefore still
						// reaches the requested message page, even though the try block above
						// reset it.
						ncount1 = System.Convert.ToInt32(Request.Params["xiaoxi_page"] ?? "1");
					// Turns the page number into a starting row of 10 × (page − 1): page 1 gives
					// 0, and page 3 gives 20.
					a1*=a3*ncount1 - 1;
					// Asks for ten rows from the start index; on the last page, the rows past the
					// end throw from the Rows indexer.
					for(int i4=a1;i4<(a1+10);i4++)
					{
						try
						{
							mycell.Controls.Add(new LiteralControl("<tr height='22'><td height='23' class='tableBody1'>"
								+ "<a href='chakanxiaoxi.aspx?id=" 
								+ myset.Tables["haina"].Rows[i4]["xiaoxi_id"] + "' target='_blank'>" 
								+ Server.HtmlEncode(myset.Tables["haina"].Rows[i4]["zhuti"].ToString().Trim())
								+ "</a></td><td height='20' class='tableBody1'>"
								+ Server.HtmlEncode(myset.Tables["haina"].Rows[i4]["faqiren"].ToString()) + "</td>"
								+ "<td height='20' class='tableBody1'>" 
								+ myset.Tables["haina"].Rows[i4]["shijian"].ToString() + "</td></tr>"));
							myrow.Cells.Add(mycell);
							peter1.Rows.Add(myrow);
						}
						catch(Exception err)
						{
							// Reading past the last row replaces the pager with one that has only
							// first and previous links. With 23 messages on page 3, rows 20 to 22
							// print and index 23 lands here.
							jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
								+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
								+"<a href='kongzhiye.aspx?xiaoxi_page=" + (ncount1-1) + "&amp;wenzhang_page="+ncount2+"'>上一页</a>&nbsp;&nbsp;"
								+"下一页&nbsp;&nbsp;末页</td></tr>";
						}
					}//for 死结尾
					
					// On page 1 the pager gets a next link to page 2 and a last link to ncount,
					// the computed page count; this overrides whatever the loop set.
					if(ncount1==1) //加上下页！！没有页！
					{
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"上一页&nbsp;&nbsp;<a href='kongzhiye.aspx?xiaoxi_page=" + (ncount1+1) + "&amp;wenzhang_page="+ncount2+"'>下一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page="+ ncount + "&amp;wenzhang_page="+ncount2+"'>末页</a></td></tr>";
					}//页死结尾
					
					mycell.Controls.Add(new LiteralControl("" + jiaru + ""));
					myrow.Cells.Add(mycell);
					peter1.Rows.Add(myrow);
				}//xiaoxi_page超过1的死结尾！
			}//if 有记录的时候！
			else 
			{
				// With no messages, a single notice row is shown and no pager is added.
				mycell.Controls.Add(new LiteralControl("<tr height='25'><td colspan='3' align='center' height='25' "
					+"class='tableBody1'><font color='red'>★</font>暂时没有您的短信"
					+"<font color='red'>★</font></td></tr>"));
				myrow.Cells.Add(mycell);
				peter1.Rows.Add(myrow);
			}
			myconn.Close();	
		}

		/// <summary>
		/// Uses the same paging scheme as databind1 for the member's articles, showing title, time
		/// and counter in peter2. Articles are matched on their chuqu column against the cookie's
		/// member name.
		/// </summary>
		private void databind2()
			//文章数据得到以及分页控制
		{
			int ncount = 0;
			int a1 = 10;
			int a3 = 1;
			try
			{
				ncount1 = System.Convert.ToInt32(Request.Params["xiaoxi_page"].ToString());
				ncount2 = System.Convert.ToInt32(Request.Params["wenzhang_page"].ToString());
			}
			catch
			{
				ncount1 = 1;
				ncount2 = 1;
			}
			myconn.Open();
			string strsql = "SELECT biaoti,shijian,counter "
				+ "FROM article "
				+ "WHERE chuqu=@chuqu";
			myada = new SqlDataAdapter(strsql,myconn);
			myada.SelectCommand.Parameters.Add(new SqlParameter("@chuqu", Request.Cookies["free_huiyuan"].Value));
			mst=new DataSet();
			myada.Fill(mst,"haina");
			int ia=mst.Tables["haina"].Rows.Count / a1;//计算要出现多少页！
			if (mst.Tables["haina"].Rows.Count % a1 == 0)
				ia=ia;
			else 
				ia++;
			ncount = ia;
			myrow=new HtmlTableRow();
			mycell=new HtmlTableCell();
			if(mst.Tables["haina"].Rows.Count > 0)
			{
				if(ncount==1)
				{
					for(int i=0; i < mst.Tables["haina"].Rows.Count;i++)
					{
						mycell.Controls.Add(new LiteralControl("<tr height='22'>"
							+"<td height='22' class='tableBody1'>" + mst.Tables["haina"].Rows[i]["biaoti"].ToString().Trim() + "</td>"
							+"<td height='20' class='tableBody1'>" + mst.Tables["haina"].Rows[i]["shijian"].ToString() + "</td>"
							+"<td height='20' class='tableBody1'>" + mst.Tables["haina"].Rows[i]["counter"].ToString() + "</td></tr>"));
						myrow.Cells.Add(mycell);
						peter2.Rows.Add(myrow);
					}
					mycell.Controls.Add(new LiteralControl(
						"<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>" 
						+ "<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;末页</td></tr>"));
					myrow.Cells.Add(mycell);
					peter2.Rows.Add(myrow);
				}//ncount==1的死结尾！
				else
				{
					if(ncount>=2)
					{
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+(ncount2-1)+"'>上一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+(ncount2+1)+"'>下一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+ncount2+"'>末页</td></tr>";
					}//ncount>2的死结尾！
					else
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"上一页&nbsp;&nbsp;下一页&nbsp;&nbsp;末页</td></tr>";
					// Both page numbers are re-read with a default of 1. The article offset uses
					// wenzhang_page, so article page 2 starts at row 10 whatever the message page
					// is.
					ncount1 = System.Convert.ToInt32(Request.Params["xiaoxi_page"] ?? "1");
					ncount2 = System.Convert.ToInt32(Request.Params["wenzhang_page"] ?? "1");
					a1*=a3*ncount2 - 1;
					for(int i4=a1;i4<(a1+10);i4++)
					{
						try
						{
							mycell.Controls.Add(new LiteralControl("<tr height='22'>"
								+"<td height='23' class='tableBody1'>" + mst.Tables["haina"].Rows[i4]["biaoti"].ToString().Trim() + "</td>"
								+"<td height='20' class='tableBody1'>" + mst.Tables["haina"].Rows[i4]["shijian"].ToString() + "</td>"
								+"<td height='20' class='tableBody1'>" + mst.Tables["haina"].Rows[i4]["counter"].ToString() + "</td></tr>"));
							myrow.Cells.Add(mycell);
							peter2.Rows.Add(myrow);
						}
						catch(Exception err)
						{
							// Reading past the last article switches the pager to one with only
							// first and previous links.
							jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
								+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
								+"<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+ncount2+"'>上一页</a>&nbsp;&nbsp;"
								+"下一页&nbsp;&nbsp;末页</td></tr>";
						}
					}//for 死结尾
					
					// On the first article page the pager gets a next link and a last link, the
					// last one pointing at the computed page count.
					if(ncount2==1) //加上下页！！没有页！
					{
						jiaru="<tr height='23'><td height='23' align='right' colspan='3' class='tableBody1'>"
							+"<a href='kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1'>首页</a>&nbsp;&nbsp;"
							+"上一页&nbsp;&nbsp;<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+(ncount2+1)+"'>下一页</a>&nbsp;&nbsp;"
							+"<a href='kongzhiye.aspx?xiaoxi_page="+ncount1+"&amp;wenzhang_page="+ncount+"'>末页</a></td></tr>";
					}//页死结尾
					
					mycell.Controls.Add(new LiteralControl("" + jiaru + ""));
					myrow.Cells.Add(mycell);
					peter2.Rows.Add(myrow);
				}//wenzhang_page超过1的死结尾！
			}//if 有记录的时候！
			else 
			{
				// With no articles, a single notice row is shown and no pager is added.
				mycell.Controls.Add(new LiteralControl("<tr height='25'><td colspan='3' align='center' height='25' "
					+"class='tableBody1'><font color='red'>★</font>暂时没有您的文章"
					+"<font color='red'>★</font></td></tr>"));
				myrow.Cells.Add(mycell);
				peter2.Rows.Add(myrow);
			}
			myconn.Close();	
		}

	private void Page_Load(object sender, System.EventArgs e)
	{
		// A missing cookie throws inside the try, and the redirect in the catch ends the request,
		// so the code below runs only for a named member.
		try
		{
			liu.Text=Request.Cookies["free_huiyuan"].Value;
			parth ="SELECT * FROM huiyuan WHERE yonghuming=@yonghuming";
		}
		catch
		{
			Response.Redirect("error.aspx");
		}
		myconn = new SqlConnection(Session["str_connection"].ToString());
		myconn.Open();
		// Fills the message counters while the connection is open. duoxiaoxi closes each reader it
		// opens, which lets the profile reader below run on the same connection.
		duoxiaoxi();
		mycomm = new SqlCommand(parth,myconn);
		mycomm.Parameters.Add(new SqlParameter("@yonghuming", Request.Cookies["free_huiyuan"].Value));
		SqlDataReader reader = mycomm.ExecuteReader();
		// Without a matching member row nothing below runs, and both listings stay empty.
		if(reader.Read())
		{
			touxiang.ImageUrl=reader["face"].ToString();
			// These ordinal reads depend on the column order that SELECT * returns from huiyuan.
			name.Text=reader.GetValue(0).ToString();
			Session["name"]=reader["yonghuming"].ToString();
			shengri.Text=reader.GetValue(6).ToString();
			xingbie.Text=reader.GetValue(7).ToString();
			jiguan.Text=Server.HtmlEncode(reader["sheng"].ToString() + reader["shi"].ToString());
			touxian.Text=reader.GetValue(14).ToString();
			dengji.Text=reader.GetValue(17).ToString();

			// Bar widths in pixels: the post and article counts plus 5, and the three score values
			// divided by 10 plus 5, each capped at 100. For example, jifen 420 gives 47, while
			// jifen 1200 gives 125, which is cut to 100. The casts require int columns.
			int Ifatie = (int)reader["fatieshu"] + 5;
			int Iwenzhang = (int)reader["wenzhangshu"] + 5;
			int Ijifen = (int)reader["jifen"] / 10 + 5;
			int Ijinqian= (int)reader["jinqian"] / 10 + 5;
			int Imeili = (int)reader["meili"] / 10 + 5;
			if (Ifatie > 100) 
			{
				Ifatie = 100;
			}
			if (Iwenzhang > 100) 
			{
				Iwenzhang = 100;
			}
			if (Ijifen > 100) 
			{
				Ijifen = 100;
			}
			if (Ijinqian > 100) 
			{
				Ijinqian = 100;
			}
			if (Imeili > 100) 
			{
				Imeili = 100;
			}
			fatie.Width=Ifatie;
			wenzhang.Width=Iwenzhang;
			jifen.Width=Ijifen;
			jinqian.Width=Ijinqian;
			meili.Width=Imeili;

			Session["qianming"]=reader["qianming"].ToString();
			qianming_pic.ImageUrl=reader["qianming_pic"].ToString();
			zhuce.Text=reader["zhuceshijian"].ToString();
			denglu.Text=reader["lastlogin"].ToString();
			reader.Close();
			// The connection must be closed here because databind1 and databind2 each call Open,
			// and Open throws on a SqlConnection that is already open.
			myconn.Close();
			databind1();
			databind2();
		}
	}
		/// <summary>
		/// Sets Label5 to the bracketed count of the member's unread messages (islook '0') and
		/// Label6 to the count of messages the member sent, for example "[3]". Any read failure
		/// shows "[0]" instead. The method expects myconn to be open and leaves it open.
		/// </summary>
		private void duoxiaoxi()
		{
			string parth="select count(xiaoxi_id) as zong from duanxiaoxi where " + "jieshoufang=@jieshoufang and islook='0' ";

			SqlCommand mycom=new SqlCommand(parth,myconn);
			mycom.Parameters.Add(new SqlParameter("@jieshoufang", Request.Cookies["free_huiyuan"].Value));
			SqlDataReader r=mycom.ExecuteReader();
			try
			{
				r.Read();
				Label5.Text="["+r["zong"].ToString()+"]";
				// Each reader is closed before the next command runs, because a SqlConnection
				// holds only one open reader at a time unless multiple active result sets are
				// enabled.
				r.Close();
			}
			catch
			{
				Label5.Text="[0]";
				r.Close();
			}
			string parth1="select count(xiaoxi_id) as zong from duanxiaoxi where " + "faqiren=@faqiren";

			SqlCommand mycom1=new SqlCommand(parth1,myconn);
			mycom1.Parameters.Add(new SqlParameter("@faqiren", Request.Cookies["free_huiyuan"].Value));
			SqlDataReader r1=mycom1.ExecuteReader();
			try
			{
				r1.Read();
				Label6.Text="["+r1["zong"].ToString()+"]";
				r1.Close();
			}
			catch
			{
				Label6.Text="[0]";
				r1.Close();
			}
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
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion
	}
}
