/*
 * Shows the profile of the member named by the UserId request value, and sends visitors whose
 * free_huiyuan cookie is missing or holds "dengchu" to error.aspx. Page_Load checks the cookie,
 * stamps the date and time, reads one huiyuan row over the connection string in
 * Session["str_connection"], and copies its columns into the controls. Five counters become image
 * widths so they draw as bars. The row's name and signature are stored in session state.
 */
namespace free.bbs
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	

	public class hyziliaochakan : System.Web.UI.Page
	{
		/// <summary>
		/// Taken once when the page object is built, so both labels show the same instant.
		/// </summary>
		System.DateTime now=System.DateTime.Now;
		protected System.Web.UI.WebControls.Label shijian;
		protected System.Web.UI.WebControls.Label time;
		protected System.Data.SqlClient.SqlConnection myconn;
		protected System.Web.UI.WebControls.Image touxiang;
		protected System.Web.UI.WebControls.Literal name;
		protected System.Web.UI.WebControls.Literal xingbie;
		protected System.Web.UI.WebControls.Literal shengri;
		protected System.Web.UI.WebControls.Literal jiguan;
		protected System.Web.UI.WebControls.Literal touxian;
		protected System.Web.UI.WebControls.Literal dengji;
		protected System.Web.UI.WebControls.Image fatie;
		protected System.Web.UI.WebControls.Image wenzhang;
		protected System.Web.UI.WebControls.Image jifen;
		protected System.Web.UI.WebControls.Image jinqian;
		protected System.Web.UI.WebControls.Image meili;
		protected System.Web.UI.WebControls.Literal zhuce;
		protected System.Web.UI.WebControls.Literal denglu;
		protected System.Web.UI.WebControls.Image qianming_pic;
		protected System.Web.UI.WebControls.Literal qq;
		protected System.Web.UI.WebControls.Literal icq;
		protected System.Web.UI.WebControls.Literal zhiye;
		protected System.Web.UI.WebControls.Literal tell;
		protected System.Web.UI.WebControls.Literal email1;
		protected System.Web.UI.WebControls.Literal Literal1;
		protected System.Data.SqlClient.SqlCommand mycomm;
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// A missing cookie throws on .Value, and the catch sends that visitor to the same
				// error page as the "dengchu" value.
				if(Request.Cookies["free_huiyuan"].Value=="dengchu")
					Response.Redirect("error.aspx");
			}
			catch
			{
				Response.Redirect("error.aspx");
			}
			shijian.Text=now.ToString("yyyy-MM-dd");
			time.Text=now.ToString("HH:mm");
			string username=Request.Params["UserId"];
			//建立数据库连接对象
			myconn=new SqlConnection(Session["str_connection"].ToString());
			
			//打开数据库连接
			myconn.Open();			
			//建立查询该行的命令
			string SQLChaxun=@"SELECT * FROM huiyuan WHERE yonghuming= @yonghuming";

			//执行查询该行的命令
			mycomm=new SqlCommand(SQLChaxun,myconn);
			// A missing UserId is sent as an empty string rather than NULL, so the query still
			// runs.
			mycomm.Parameters.Add(new SqlParameter("@yonghuming",username==null?"":username));
			SqlDataReader mydatareader;
			mydatareader=mycomm.ExecuteReader();
			// Only the first matching row is used. With no match, the controls keep their markup
			// defaults and session state is not touched.
			if(mydatareader.Read())
			{
				touxiang.ImageUrl=mydatareader["face"].ToString();
				// Columns read by ordinal (0, 6, 7, 14, 17) rely on the table's column order, so
				// reordering huiyuan changes what these controls show.
				name.Text=HttpUtility.HtmlEncode(mydatareader.GetValue(0).ToString());
				// Overwritten on every profile view with the name of the member shown.
				Session["name"]=mydatareader["yonghuming"].ToString();
				shengri.Text=HttpUtility.HtmlEncode(mydatareader.GetValue(6).ToString());
				xingbie.Text=HttpUtility.HtmlEncode(mydatareader.GetValue(7).ToString());
				jiguan.Text=HttpUtility.HtmlEncode(mydatareader["sheng"].ToString()+mydatareader["shi"].ToString());
				touxian.Text=mydatareader.GetValue(14).ToString();
				dengji.Text=mydatareader.GetValue(17).ToString();
				zhiye.Text=HttpUtility.HtmlEncode(mydatareader["zhiye"].ToString());
				tell.Text=HttpUtility.HtmlEncode(mydatareader["dianhua"].ToString());
				qq.Text=HttpUtility.HtmlEncode(mydatareader["qq"].ToString());
				icq.Text=HttpUtility.HtmlEncode(mydatareader["icq"].ToString());
				email1.Text=HttpUtility.HtmlEncode(mydatareader["email"].ToString());
                Literal1.Text=HttpUtility.HtmlEncode(mydatareader["gerenzhuye"].ToString());
				//帖子
				int fatief=(int)mydatareader["fatieshu"]+5;
				int wenzhangf=(int)mydatareader["wenzhangshu"]+5;
				int jifenf=(int)mydatareader["jifen"]+5;
				int jinqianf=(int)mydatareader["jinqian"]+5;
				int meilif=(int)mydatareader["meili"]+5;
				// Each bar is the counter plus 5 pixels, capped at 550, so a zero still draws a
				// 5-pixel stub: fatieshu 120 gives 125 and 800 gives 550. The (int) casts need
				// integer columns and throw on NULL.
				if(fatief>550)
					fatief=550;
				if(wenzhangf>550)
					wenzhangf=550;
				if(jifenf>550)
					jifenf=550;
				if(jinqianf>550)
					jinqianf=550;
				if(meilif>550)
					meilif=550;
				fatie.Width=fatief;
				wenzhang.Width=wenzhangf;
				jifen.Width=jifenf;
				jinqian.Width=jinqianf;
				meili.Width=meilif;
				//签名档
				Session["qianming"]=mydatareader["qianming"].ToString();
				if(mydatareader["qianming_pic"].ToString()!=null)
					qianming_pic.ImageUrl=mydatareader["qianming_pic"].ToString();
				else
					qianming_pic.ImageUrl="";
				zhuce.Text=mydatareader["zhuceshijian"].ToString();
			
				this.denglu.Text=mydatareader["lastlogin"].ToString();
			}
			mydatareader.Close();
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
