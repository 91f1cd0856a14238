/*
 * Builds a forum's front page and handles its member login form. On each request, Page_Load reads
 * the member cookie to choose between the anonymous panel and the member panel, then fills labels
 * with counts from the database and from count.xml. It also updates the visit and record counters
 * in count.xml and stores site-wide counts in Application state. It then builds one HTML row per
 * board from the ancestor table and sorts the rows into four tables by board id. Button1_Click
 * checks a name and password against the huiyuan table, sets the member cookie and records the
 * login time, using the connection object that Page_Load creates earlier in the same request.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;//IO 空间
using System.Net; //网络访问控件
using System.Text;
using System.Threading;//线程控制空间


namespace free.bbs
{
	/// <summary>
	/// Default_aspx 的摘要说明。
	/// </summary>
	public class _default : System.Web.UI.Page
	{
        /// <summary>
        /// Label1 receives the server's first IP address, Label2 the browser platform, Label3 the
        /// browser name and version, Label7 the MaxCount value from count.xml and Label8 the time
        /// stored with it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label zuori;
		protected System.Web.UI.WebControls.Label shijian1;
		protected System.Web.UI.WebControls.Label time1;
        /// <summary>
        /// Filled from Request.Browser in Page_Load and read only there.
        /// </summary>
        protected HttpBrowserCapabilities bc;
		/// <summary>
		/// Created in Page_Load and, on a postback, reused by Button1_Click, which runs after
		/// Page_Load and reopens it after Page_Load has closed it.
		/// </summary>
		protected SqlConnection myconn ;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlInputText xingming;
		protected System.Web.UI.HtmlControls.HtmlInputText password;
        /// <summary>
        /// One command field is reused for every query in the page, so each query builds a new
        /// SqlCommand before it runs.
        /// </summary>
        protected SqlCommand mycomm;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Image Image19;
        protected System.Web.UI.WebControls.Image Image20;
        protected System.Web.UI.WebControls.Image Image21;
        protected System.Web.UI.WebControls.Image Image22;
        protected System.Web.UI.WebControls.Image Image23;
        protected System.Web.UI.WebControls.Image Image24;
        protected System.Web.UI.WebControls.Image Image25;
        protected System.Web.UI.WebControls.Image Image26;
        protected System.Web.UI.WebControls.Image Image27;
        protected System.Web.UI.WebControls.Image Image28;
        protected System.Web.UI.WebControls.Image Image29;
        protected System.Web.UI.WebControls.Image Image30;
        protected System.Web.UI.WebControls.Image Image31;
        protected System.Web.UI.WebControls.Image Image32;
        protected System.Web.UI.WebControls.Image Image33;
        protected System.Web.UI.WebControls.Image Image34;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.Image Image3;
        protected System.Web.UI.WebControls.Image Image4;
        protected System.Web.UI.WebControls.Image Image5;
        protected System.Web.UI.WebControls.Image Image6;
        protected System.Web.UI.HtmlControls.HtmlTable table;
        protected System.Web.UI.HtmlControls.HtmlTable Table111;
        protected System.Web.UI.HtmlControls.HtmlTable Table112;
        protected System.Web.UI.HtmlControls.HtmlTable Table113;
        protected System.Web.UI.HtmlControls.HtmlTable Table3;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Label jr;
        protected System.Web.UI.WebControls.Label zgt;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.HtmlControls.HtmlImage touxiang;
        protected System.Web.UI.WebControls.Label huiyuan;
        protected System.Web.UI.WebControls.Label duanxin;
        protected System.Web.UI.WebControls.HyperLink myzhuti;
        protected System.Web.UI.WebControls.HyperLink myhuifu;
        private string hostname;
        private string mysql;
        protected System.Web.UI.WebControls.Label huifu;
        protected System.Web.UI.WebControls.Label zts;
        /// <summary>
        /// Holds count.xml after ReadXml, and is replaced with a new DataSet before count.xml is
        /// read a second time.
        /// </summary>
        private DataSet mydataset = new DataSet();
        private SqlDataAdapter mydada;
        /// <summary>
        /// Taken once when the page object is built, so all date text and date filters in one
        /// request use the same moment.
        /// </summary>
        private DateTime now = DateTime.Now;
        private SqlDataReader read;

        /// <summary>
        /// Queries run in order on one open connection, and each reader is closed before the next
        /// command runs, because the connection allows only one open reader at a time here. The
        /// connection is closed and reopened once in the middle, then closed at the end.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
           // The connection string comes from session state, so a session without "str_connection"
           // fails here before anything is shown.
           myconn = new SqlConnection(Session["str_connection"].ToString());
                        shijian1.Text = now.ToString("yyyy-MM-dd");//显示时间
		        time1.Text = now.DayOfWeek.ToString();
            myconn.Open();

           SqlDataReader dr;
           // Decides whether the member-only queries for avatar and unread messages run below.
           bool Login = false;
           try
             {
               // A missing free_huiyuan cookie makes the Cookies indexer return null and throw
               // here, which jumps to the catch block and shows the anonymous panel.
               huiyuan.Text = Request.Cookies["free_huiyuan"].Value.ToString();
               this.myzhuti.NavigateUrl = "myzhuti.aspx?name=" + Request.Cookies["free_huiyuan"].Value.ToString()+"&Page=1";
               this.myhuifu.NavigateUrl = "myhuifu.aspx?name=" + Request.Cookies["free_huiyuan"].Value.ToString()+"&Page=1";
               // The cast unboxes whatever is stored under "count", so if that entry is missing or
               // not an int, the exception also lands in the catch and the visitor is shown as
               // anonymous.
               Application["count"] = (int)Application["count"] + 1;
		// The cookie value "dengchu" is treated the same as no cookie: Panel1 is shown and Panel2
		// is hidden and disabled.
		if (huiyuan.Text == "dengchu")
		{
                    Panel1.Visible = true; Panel1.Enabled = true;//匿名
                    Panel2.Visible = false; Panel2.Enabled = false;//实名
                    Login = false;
                }
                else
                { 

                   Login = true; 
                    Panel2.Visible = true; Panel2.Enabled = true;//实名
                    Panel1.Visible = false; Panel1.Enabled = false;//匿名
                }
                }
            catch
            {
            Panel1.Visible = true; Panel1.Enabled = true;//匿名
                Panel2.Visible = false; Panel2.Enabled = false;//实名
                Login = false;
            }
            // For a member, the cookie value is passed as a parameter to look up the avatar path
            // in huiyuan.face and the number of duanxiaoxi rows with jieshoufang equal to that
            // name and islook '0'.
            if (Login)
            {
            //读取头像
            mysql = "SELECT face FROM huiyuan where yonghuming=@name";
                mycomm = new SqlCommand(mysql, myconn);
                mycomm.Parameters.Add(new SqlParameter("@name", Request.Cookies["free_huiyuan"].Value.ToString()));
                dr = mycomm.ExecuteReader();
                if (dr.Read())
                {
                    touxiang.Src = dr.GetString(0).ToString();
                    dr.Close();
                }
                else
                    dr.Close();


                // COUNT always returns one row, so Read succeeds even with no unread messages and
                // duanxin then shows 0.
                mysql = "SELECT COUNT(jieshoufang) FROM duanxiaoxi where jieshoufang=@name and islook='0' ";
                mycomm = new SqlCommand(mysql, myconn);
                mycomm.Parameters.Add(new SqlParameter("@name", Request.Cookies["free_huiyuan"].Value.ToString()));
                dr = mycomm.ExecuteReader();
                if (dr.Read())
                {
                    duanxin.Text = dr.GetInt32(0).ToString();
                    dr.Close();
                }
                else
                    dr.Close();
            }

            // Stores the yonghuming with the latest zhuceshijian in session; if huiyuan is empty
            // the session value is left unchanged.
            mysql = "SELECT top 1 yonghuming FROM huiyuan order by zhuceshijian desc";
            mycomm = new SqlCommand(mysql, myconn );
            dr = mycomm.ExecuteReader();
            if (dr.Read())
            {
                Session["xinhuiyuan"] = dr.GetString(0).ToString().Trim();
                dr.Close();
            }
            else
                dr.Close();


            // The date bounds are joined into the SQL text through DateTime.ToString, so their
            // format follows the server culture.
            DateTime TodayDate;
            TodayDate=Convert.ToDateTime(now.Date);
            //昨日
            mysql = "SELECT COUNT(huifu_id) FROM huifu WHERE shijian<'" + TodayDate + "'and shijian>'" + now.Date.AddDays(-1) + "'";


            // Counts huifu rows strictly after yesterday's midnight and strictly before today's
            // midnight; a row stamped exactly at either midnight is left out.
            mycomm = new SqlCommand(mysql,myconn);
            dr = mycomm.ExecuteReader();
            if (dr.Read())
            {
                zuori.Text = dr.GetInt32(0).ToString();
                dr.Close();
            }
            else
                dr.Close();


            // Any failure in this block is swallowed and zuori keeps the reply-only count from
            // above.
            try
            {
                // Counts posts in the same window as the reply count above.
                mysql = "SELECT COUNT(postid) FROM posts WHERE shijian<'" + TodayDate + "'and shijian>'" + now.Date.AddDays(-1) + "'";


                mycomm = new SqlCommand(mysql,myconn);
                dr = mycomm.ExecuteReader();
                int zhongjiri = 0;
                if (dr.Read())
                {
                    // zuori ends up as yesterday's replies plus yesterday's posts, for example 4
                    // replies and 6 posts give 10.
                    zhongjiri = Convert.ToInt32(Convert.ToInt32(zuori.Text.ToString())+dr.GetInt32(0));
                    dr.Close();
                }
                else
                    dr.Close();


                // This query's result is not read; a successful Read only triggers writing the
                // combined total into zuori.
                mysql = "SELECT COUNT(huifu_id) FROM huifu WHERE shijian<'" + TodayDate + "'and shijian>'" + now.Date.AddDays(-1) + "'";

                mycomm = new SqlCommand(mysql,myconn);
                dr = mycomm.ExecuteReader();
                if (dr.Read())
                {
                    zuori.Text = Convert.ToString(zhongjiri);
                    dr.Close();
                }
                else
                    dr.Close();
            }
            catch
            { }

             //读取XML文件
             Application.Lock();
             // count.xml is read under the application lock so another request cannot be rewriting
             // it mid-read; the first MyCount row supplies the four values shown below.
             mydataset.ReadXml(Server.MapPath("count.xml"));
             zgt.Text = mydataset.Tables["MyCount"].Rows[0]["Maxtie"].ToString();//太阳信息
             Session["shijian"] = mydataset.Tables["MyCount"].Rows[0]["tie_shijian"].ToString();//太阳时间
             Label7.Text = mydataset.Tables["MyCount"].Rows[0]["MaxCount"].ToString();//max在线
             Label8.Text = mydataset.Tables["MyCount"].Rows[0]["shijian"].ToString();//时间
             Application.UnLock(); 
             myconn.Close();
             // A failed reopen is ignored, and the commands after it then fail against the closed
             // connection.
             try
             {
             myconn = new SqlConnection(Session["str_connection"].ToString());
             myconn.Open();
             }
             catch {}
             // A fresh DataSet lets the second ReadXml of count.xml start from empty tables
             // instead of merging into the ones already loaded.
             mydataset = new DataSet();
             //今日帖子数

                mycomm = new SqlCommand("SELECT COUNT(*) FROM posts WHERE shijian>='" + now.ToString("yyyy-MM-dd") + "'", myconn);
                read = mycomm.ExecuteReader();
                if (read.Read())
                {
                // The total is reset to 0 before adding, so Application["jinritieshu"] holds
                // today's posts plus today's replies, for example 5 posts and 3 replies give 8.
                Application["jinritieshu"] = "0";
                Application["jinritieshu"] = Convert.ToInt64(Application["jinritieshu"].ToString()) + read.GetInt32(0);
                read.Close();
                }
                else
                    read.Close();
                mycomm = new SqlCommand("SELECT COUNT(*) FROM huifu  WHERE shijian>='" + now.ToString("yyyy-MM-dd") + "'", myconn);
                read = mycomm.ExecuteReader();
                if (read.Read())
                {
                Application["jinritieshu"] = Convert.ToInt64(Application["jinritieshu"].ToString()) + read.GetInt32(0);
                read.Close();
                 }
                else
                    read.Close();

                // Any exception in the counter update is swallowed; the page still renders and
                // count.xml keeps whatever was last written.
                try
                {
                //Cookies参数
                Response.Cookies["Count"].Value = "true";
                //计数器统计
                Application.Lock();
                // AllCount is read, raised by one and written back on every page load, and the
                // value before the increment goes into Application["all"], for example 120 stored
                // becomes 121 in the file and 120 in Application.
                mydataset.ReadXml(Server.MapPath("count.xml"));

                Application["all"] = int.Parse(mydataset.Tables["MyCount"].Rows[0]["AllCount"].ToString());//今日总登录数
                int ii = int.Parse(mydataset.Tables["MyCount"].Rows[0]["AllCount"].ToString()) + 1;
                mydataset.Tables["MyCount"].Rows[0]["AllCount"] = ii;//数据加1
                mydataset.WriteXml(Server.MapPath("count.xml"));//写入XML

                //最大在线
                if (Convert.ToInt64(mydataset.Tables["MyCount"].Rows[0]["MaxCount"]) < int.Parse(Application["user_sessions"].ToString()))
                 {
                    // When the current Application["user_sessions"] value is above the stored
                    // MaxCount, it becomes the new record and its time is saved in shijian, and
                    // the file is written again.
                    mydataset.Tables["MyCount"].Rows[0]["MaxCount"] = int.Parse(Application["user_sessions"].ToString());
                    mydataset.Tables["MyCount"].Rows[0]["shijian"] = now.ToString();
                    mydataset.WriteXml(Server.MapPath("count.xml"));
                 }

                // The same record rule applies to today's posts plus replies, which replace
                // Maxtie, with tie_shijian set to the current time.
                if (Convert.ToInt64(mydataset.Tables["MyCount"].Rows[0]["Maxtie"]) < int.Parse(Application["jinritieshu"].ToString()))
                {   
                    mydataset.Tables["MyCount"].Rows[0]["Maxtie"] = Application["jinritieshu"];
                    mydataset.Tables["MyCount"].Rows[0]["tie_shijian"] = now.ToString();
                    mydataset.WriteXml(Server.MapPath("count.xml"));
                }

                Application.UnLock();
                 }
                catch {};
                //会员总数
                try
                {
                // The column alias lets the reader fetch the value by name; a failure here only
                // skips this count.
                mycomm = new SqlCommand("select count(yonghuming) 数量 from huiyuan", myconn);
                read= mycomm.ExecuteReader();
                if (read.Read())
                {
                    Application["huiyuanshuliang"] = read["数量"].ToString();
                    read.Close();
                }
                }
                catch{}
                //问题总数
                try
                {
                // Stores the raw count object, not its string, in Application["wentizongshu"].
                mycomm = new SqlCommand("select count(postid) 问题总数 from posts", myconn);
                read= mycomm.ExecuteReader();
                if (read.Read())
                {
                    Application["wentizongshu"] = read["问题总数"];
                    read.Close();
                }
                }
                catch{}
                //回复总数
                try
                {
                // Stores the total number of huifu rows in Application["huifuzongshu"] as the raw
                // count object.
                mycomm = new SqlCommand("select count(*) 回复总数 from huifu", myconn);
                read= mycomm.ExecuteReader();
                if (read.Read())
                {
                    Application["huifuzongshu"] = read["回复总数"];
                    read.Close();
                }
                }
                catch{}
                //获取浏览器类型
             bc = Request.Browser;
            // Browser name and version come from the request's browser capabilities.
            Label3.Text=bc.Browser + "  " + bc.Version;
            Label2.Text=bc.Platform;

            //获取服务器IP地址
            hostname = Dns.GetHostName();
            // Only the first address the host resolves to is shown, whichever family it belongs
            // to.
            IPHostEntry localhost = Dns.GetHostByName(hostname);
            Label1.Text=localhost.AddressList[0].ToString();


            // Each ancestor row is one board, and ancestor_id also decides which of the four
            // tables the board's row goes into.
            mysql="SELECT  * FROM ancestor  ORDER BY ancestor_id";

            mydada=new SqlDataAdapter(mysql,myconn);
            DataTable tads=new DataTable();
            mydada.Fill(tads);
            if(tads.Rows.Count>0)
            {
                // For each board, seven more queries run: newest post, topic count, today's posts,
                // today's replies, total replies, and up to two for the new-post icon.
                for( int y=0;y<=tads.Rows.Count-1;y++)
                {
                mysql="SELECT  top 1 postid,zhuti,yonghuming,shijian  FROM posts where ancestor_id='" + tads.Rows[y]["ancestor_id"]+ "'  ORDER BY postid desc";
                mydada=new SqlDataAdapter(mysql,myconn);
                DataTable tads2=new DataTable();
                mydada.Fill(tads2);
                string zt,zz,zdate;
                try
                {
                    // A subject of 15 characters or more is cut to its first 15 characters plus a
                    // gray ellipsis, so a 20-character subject shows 15; a 14-character subject is
                    // shown whole.
                    if(tads2.Rows[0]["zhuti"].ToString().Trim().Length >= 15)//15个字 截取
                    zt=tads2.Rows[0]["zhuti"].ToString().Trim().Substring(0,15)+ "<FONT color='gray'>…</font>";
                    else
                    zt=tads2.Rows[0]["zhuti"].ToString().Trim();//主题
                    // The subject link opens the newest post at page 1, carrying both the post id
                    // and the board id.
                    zt="<A href='huifu.aspx?post_id=" +  tads2.Rows[0]["postid"].ToString() + "&amp;ancestor_id=" + tads.Rows[y]["ancestor_id"]+"&amp;Page=1'><font face='宋体' color='#0066ff'>" + zt +"</font></A>";
                    // Only the author name is HTML-encoded before being placed in the link and
                    // text.
                    zz=Server.HtmlEncode(tads2.Rows[0]["yonghuming"].ToString().Trim());//作者
                    zz="<A title='点击查看作者资料' href='hyziliaochakan.aspx?UserId="+zz+"' target='_blank'><font face='宋体'><font color=#BB865E>※</font>"+zz+"<font color=#BB865E>※</font></font></a>";
                    zdate = Convert.ToDateTime(tads2.Rows[0]["shijian"]).ToLongDateString().ToString();//时间
                }
                catch
                {
                    // Reached when the board has no posts, since Rows[0] on an empty table throws,
                    // or when any value above fails to convert; author and date are then blank.
                    zt="<font color=#ff00ff>暂无新主题</font>";
                    zz="";
                    zdate="";
                }
                //主题
                mysql="SELECT  count(*)  FROM posts where ancestor_id='" + tads.Rows[y]["ancestor_id"] + "' ";
                // Total post count for the board, used as the Topics figure; left empty if the
                // table has no row.
                mydada=new SqlDataAdapter(mysql,myconn);
                DataTable tads3=new DataTable();
                mydada.Fill(tads3);
                string zhuti="";
                try
                {
                    zhuti=tads3.Rows[0][0].ToString().Trim();
                }
                catch{}
                //今天
                DateTime n=System.DateTime.Now ;
                // Counts the board's posts dated from today's midnight onward, using a date string
                // in yyyy-MM-dd form.
                mysql="SELECT  count(postid)   FROM posts where ancestor_id='" + tads.Rows[y]["ancestor_id"] + "' and shijian>='" + n.ToString("yyyy-MM-dd") + "'";
                mydada=new SqlDataAdapter(mysql,myconn);
                DataTable tads5=new DataTable();
                mydada.Fill(tads5);
                string today="0";
                int todycount=0;
                try
                {
                todycount=System.Convert.ToInt32(tads5.Rows[0][0].ToString());
                   }
                catch{}

                // Replies are joined to posts so only replies to this board's posts are counted,
                // limited to today.
                mysql="SELECT  distinct count(huifu_id)  FROM huifu,posts where posts.ancestor_id='" + tads.Rows[y]["ancestor_id"] + "' and posts.postid=huifu.post_id and huifu.shijian>='" + n.ToString("yyyy-MM-dd") + "'";
                mydada=new SqlDataAdapter(mysql,myconn);
                DataTable tads6=new DataTable();
                mydada.Fill(tads6);
                try
                {
                // Today becomes posts plus replies, for example 2 posts and 5 replies give 7; if
                // this conversion fails, today stays "0" even when posts were counted.
                today=System.Convert.ToString(todycount+System.Convert.ToInt32(tads6.Rows[0][0].ToString()));
                }
                catch{}

                //回复
                mysql="SELECT  distinct count(huifu_id)  FROM huifu,posts where posts.ancestor_id='" + tads.Rows[y]["ancestor_id"] + "' and posts.postid=huifu.post_id";
                mydada=new SqlDataAdapter(mysql,myconn);
                DataTable tads4=new DataTable();
                mydada.Fill(tads4);
                string huifu="";
                try
                {
                    huifu=tads4.Rows[0][0].ToString().Trim();
                }
                catch{}

                //板主
                string bz="";
                // An empty first moderator field shows a recruiting link; the other four moderator
                // fields add nothing when empty.
                if(tads.Rows[y]["banzhu"].ToString().Trim()=="")
                    bz="<A  href='../ader/zhaoping.aspx'target='_blank'>诚聘版主</a>";
                else
                {
                    bz="<font color=#BB865E>|</font><A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+tads.Rows[y]["banzhu"].ToString().Trim()+"' target='_blank'><font face='宋体' color=red>"+tads.Rows[y]["banzhu"].ToString().Trim()+"</font></A><font color=#BB865E>|</font>";
                }
                string bzq="";
                if(tads.Rows[y]["banzhu1"].ToString().Trim()=="")
                    bzq="";
                else	
                {
                    bzq="<font color=#BB865E>|</font><A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+tads.Rows[y]["banzhu1"].ToString().Trim()+"' target='_blank'><font face='宋体' color=#800000>"+tads.Rows[y]["banzhu1"].ToString().Trim()+"</font></A><font color=#BB865E>|</font>";
                }
                string bzzz="";
                if(tads.Rows[y]["banzhu2"].ToString().Trim()=="")
                    bzzz="";
                else	
                {
                    bzzz="<font color=#BB865E>|</font><A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+tads.Rows[y]["banzhu2"].ToString().Trim()+"' target='_blank'><font face='宋体' color=#800000>"+tads.Rows[y]["banzhu2"].ToString().Trim()+"</font></A><font color=#BB865E>|</font>";
                }
                string bzzzz="";
                if(tads.Rows[y]["banzhu3"].ToString().Trim()=="")
                    bzzzz="";
                else	
                {
                    bzzzz="<font color=#BB865E>|</font><A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+tads.Rows[y]["banzhu3"].ToString().Trim()+"' target='_blank'><font face='宋体' color=#800000>"+tads.Rows[y]["banzhu3"].ToString().Trim()+"</font></A><font color=#BB865E>|</font>";
                }
                string bzzzzz="";
                if(tads.Rows[y]["banzhu4"].ToString().Trim()=="")
                    bzzzzz="";
                else	
                {
                    bzzzzz="<font color=#BB865E>|</font><A title='点击查看版主资料' href='hyziliaochakan.aspx?UserId="+tads.Rows[y]["banzhu4"].ToString().Trim()+"' target='_blank'><font face='宋体' color=#800000>"+tads.Rows[y]["banzhu4"].ToString().Trim()+"</font></A><font color=#BB865E>|</font>";
                }


                string ishave="";
                // The new-post icon is chosen in two steps: any reply to this board today shows
                // it, otherwise any post today shows it, otherwise the no-news icon appears.
                mycomm=new SqlCommand("SELECT COUNT(huifu_id) FROM huifu,posts WHERE (   posts.postid=huifu.post_id and posts.ancestor_id=" +tads.Rows[y]["ancestor_id"]+ " and huifu.shijian>='" +System.DateTime.Now.ToString("yyyy-MM-dd") + "')" ,myconn);
                dr=mycomm.ExecuteReader();
                if(dr.Read())
                    if(dr.GetInt32(0)>0)
                    {
                        ishave="<IMG alt='有新的帖子' src='./images/forum_isnews.gif'>";
                        dr.Close();
                    }
                    else
                    {
                        dr.Close();
                        mycomm=new SqlCommand("SELECT COUNT(postid) FROM posts WHERE (   ancestor_id=" +tads.Rows[y]["ancestor_id"]+ " and shijian>='" +System.DateTime.Now.ToString("yyyy-MM-dd") + "')" ,myconn);
                        dr=mycomm.ExecuteReader();
                        if(dr.Read())
                            if(dr.GetInt32(0)>0)
                            {
                                ishave="<IMG alt='有新的帖子' src='./images/forum_isnews.gif'>";
                                dr.Close();
                            }
                            else
                            {
                                ishave = "<font face='宋体'><IMG alt='没有新的帖子' src='./images/forum_nonews.gif'></font>";
                                dr.Close();
                            }
                        else
                        {
                            ishave="<IMG alt='没有新的帖子' src='./images/forum_nonews.gif'>";
                            dr.Close();
                        }

                    }
                else
                {
                    ishave="<IMG alt='没有新的帖子' src='./images/forum_nonews.gif'>";
                    dr.Close();
                }
                // A locked board always shows the lock icon, whatever was chosen above.
                if(tads.Rows[y]["islock"].ToString()=="1")//论坛 锁定
                    ishave="<IMG alt='被锁定的论坛' src='./images/forum_lock.gif'>";

                // Each board becomes one row with one cell whose content is a literal HTML block.
                HtmlTableRow  tr=new HtmlTableRow();
                HtmlTableCell  tc1=new HtmlTableCell();
                // Board name, description and face path are inserted into the markup as stored,
                // without encoding.
                tc1.Controls.Add(new LiteralControl("<TABLE class=tableBorder1  cellSpacing='1'  cellPadding='0' width='760' align='center' border='0'>"+
                    "<TR><TD class='tablebody1' width=60px style='WIDTH: 60px' height='90' rowSpan='2' align='center' valign='middle'><P>"+

                    ishave

                    +"</P></TD><TD class='tableBody1' rowSpan='1'  height='70'>"+
                    "<TABLE id='Table3' cellSpacing='0' cellPadding='0' width='100%' border='0'>"+
                    "<TR><td width='380'>〖<A href='zhuti.aspx?ancestor_id="+tads.Rows[y]["ancestor_id"]+"&amp;Page=1'><FONT color='blue'>"+tads.Rows[y]["neirong"]+"</FONT></FONT></A>〗<br>&nbsp;<A title="+tads.Rows[y]["neirong"]+
                    " href='zhuti.aspx?ancestor_id="+tads.Rows[y]["ancestor_id"]+"&amp;Page=1'><IMG src='./images/Forum_readme.gif' border='0'></A>&nbsp; 		"+
                    tads.Rows[y]["shuoming"]+
                    "	</TD><td width=80 ><A href='zhuti.aspx?ancestor_id="+tads.Rows[y]["ancestor_id"]+"&amp;Page=1' title='"+tads.Rows[y]["shuoming"]+"'><IMG  width='65' height='65' border=0  src='" + tads.Rows[y]["face"] + "'></a></td> "+
                    "<TD class='tableBody1' width=240  height='60'><FONT face='宋体'>主题："+zt+"</FONT><br>"+
                    "<FONT face='宋体'>作者："+zz+"</FONT><br>"+
                    "<FONT face='宋体'>日期："+zdate+"</FONT></TR></table></td></TR>"+
                    "<TR><td>"+
                    "<TABLE id='Table3' cellSpacing='0' cellPadding='0' width='100%' border='0'><tr>"+
                    "	<TD class='tablebody2' height='20'>"+"版主："+bz+" "+bzq+" "+bzzz+" "+bzzzz+" "+bzzzzz+
                    "	</TD>"+
                    "	<TD class='tablebody2' width='240' height='20'><FONT face='宋体' color=#000000><b>Today：</b><font color=red>"+today+"</font></FONT>&nbsp;&nbsp;&nbsp;<FONT face='宋体'><FONT face='宋体' color=#000000><b>Topics：</b></font>"+zhuti+"</FONT>&nbsp;&nbsp;&nbsp;<FONT face='宋体'><FONT face='宋体' color=#000000><b>Posts：</b></font>"+huifu+"</FONT></TD></tr></table></td></TR></TABLE>"+
                    "	<table cellSpacing='0'  cellPadding='0'  border='0'><tr><td height=1></td></tr></table>"));
                tr.Cells.Add(tc1);

                // Board ids below 10 go to table, 10 to 19 to Table111, 20 to 29 to Table112, and
                // all others to Table113; for example id 15 lands in Table111.
                if(System.Convert.ToInt32(tads.Rows[y]["ancestor_id"])<10)
                    this.table.Rows.Add(tr);
                else if(System.Convert.ToInt32(tads.Rows[y]["ancestor_id"])<20)
                        this.Table111.Rows.Add(tr);
                    else if(System.Convert.ToInt32(tads.Rows[y]["ancestor_id"])<30)
                            this.Table112.Rows.Add(tr);
                        else
                            this.Table113.Rows.Add(tr);

                }
            }

            // Closing here leaves myconn closed but set, so Button1_Click can open it again on a
            // postback.
            myconn.Close();
        }

        /// <summary>
        /// Runs on postback after Page_Load, so myconn already exists and is closed at this point.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
		{
            // A name or password that is empty after trimming is sent to error.aspx without
            // touching the database.
            if (xingming.Value.Trim() == "" || password.Value.Trim() == "")
                Response.Redirect("error.aspx");
            else
            {
                // Both values are passed as NVarChar(20) parameters and compared against
                // yonghuming and mima; any matching row counts as a successful login.
                string strselect = "select* from huiyuan where yonghuming=@name and mima=@mima";
                mycomm = new SqlCommand(strselect, myconn);
                mycomm.Parameters.Add(new SqlParameter("@name", SqlDbType.NVarChar, 20));
                mycomm.Parameters["@name"].Value = xingming.Value.Trim();//用户名

                mycomm.Parameters.Add(new SqlParameter("@mima", SqlDbType.NVarChar, 20));
                mycomm.Parameters["@mima"].Value = password.Value.Trim();//密码
                myconn.Open();
                SqlDataReader myreader = mycomm.ExecuteReader();
                if (myreader.Read())
                {
                    // The cookie holds an encrypted forms ticket for the trimmed name,
                    // non-persistent, with Session.Timeout as its lifetime in minutes.
                    Response.Cookies["free_huiyuan"].Value = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(xingming.Value.ToString().Trim(),false,Session.Timeout));
                     myreader.Close();
                     myconn.Close();
                    //写入上次登录时间
                    myconn.Open();
                    // The reader and connection are closed first because the update needs the
                    // connection free; the time is joined into the SQL as text in the server
                    // culture.
                    mycomm = new SqlCommand("update huiyuan set lastlogin='" + System.DateTime.Now + "'where yonghuming=@name", myconn);
                    mycomm.Parameters.Add(new SqlParameter("@name", xingming.Value.Trim()));
                    mycomm.ExecuteNonQuery();
                    myconn.Close();
                    // Redirecting back reloads the page so Page_Load runs again with the new
                    // cookie.
                    Response.Redirect("default.aspx");
                }
                else
                {
                    myreader.Close();
                    myconn.Close();
                    // A failed match closes the reader and connection before redirecting, so
                    // nothing stays open.
                    Response.Redirect("error.aspx");

                }
            }
		}



		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires Page_Load and Button1_Click before base.OnInit, so both
		/// handlers are attached before the Load event fires.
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
