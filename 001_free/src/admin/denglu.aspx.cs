/*
 * Admin login form. Page_Load hides cuowu on every request. The queding click handler checks that
 * both inputs are filled, then looks them up in the admin table through typed parameters. It uses
 * a connection built from Session["str_connection"], which must already be set. A matching row
 * puts its third and first columns into Session["free_quanxian"] and Session["free_admin"], the
 * two values head checks, and then redirects to default.aspx. When no row matches, the read throws
 * and the catch shows an alert.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web; 
using System.Web.SessionState; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls; 
using System.Drawing.Text; 

namespace free.admin
{
	/// <summary>
	/// denglu 的摘要说明。
	/// </summary>
	public class denglu : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton queding;
		protected System.Web.UI.WebControls.Label cuowu;
		protected System.Web.UI.HtmlControls.HtmlInputText yonghuming;
		protected System.Web.UI.HtmlControls.HtmlInputText yonghumima;
		protected System.Web.UI.HtmlControls.HtmlInputButton qingkong;
		protected System.Web.UI.WebControls.Label liu;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			//清除出错提示信息
			cuowu.Visible=false;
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
		

		private void InitializeComponent()
		{    
			this.queding.ServerClick += new System.EventHandler(this.queding_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		//数据校验
		private void queding_ServerClick(object sender, System.EventArgs e)
		{
			// Fields are checked in order, so only the first empty one is reported; the label
			// stays hidden otherwise because Page_Load resets it on each postback.
			if(yonghuming.Value=="")
			{
				cuowu.Visible=true;
				cuowu.Text="请输入您用户名";
			}
			else if (yonghumima.Value=="")
			{
				cuowu.Visible=true;
				cuowu.Text="请输入您的密码";
			}
			else
			{
				//连接数据库
				SqlConnection monn;
                monn=new SqlConnection(Session["str_connection"].ToString());
				monn.Open();	
				
				//检索数据
				string checksql="select * from admin where yonghuming=@yonghuming and yonghumima=@yonghumima  ";
				SqlCommand mycommand=new SqlCommand(checksql,monn);
				mycommand.Parameters.Add(new SqlParameter("@yonghuming",SqlDbType.NVarChar,20));
				mycommand.Parameters["@yonghuming"].Value=yonghuming.Value.ToString();
				mycommand.Parameters.Add(new SqlParameter("@yonghumima",SqlDbType.NVarChar,20));
				mycommand.Parameters["@yonghumima"].Value=yonghumima.Value.ToString();
				
				try
				{
					SqlDataReader myreader=mycommand.ExecuteReader();
					myreader.Read();
					// Ordinals 2 and 0 follow the admin table's column order, since the query
					// selects *.
					Session["free_quanxian"]=myreader.GetString(2).ToString().Trim();
					Session["free_admin"]=myreader.GetString(0).ToString().Trim();
					myreader.Close();
					monn.Close();
					yonghumima.Value="";
					Response.Redirect("default.aspx");

				}
				catch
				{
					//用户名或密码不对时读不到行：关闭连接（读取器随之关闭）
					monn.Close();
					Response.Write("<script>alert('您无权使用！！')</script>");
				}
				
			}
		}
	}
}
