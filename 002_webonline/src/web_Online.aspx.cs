/*
 * Records the current visitor in the rz_online table and answers with a script statement that
 * writes the number of online visitors. Page_Load reads the connection string, the idle timeout
 * and the session user name, opens one connection and runs ProcessOnline and then GetOnline on it.
 * ProcessOnline keys each visitor by an integer built from the remote address and stores that key
 * in the myweb cookie. It inserts a row when the key is new or refreshes its time otherwise, then
 * deletes rows idle longer than KickTime minutes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;


namespace web_online
{
    public class web_Online : System.Web.UI.Page
    {
        private string strSql;
        private string strNumOnline;
        private string username;
        /// <summary>
        /// Idle timeout in minutes from the KickTime setting, used for the cookie expiry and the
        /// purge delete.
        /// </summary>
        private int KickTime;

        /// <summary>
        /// Shared by GetOnline and the purge delete in ProcessOnline, and given its connection in
        /// Page_Load.
        /// </summary>
        private SqlCommand myCmd = new SqlCommand();
        private SqlDataReader dr;
        protected SqlConnection myConn;
        protected SqlCommand cmdUpdate;
        protected SqlCommand cmdInsert;

        private object designerPlaceholderDeclaration;

        public web_Online()
        {
            base.Init += new EventHandler(this.Page_Init);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Init(object sender, EventArgs e)
        {
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            this.InitializeComponent();
        }

        private void Page_Load(object sender, EventArgs e)
        {
            //数据库连接
            this.myConn.ConnectionString = Module1.connStr();
            myCmd.Connection = myConn;
            //定义在线显示时间
            //在web.config中定义
            KickTime = Convert.ToInt32(Module1.GetAppSetting("KickTime"));
            //判断用户帐号(自定义,从asp\aspx登陆验证成功后产生的会话)
            //在web.config中定义
            username = Convert.ToString(this.Session[Module1.GetAppSetting("CookieUser")]);
            //如果username值为空，则显示客人

            if (username == "")
                username = "客人";

            // Must be open before ProcessOnline and GetOnline, which execute commands on myConn
            // without opening it themselves.
            myConn.Open();//open sql
            try
            {
                //开始统计
                this.ProcessOnline();
                //显示在线人数
                strNumOnline = this.GetOnline().ToString();
            }
            finally
            {
                myConn.Close();//close sql，出错时也关闭
            }
            // The output is a script call, e.g. document.write(3) when three rows remain after the
            // purge.
            Response.Write("document.write(" + strNumOnline + ")");
        }

        //统计在线人数
        public int GetOnline()
        {
            strSql = "select isnull(count(id),0) cnt from rz_online";
            myCmd.CommandText = strSql;
            int OnlineNumber = Convert.ToInt32(myCmd.ExecuteScalar());
            return OnlineNumber;
        }

        //在cookie中加入变量
        public void AddPageCook(string str)
        {
            System.Web.HttpCookie objCok = new System.Web.HttpCookie("myweb");
            objCok.Values.Add("onlineid", str);
            Response.AppendCookie(objCok);
            //Mono 不会把写入响应的 Cookie 同步到 Request.Cookies（ASP.NET 会），这里补上，首次访问才读得到 onlineid
            Request.Cookies.Add(objCok);
            objCok.Expires = DateTime.Now.AddMinutes(KickTime);
        }

        //处理sql
        public void ProcessOnline()
        {
            bool NumberOnline = false;
            string force;
            string ipaddress;
            string htmlid;

            SqlCommand myComm = new SqlCommand();

            //获得真实的ip
            ipaddress = Request.ServerVariables["REMOTE_ADDR"];

            //IPv4 地址的四个字节正好是一个 int：不会超出范围，不同地址也不会同号
            htmlid = BitConverter.ToInt32(System.Net.IPAddress.Parse(ipaddress).GetAddressBytes(), 0).ToString();

            AddPageCook(htmlid);
            strSql = "select id from rz_online where id=@id";
            myComm.CommandText = strSql;
            myComm.Connection = myConn;
            myComm.Parameters.Add("@id", SqlDbType.Int, 8, "id");
            // Reads the key from the request cookie; on a first visit this is the cookie
            // AddPageCook added just above.
            myComm.Parameters["@id"].Value = Request.Cookies["myweb"]["onlineid"];
            dr = myComm.ExecuteReader();
            if (dr.HasRows)
                NumberOnline = true;
            // The reader is closed before cmdInsert or cmdUpdate runs, since the shared connection
            // allows one open reader at a time unless MARS is enabled.
            dr.Close();

            //如果用户不存在插入数据
            if (!NumberOnline)
            {
                // A new row takes the freshly computed htmlid and the current time as both its
                // start time and its last-seen time.
                cmdInsert.Parameters["@id"].Value = htmlid;
                cmdInsert.Parameters["@UserName"].Value = username;
                cmdInsert.Parameters["@ip"].Value = ipaddress;
                cmdInsert.Parameters["@startime"].Value = DateTime.Now;
                cmdInsert.Parameters["@lastimebk"].Value = DateTime.Now;
                cmdInsert.Parameters["@browser"].Value = Request.ServerVariables["HTTP_USER_AGENT"];

                force = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

                // A missing X-Forwarded-For header is stored as a placeholder text rather than
                // null.
                if (string.IsNullOrEmpty(force))
                    force = "空";

                cmdInsert.Parameters["@actforip"].Value = force;
                cmdInsert.ExecuteNonQuery();
            }
            //如果用户存在更新kicktime数据
            else
            {
                // The WHERE clause of cmdUpdate skips rows touched within the last 60 seconds, so
                // repeated hits inside one minute leave lastimebk unchanged.
                cmdUpdate.Parameters["@lastimebk"].Value = DateTime.Now;
                cmdUpdate.Parameters["@UserName"].Value = username;
                cmdUpdate.Parameters["@id"].Value = Request.Cookies["myweb"]["onlineid"];
                cmdUpdate.ExecuteNonQuery();
            }

            // With KickTime 20 the condition reads "> 20*60", removing rows idle for over 1200
            // seconds; it runs after the insert or update so that GetOnline counts only live rows.
            strSql = "delete from rz_online where datediff(ss, lastimebk, getdate()) > " + KickTime + "*60";
            myCmd.CommandText = strSql;
            myCmd.ExecuteNonQuery();
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Builds myConn and the two parameterized commands; Page_Init runs it before Page_Load
        /// sets the connection string.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.myConn = new System.Data.SqlClient.SqlConnection();
            this.cmdInsert = new System.Data.SqlClient.SqlCommand();
            this.cmdUpdate = new System.Data.SqlClient.SqlCommand();
            // 
            // cmdInsert
            // 
            this.cmdInsert.CommandText = "INSERT INTO rz_online (ID, UserName, ip, startime, lastimebk, browser, actforip)" +
                                         " VALUES (@ID, @UserName, @ip, @startime, @lastimebk, "  +
                                         "@browser, @actforip)";
            this.cmdInsert.Connection = this.myConn;
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 8, "ID"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 50, "UserName"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ip", System.Data.SqlDbType.NVarChar, 20, "ip"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@startime", System.Data.SqlDbType.DateTime, 4, "startime"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@lastimebk", System.Data.SqlDbType.DateTime, 4, "lastimebk"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@browser", System.Data.SqlDbType.NVarChar, 100, "browser"));
            this.cmdInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@actforip", System.Data.SqlDbType.NVarChar, 20, "actforip"));
            // 
            // cmdUpdate
            // 
            this.cmdUpdate.CommandText = "UPDATE rz_online SET lastimebk = @lastimebk, UserName = @UserName WHERE (ID = @ID)"  +
                                         " and datediff(ss, lastimebk, getdate()) > 60";
            this.cmdUpdate.Connection = this.myConn;
            this.cmdUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@lastimebk", System.Data.SqlDbType.DateTime, 4, "lastimebk"));
            this.cmdUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 50, "UserName"));
            this.cmdUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ID", System.Data.SqlDbType.Int, 8, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ID", System.Data.DataRowVersion.Original, null));

        }
        #endregion
    }
}
