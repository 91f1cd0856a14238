/*
 * Builds a forum statistics page with a greeting, three counts and a per-province member table.
 * Page_Load shows the HTML-encoded member cookie or a guest word. On one connection it then runs
 * three COUNT queries in turn: topics in posts into zhuti, today's replies joined to posts into
 * tieshu, and all replies into zongshu. It closes each reader before the next command, then closes
 * the connection and calls binding. binding opens a new connection and loads the distinct sheng
 * values into a DataSet. For each value it runs a count query on that connection and appends a row
 * with a bar image to the liu table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace free.bbs
{
	public class yonghuzhuce : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Image Image3;
        protected System.Web.UI.WebControls.Label shui;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Label xinjian;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.Label tieshu;
        protected System.Web.UI.WebControls.Label zongshu;
        protected System.Web.UI.WebControls.Label zhuti;

        DateTime time = DateTime.Today;
        SqlCommand command;
        SqlDataReader myread;
        SqlDataAdapter myada;
        DataSet ds;
        HtmlTableRow myrow;
        HtmlTableCell mycell;
        SqlConnection monn;

        protected System.Web.UI.HtmlControls.HtmlTable liu;

        private void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Value throws when the cookie is missing, so the catch shows the guest label
                // instead; encoding keeps cookie text from being rendered as markup.
                shui.Text = Server.HtmlEncode(Request.Cookies["free_huiyuan"].Value.ToString());
            }
            catch
            {
                shui.Text = "游客";
            }
            // Today's window runs from midnight to the next midnight; BETWEEN includes both ends,
            // so a reply stamped exactly at the next midnight is counted as today.
            DateTime nextday = time.AddDays(1);

            //链接数据库
            try
            {
                monn = new SqlConnection(Session["str_connection"].ToString());
            }
            catch
            {
                Response.Write("数据库连接错误！！");
            }

            //查询使用服务
            string s1 = "select count(huifu.huifu_id) from posts,huifu " +
                "where posts.postid=huifu.post_id and (huifu.shijian between @kaishi and @jieshu)";
            string s2 = "select count(*) from huifu";
            string s3 = "select count(zhuti) from posts";
            monn.Open();
            //查询主题数
            SqlCommand mycomm = new SqlCommand(s3, monn);

            // COUNT with no GROUP BY always returns one row, so Read succeeds and the reader is
            // closed before the next ExecuteReader; without MARS a connection holds one open
            // reader at a time.
            SqlDataReader myread = mycomm.ExecuteReader();
            if (myread.Read())
            {
                int i = myread.GetInt32(0);
                zhuti.Text = i.ToString();
                myread.Close();
            }


            // Both parameters infer their DateTime type from the values passed.
            SqlCommand mycomm2 = new SqlCommand(s1, monn);
            mycomm2.Parameters.Add(new SqlParameter("@kaishi", time));
            mycomm2.Parameters.Add(new SqlParameter("@jieshu", nextday));

            SqlDataReader myread2 = mycomm2.ExecuteReader();
            if (myread2.Read())
            {
                int i = myread2.GetInt32(0);
                tieshu.Text = i.ToString();
                myread2.Close();
            }

            SqlCommand mycomm1 = new SqlCommand(s2, monn);

            SqlDataReader myread1 = mycomm1.ExecuteReader();
            if (myread1.Read())
            {
                int i = myread1.GetInt32(0);
                zongshu.Text = i.ToString();
                myread1.Close();
            }

            monn.Close();
            binding();
        }
        private void binding()
        {
            //首先显示全国注册用户统计
            //链接数据库
            try
            {
                monn = new SqlConnection(Session["str_connection"].ToString());
            }
            catch
            {
                Response.Write("数据库连接错误！！");
            }
            string link1 = "select distinct sheng from huiyuan";
            //得到查询结果
            try
            {
                ds = new DataSet();
                monn.Open();
                myada = new SqlDataAdapter(link1, monn);
                myada.Fill(ds, "sheng");
                //如果结果不为零
                if ((ds.Tables["sheng"].Rows.Count) > 0)
                {
                    //从数据库得到地区
                    try
                    {

                        // One extra COUNT query runs per province, each reusing the open
                        // connection after the previous reader is closed.
                        for (int i = 0; i <= ds.Tables["sheng"].Rows.Count - 1; i++)
                        {
                            int j = i + 1;
                            //链接语句 为了得到该地区会员的个数（显示地区）
                            string link = "select count(yonghuming) from huiyuan where sheng=@sheng";
                            command = new SqlCommand(link, monn);
                            // A NULL sheng turns into an empty string via ToString, so that row
                            // counts members whose sheng is empty rather than NULL.
                            command.Parameters.Add(new SqlParameter("@sheng", ds.Tables["sheng"].Rows[i]["sheng"].ToString()));
                            myread = command.ExecuteReader();
                            myread.Read();
                            //该地区会员注册个数
                            int a = myread.GetInt32(0);
                            // Bar width in pixels is the count plus 4, capped at 520: 30 members
                            // give 34, and 600 give 520.
                            int wide = a + 4;
                            if (wide >= 520) wide = 520;
                            myread.Close();
                            myrow = new HtmlTableRow();
                            mycell = new HtmlTableCell();
                            // Only the province is encoded; the count and the width are integers.
                            string city = Server.HtmlEncode(ds.Tables["sheng"].Rows[i]["sheng"].ToString());
                            // j picks the bar image. Positions 1 to 10 use images 1 to 10, and
                            // positions 11 to 20 map back to 1 to 10 (i = 10 gives 1). Positions
                            // 21 to 30 map back the same way. Beyond 30, i - 29 keeps growing, so
                            // the 45th province (i = 44) uses image 15. The four branches build
                            // the same markup apart from j.
                            if (j > 10 && j <= 20)
                            {
                                j = i - 9;
                                // The literal holds three td elements, which render inside the td
                                // that mycell itself outputs, giving one row per province.
                                mycell.Controls.Add(
                                    new LiteralControl("<td class='tableBody2'>※" + city + "※</td><td " +
                                    "class='tableBody2'><img src='./tuli_pic/" + j + ".gif' width=" + wide + " height=10></td><td class='tableBody2' " +
                                    "align='center'><font color='red' face='宋体'>" + a + "</font></td>"));
                            }
                            else if (j > 20 && j <= 30)
                            {
                                j = i - 19;
                                mycell.Controls.Add(
                                   new LiteralControl("<td class='tableBody2'>※" + city + "※</td><td " +
                                   "class='tableBody2'><img src='./tuli_pic/" + j + ".gif' width=" + wide + " height=10></td><td class='tableBody2' " +
                                   "align='center'><font color='red' face='宋体'>" + a + "</font></td>"));
                            }
                            else if (j > 30)
                            {
                                j = i - 29;
                                mycell.Controls.Add(
                                   new LiteralControl("<td class='tableBody2'>※" + city + "※</td><td " +
                                   "class='tableBody2'><img src='./tuli_pic/" + j + ".gif' width=" + wide + " height=10></td><td class='tableBody2' " +
                                   "align='center'><font color='red' face='宋体'>" + a + "</font></td>"));
                            }
                            else
                            {
                                mycell.Controls.Add(
                                    new LiteralControl("<td class='tableBody2'>※" + city + "※</td><td " +
                                    "class='tableBody2'><img src='./tuli_pic/" + j + ".gif' width=" + wide + " height=10></td><td class='tableBody2' " +
                                    "align='center'><font color='red' face='宋体'>" + a + "</font></td>"));
                            }
                            myrow.Cells.Add(mycell);
                            liu.Rows.Add(myrow);

                        }
                        // Any exception in the loop or the query falls into the empty catches
                        // below; rows already added stay in the table.
                        monn.Close();
                    }
                    catch
                    {

                    }

                }
            }
            catch
            {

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

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
