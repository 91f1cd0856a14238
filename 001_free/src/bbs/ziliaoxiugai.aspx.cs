/*
 * Lets a logged-in member view and edit their own profile row in the huiyuan table. Page_Load
 * takes the member name from the "free_huiyuan" cookie and opens no connection itself, only
 * building mycon from the session string. On the first request bangding reads the row and
 * preselects every list. Button1_Click may save a new signature image, runs a parameterized
 * UPDATE, and then calls bangding again. d_sheng_SelectedIndexChanged rebuilds the city list for
 * the chosen province, both on postback and from bangding, so a stored city can be reselected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

namespace free.bbs
{
	/// <summary>
	/// Code-behind for the profile form; the protected fields are bound by name to the controls
	/// declared in the page markup.
	/// </summary>
	public class ziliaoxiugai : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox yonghuming;
		protected System.Web.UI.WebControls.TextBox shengri;
		protected System.Web.UI.WebControls.DropDownList zhiye;
		protected System.Web.UI.WebControls.Label cuowu;
		protected System.Web.UI.WebControls.TextBox qianming;
		protected System.Web.UI.WebControls.DropDownList face;
		protected System.Web.UI.WebControls.DropDownList touxiang;
		protected System.Web.UI.WebControls.DropDownList d_shi;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button3;
		protected System.Web.UI.WebControls.DropDownList d_sheng;
		protected System.Web.UI.WebControls.RadioButtonList xingbie;
		/// <summary>
		/// Built anew in every Page_Load; bangding and Button1_Click each open and close it
		/// themselves, so it must be closed before either of them opens it again.
		/// </summary>
		SqlConnection mycon;
		SqlCommand mycom;
		/// <summary>
		/// Holds the physical save path of an upload first, then is overwritten with the relative
		/// path that is stored in qianming_pic.
		/// </summary>
		private string path;
		protected System.Web.UI.HtmlControls.HtmlInputFile File1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		/// <summary>
		/// The UPDATE text, chosen in Button1_Click by whether a new signature image was stored.
		/// </summary>
		private string upstr;
		protected SqlDataReader reader;
	
		/// <summary>
		/// Runs on every request, the first view and each postback alike.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// With no such cookie Request.Cookies returns null, the .Value access throws, and
				// the catch sends the browser to the error page.
				yonghuming.Text=Request.Cookies["free_huiyuan"].Value.ToString();
			}
			catch
			{
				// Response.Redirect with one argument ends the request, so the connection below is
				// not built for a visitor without the cookie.
				Response.Redirect("error.aspx");
			}
			
			// Requires "str_connection" in session state; without it ToString on null throws here.
			mycon=new SqlConnection(Session["str_connection"].ToString());
			// On postback the controls keep their posted values through view state, so the row is
			// loaded only on the first request and after a save.
			if(!Page.IsPostBack)
				bangding();
		}
		/// <summary>
		/// Fills every form control from the member's row, opening and closing mycon around the
		/// reads.
		/// </summary>
		private void bangding()
		{
			mycon.Open();
			string  mycomstr="select * from huiyuan where yonghuming=@yonghuming";
			mycom=new SqlCommand(mycomstr,mycon);
			// The member name goes in as a parameter rather than being spliced into the SQL text.
			mycom.Parameters.Add(new SqlParameter("@yonghuming",yonghuming.Text));
			reader=mycom.ExecuteReader();
			
			string days="";string wenti="";string daan="";
			string strqianming="";string qianming_pic="";
			
			// Only the first matching row is read; if there is none, each reader[...] access below
			// throws and the catch blocks leave their defaults in place.
			reader.Read();

			try
			{//绑定省
				// Marks the province item whose value equals the stored, trimmed "sheng" column.
				for(int i=0 ;i<=d_sheng.Items.Count-1;i++)
					if(d_sheng.Items[i].Value==reader["sheng"].ToString().Trim())d_sheng.Items[i].Selected=true;
				//按省填入城市，并选中原来的城市
				d_sheng_SelectedIndexChanged(d_sheng,EventArgs.Empty);
				// Runs after the city list has been rebuilt for that province, so the stored "shi"
				// value can be found among the new items.
				for(int i=0 ;i<=d_shi.Items.Count-1;i++)
					if(d_shi.Items[i].Value==reader["shi"].ToString().Trim())d_shi.Items[i].Selected=true;
			}
			catch{}

			// The avatar list is matched against the "touxian" column; if the read fails the first
			// item is chosen instead.
			try
			{//绑定头像
				for(int i=0;i<=touxiang.Items.Count-1;i++)
				{
					if(touxiang.Items[i].Value==reader["touxian"].ToString().Trim())
						touxiang.Items[i].Selected=true;
				}
			}
			catch
			{
				touxiang.Items[0].Selected=true;
			}

			try
			{
				for(int i=0;i<=zhiye.Items.Count-1;i++)
				{
					if(zhiye.Items[i].Value==reader["touxian"].ToString().Trim())
						zhiye.Items[i].Selected=true;
				}
			}
			catch
			{
				zhiye.Items[0].Selected=true;
			}



			// Matches the occupation list against the "zhiye" column, falling back to the first
			// item when the read fails.
			try
			{//绑定职业
				for(int i=0;i<=zhiye.Items.Count-1;i++)
				{
					if(zhiye.Items[i].Value==reader["zhiye"].ToString().Trim())
						zhiye.Items[i].Selected=true;
				}
			}
			catch
			{
				zhiye.Items[0].Selected=true;
			}

			// Matches the expression list against the "face" column, falling back to the first
			// item.
			try
			{//绑定表情
				for(int i=0;i<=face.Items.Count-1;i++)
				{
					if(face.Items[i].Value==reader["face"].ToString().Trim())
						face.Items[i].Selected=true;
				}
			}
			catch
			{
				face.Items[0].Selected=true;
			}

			try
			{//绑定性别
				// "男" selects item 0 and "女" selects item 1; "不祥" or any other stored value leaves
				// both radio buttons unselected.
				if(reader["xingbie"].ToString().Trim()!="不祥")
					if(reader["xingbie"].ToString().Trim()=="男")
						xingbie.Items[0].Selected=true ;
					else
						if(reader["xingbie"].ToString().Trim()=="女")
							xingbie.Items[1].Selected=true;
			}
			catch
			{
				// A failed read clears both choices, so no gender is shown.
				xingbie.Items[0].Selected=false;
				xingbie.Items[1].Selected=false;		
			}


			try
			{
				// All five columns are read in one try block, so if one read throws, it and every
				// later variable keep the empty string set above.
				days=reader["chushengriqi"].ToString().Trim();
				wenti=reader["mimatishi"].ToString().Trim();
				daan=reader["mimadaan"].ToString().Trim();
				strqianming=reader["qianming"].ToString().Trim();
				qianming_pic=reader["qianming_pic"].ToString().Trim();
			}
			catch
			{
			}
			
			// The text boxes are filled even when the reads failed, which shows empty fields.
			shengri.Text=days;
			TextBox1.Text=wenti;
			TextBox2.Text=daan;
			// Reverses what htmlencode stored: stored "x &amp; y<br>z" becomes "x & y", a line
			// break, then "z" in the text box.
			qianming.Text=htmldecode(strqianming).Replace("<br>","\r\n");
			// The reader is closed before the connection, and both are closed so that a later Open
			// on mycon can succeed.
			reader.Close();				
			mycon.Close();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent has to run before base.OnInit so that the Load handler is attached
		/// before the Load event fires.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.d_sheng.SelectedIndexChanged += new System.EventHandler(this.d_sheng_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// The connection opened here is closed on every path: on each early return and in the
			// finally block.
			mycon.Open();
		
			bool tongguo=true;
			//开始
			if(File1.Value=="")tongguo=false;
			// When no file is chosen, File1.Value is empty, tongguo is false, and the profile
			// fields are saved without touching qianming_pic.
			if(tongguo)
				if(File1.PostedFile.ContentLength==0)  
					Response.Write ("<script>alert('你没有选择要上载的文件或者上传的文件长度为0!')</script>");
				else {
					// The limit is 50000 bytes, so a 50001-byte file is rejected, and the early
					// return also skips saving every other profile field.
					if(File1.PostedFile.ContentLength>50000) 
					{
						Response.Write ("<script>alert('你上载的文件或者上传的文件长度不能超过50K!')</script>");
						mycon.Close();
						return;
					}
					
					// 将路径定律到上传路径qianming_pic
					string   filename  =  System.IO.Path.GetFileName  (File1.PostedFile.FileName);  
					// The folder is resolved against the page's own directory and created when it
					// is missing.
					path = Server.MapPath("qianming_pic//");
				
					if(!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
	
					}
					// GetFileName keeps only the last path segment, so a client name such as
					// "C:\pics\a.gif" becomes "a.gif".
					path+=filename;  
					// An existing file with the same name is never overwritten; the whole save
					// stops here, with the alert as its only result.
					if(File.Exists(path))
					{ 
						Response.Write ("<script>alert('该图片文件名已经存在')</script>");
						tongguo=false;
						mycon.Close();
						return;
					}
					


					//更新签名图片
					mycom=new SqlCommand("select qianming_pic from huiyuan where yonghuming=@yonghuming",mycon);
					// The member name is taken from the cookie again here, while the UPDATE below
					// uses the copy in the yonghuming text box.
					mycom.Parameters.Add(new SqlParameter("@yonghuming",Request.Cookies["free_huiyuan"].Value.ToString()));
				  
					//判断是否是系统图片
					if(mycom.ExecuteScalar().ToString().Trim()!="./qianming_pic/moren.GIF")
					{
						// The query runs a second time to get the stored relative path, which
						// MapPath turns into a physical file path.
						string old=mycom.ExecuteScalar().ToString();
						old =Server.MapPath(old);
						try
						{
							// A failed delete is ignored, so a missing old file does not stop the
							// upload.
							System.IO.File.Delete(old.Trim());}
						catch
						{
						}
					}
					// 将上传的图片保存到指定路径  
					File1.PostedFile.SaveAs(path);

					//更新签名图片
					path="./qianming_pic/"+filename;
				}
			//结束
        
				
			//更新资料 
			if(tongguo)//有图片
				upstr="UPDATE huiyuan SET touxian=@touxian,face=@face, chushengriqi=@chushengriqi,sheng=@sheng,xingbie=@xingbie,shi=@shi,zhiye=@zhiye,qianming=@qianming,qianming_pic=@qianming_pic, mimatishi=@wenti,mimadaan=@daan WHERE yonghuming=@yonghuming";
			else
				upstr="UPDATE huiyuan SET touxian=@touxian,face=@face, chushengriqi=@chushengriqi,sheng=@sheng,xingbie=@xingbie,shi=@shi,zhiye=@zhiye,qianming=@qianming, mimatishi=@wenti,mimadaan=@daan WHERE yonghuming=@yonghuming";			


			// The two statements differ only in the qianming_pic assignment; every other column is
			// written on each save.
			mycom=new SqlCommand(upstr,this.mycon);

			// SelectedValue gives the value of the chosen item; for the city list this is the same
			// as its text, because the items are added as plain strings.
			mycom.Parameters.Add(new SqlParameter("@touxian",this.touxiang.SelectedValue));
			mycom.Parameters.Add(new SqlParameter("@face",this.face.SelectedValue));
			mycom.Parameters.Add(new SqlParameter("@sheng",this.d_sheng.SelectedValue));
			mycom.Parameters.Add(new SqlParameter("@xingbie",this.xingbie.SelectedValue));
			mycom.Parameters.Add(new SqlParameter("@shi",this.d_shi.SelectedValue));
			mycom.Parameters.Add(new SqlParameter("@zhiye",this.zhiye.SelectedValue));
			// The WHERE clause uses the name shown in the read-only form, which Page_Load filled
			// from the cookie.
			mycom.Parameters.Add(new SqlParameter("@yonghuming",yonghuming.Text));
			// For a zero-length upload the alert is written but tongguo stays true, so this
			// parameter is added with path still null, and an empty string is sent instead.
			if(tongguo)
				mycom.Parameters.Add(new SqlParameter("@qianming_pic",path==null?"":path));

			// The birthday text is sent as SmallDateTime, so a value that cannot be converted
			// makes ExecuteNonQuery throw, and the failure alert is shown.
			mycom.Parameters.Add(new SqlParameter("@chushengriqi",System.Data.SqlDbType.SmallDateTime,8));
			mycom.Parameters["@chushengriqi"].Value=shengri.Text.Trim();

			// The signature is stored HTML-encoded with line breaks as <br>, which is the form
			// bangding expects to read back.
			mycom.Parameters.Add(new SqlParameter("@qianming",System.Data.SqlDbType.Text, 256));
			mycom.Parameters["@qianming"].Value=htmlencode(qianming.Text.Trim()) ;

			

			// The password hint and the answer are stored trimmed, exactly as typed.
			mycom.Parameters.Add(new SqlParameter("@wenti",System.Data.SqlDbType.VarChar,50));
			mycom.Parameters["@wenti"].Value=TextBox1.Text.Trim();

			mycom.Parameters.Add(new SqlParameter("@daan",System.Data.SqlDbType.VarChar,50));
			mycom.Parameters["@daan"].Value=TextBox2.Text.Trim();
				
			// The number of affected rows is not checked, so an UPDATE that matches no row still
			// shows the success alert.
			try
			{
				mycom.ExecuteNonQuery();  
				Response.Write ("<script>alert('恭喜：***资料修改成功！')</script>");             
			}
			catch
			{
				Response.Write ("<script>alert('错误：***资料修改失败！')</script>");             
			}
			finally
			{
				// Closing here is needed because bangding, called next, opens mycon again, and
				// opening a SqlConnection that is already open throws.
				mycon.Close();
			}

			//清空原有数据,重新显示数据
			bangding();
		
		}

		/// <summary>
		/// Encodes markup and turns CRLF into &lt;br&gt;; for example "a&lt;b", a newline, then "c"
		/// becomes "a&amp;lt;b&lt;br&gt;c".
		/// </summary>
		private string htmlencode(string str)
		{
			str=Server.HtmlEncode(str);
			str=str.Replace("\r\n","<br>");

			return str;
		}

		/// <summary>
		/// Decodes entities and then replaces any CRLF with &lt;br&gt;; its caller turns each
		/// &lt;br&gt; back into a CRLF for the text box.
		/// </summary>
		private string htmldecode(string str)
		{
			str=Server.HtmlDecode(str);
			str=str.Replace("\r\n","<br>");
			return str;
		}

		/// <summary>
		/// Each case clears d_shi and adds that province's entries as plain strings; a value not
		/// listed falls to default and leaves the previous list unchanged.
		/// </summary>
		private void d_sheng_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The province's value picks the list, so the d_sheng item values must match these
			// case labels exactly.
			switch (d_sheng.SelectedValue)
			{
				// Most provinces end their list with "其他" as a catch-all entry.
				case "湖南":
					d_shi.Items.Clear();
					d_shi.Items.Add("长沙市");
					d_shi.Items.Add("张家界市");
					d_shi.Items.Add("常德市");
					d_shi.Items.Add("益阳市");
					d_shi.Items.Add("岳阳市");
					d_shi.Items.Add("株洲市");
					d_shi.Items.Add("湘潭市");
					d_shi.Items.Add("衡阳市");
					d_shi.Items.Add("郴州市");
					d_shi.Items.Add("永州市");
					d_shi.Items.Add("邵阳市");
					d_shi.Items.Add("怀化市");
					d_shi.Items.Add("娄底市");
					d_shi.Items.Add("湘西");
					d_shi.Items.Add("其他");
					break;

				case "西藏":
					d_shi.Items.Clear();
					d_shi.Items.Add("拉萨市");
					d_shi.Items.Add("那曲地区");
					d_shi.Items.Add("昌都地区");
					d_shi.Items.Add("林芝地区");
					d_shi.Items.Add("山南地区");
					d_shi.Items.Add("日喀则地区");
					d_shi.Items.Add("阿里地区");
					d_shi.Items.Add("其他");
					break;
				case "甘肃":
					d_shi.Items.Clear();
					d_shi.Items.Add("兰州市");
					d_shi.Items.Add("嘉峪关市 ");
					d_shi.Items.Add("金昌市");
					d_shi.Items.Add("白银市");
					d_shi.Items.Add("天水市");
					d_shi.Items.Add("酒泉市");
					d_shi.Items.Add("张掖市");
					d_shi.Items.Add("武威市");
					d_shi.Items.Add("庆阳市");
					d_shi.Items.Add("平凉市");
					d_shi.Items.Add("定西地区");
					d_shi.Items.Add("陇南地区");
					d_shi.Items.Add("临夏回族自治州");
					d_shi.Items.Add("甘南藏族自治州");
					d_shi.Items.Add("玉门市");
					d_shi.Items.Add("敦煌市");
					d_shi.Items.Add("其他");
					break;
				case "青海":
					d_shi.Items.Clear();
					d_shi.Items.Add("西宁市");
					d_shi.Items.Add("海东地区");
					d_shi.Items.Add("海北藏族自治州");
					d_shi.Items.Add("海南藏族自治州");
					d_shi.Items.Add("黄南藏族自治州");
					d_shi.Items.Add("果洛藏族自治州");
					d_shi.Items.Add("玉树藏族自治州");
					d_shi.Items.Add("海西蒙古族藏族自治州");
					d_shi.Items.Add("其他");
					break;
				case "内蒙古":
					d_shi.Items.Clear();
					d_shi.Items.Add("呼和浩特市");
					d_shi.Items.Add("包头市");
					d_shi.Items.Add("乌海市");
					d_shi.Items.Add("赤峰市");
					d_shi.Items.Add("呼伦贝尔");
					d_shi.Items.Add("兴安盟");
					d_shi.Items.Add("锡林郭勒盟");
					d_shi.Items.Add("乌兰察布盟");
					d_shi.Items.Add("巴彦淖尔盟");
					d_shi.Items.Add("阿拉善盟");
					d_shi.Items.Add("鄂尔多斯市");
					d_shi.Items.Add("通辽市");
					d_shi.Items.Add("其他");
					break;
				case "宁夏":
					d_shi.Items.Clear();
					d_shi.Items.Add("银川市");
					d_shi.Items.Add("石嘴山市");
					d_shi.Items.Add("吴忠市");
					d_shi.Items.Add("固原地区");
					d_shi.Items.Add("其他");
					break;
				case "四川":
					d_shi.Items.Clear();
					d_shi.Items.Add("成都市");                    
					d_shi.Items.Add("广元市");
					d_shi.Items.Add("绵阳市");
					d_shi.Items.Add("德阳市");
					d_shi.Items.Add("南充市");
					d_shi.Items.Add("广安市");
					d_shi.Items.Add("遂宁市");
					d_shi.Items.Add("内江市");
					d_shi.Items.Add("乐山市");
					d_shi.Items.Add("自贡市");
					d_shi.Items.Add("泸州市");
					d_shi.Items.Add("宜宾市");
					d_shi.Items.Add("攀枝花市");
					d_shi.Items.Add("巴中市");
					d_shi.Items.Add("达州市");
					d_shi.Items.Add("资阳市");
					d_shi.Items.Add("眉山市");
					d_shi.Items.Add("雅安市");
					d_shi.Items.Add("阿坝藏族羌族自治州");
					d_shi.Items.Add("甘孜藏族自治州");
					d_shi.Items.Add("凉山彝族自治州");
					d_shi.Items.Add("其他");
					break;                    
				case "云南":
					d_shi.Items.Clear();
					d_shi.Items.Add("昆明市");
					d_shi.Items.Add("曲靖市");
					d_shi.Items.Add("玉溪市");
					d_shi.Items.Add("丽江市");
					d_shi.Items.Add("昭通市");
					d_shi.Items.Add("思茅地区");
					d_shi.Items.Add("临沧地区");
					d_shi.Items.Add("保山市");
					d_shi.Items.Add("德宏傣族景颇族自治州");
					d_shi.Items.Add("怒江傈僳族自治州");
					d_shi.Items.Add("迪庆藏族自治州");
					d_shi.Items.Add("大理白族自治州");
					d_shi.Items.Add("楚雄彝族自治州");
					d_shi.Items.Add("红河哈尼族彝族自治州");
					d_shi.Items.Add("文山壮族苗族自治州");
					d_shi.Items.Add("西双版纳傣族自治州");
					d_shi.Items.Add("其他");
					break;
				case "陕西":
					d_shi.Items.Clear();
					d_shi.Items.Add("西安市");
					d_shi.Items.Add("延安市");
					d_shi.Items.Add("铜川市");
					d_shi.Items.Add("渭南市");
					d_shi.Items.Add("咸阳市");
					d_shi.Items.Add("宝鸡市");
					d_shi.Items.Add("汉中市");
					d_shi.Items.Add("榆林市");
					d_shi.Items.Add("商洛市");
					d_shi.Items.Add("安康市");
					d_shi.Items.Add("其他");
					break; 
				// Municipalities such as this one get a single entry and no "其他", so that entry is
				// always the one selected.
				case "重庆":
					d_shi.Items.Clear();
					d_shi.Items.Add("重庆市");
					break;
				case "贵州":
					d_shi.Items.Clear();
					d_shi.Items.Add("贵阳市");
					d_shi.Items.Add("六盘水市");
					d_shi.Items.Add("遵义市");
					d_shi.Items.Add("毕节地区");
					d_shi.Items.Add("铜仁地区");
					d_shi.Items.Add("安顺地区");
					d_shi.Items.Add("黔东南苗族侗族自治州");
					d_shi.Items.Add("黔南布依族苗族自治州");
					d_shi.Items.Add("黔西南布依族苗族自治州");
					d_shi.Items.Add("其他");
					break;
				case "广西":
					d_shi.Items.Clear();
					d_shi.Items.Add("南宁市");
					d_shi.Items.Add("桂林市");
					d_shi.Items.Add("柳州市");
					d_shi.Items.Add("梧州市");
					d_shi.Items.Add("贵港市");
					d_shi.Items.Add("玉林市");
					d_shi.Items.Add("钦州市");
					d_shi.Items.Add("北海市");
					d_shi.Items.Add("防城港市");
					d_shi.Items.Add("百色地区");
					d_shi.Items.Add("河池地区");
					d_shi.Items.Add("贺州地区");
					d_shi.Items.Add("崇左市");
					d_shi.Items.Add("凭祥市");
					d_shi.Items.Add("来宾市");
					d_shi.Items.Add("其他");
					break;
				case "海南":
					d_shi.Items.Clear();
					d_shi.Items.Add("海口市");
					d_shi.Items.Add("三亚市");
					d_shi.Items.Add("琼山市");
					d_shi.Items.Add("文昌市");
					d_shi.Items.Add("琼海市");
					d_shi.Items.Add("万宁市");
					d_shi.Items.Add("东方市");
					d_shi.Items.Add("儋州市");
					d_shi.Items.Add("临高县");
					d_shi.Items.Add("澄迈县");
					d_shi.Items.Add("定安县");
					d_shi.Items.Add("屯昌县");
					d_shi.Items.Add("昌江黎族自治县");
					d_shi.Items.Add("白沙黎族自治县");
					d_shi.Items.Add("琼中黎族苗族自治县");
					d_shi.Items.Add("陵水黎族自治县");
					d_shi.Items.Add("保亭黎族苗族自治县");
					d_shi.Items.Add("乐东黎族自治县");
					d_shi.Items.Add("五指山市");
					d_shi.Items.Add("其他");
					break;
				case "北京":
					d_shi.Items.Clear();
					d_shi.Items.Add("北京市");
					break;
				case "河北":
					d_shi.Items.Clear();
					d_shi.Items.Add("河北市");
					d_shi.Items.Add("石家庄市");
					d_shi.Items.Add("张家口市");
					d_shi.Items.Add("承德市");
					d_shi.Items.Add("秦皇岛市");
					d_shi.Items.Add("唐山市");
					d_shi.Items.Add("廊坊市");
					d_shi.Items.Add("保定市");
					d_shi.Items.Add("沧州市");
					d_shi.Items.Add("衡水市");
					d_shi.Items.Add("邢台市");
					d_shi.Items.Add("邯郸市");
					d_shi.Items.Add("其他");
					break;
				case "山西":
					d_shi.Items.Clear();
					d_shi.Items.Add("太原市");
					d_shi.Items.Add("大同市");
					d_shi.Items.Add("朔州市");
					d_shi.Items.Add("阳泉市");
					d_shi.Items.Add("长治市");
					d_shi.Items.Add("晋城市");                  
					d_shi.Items.Add("忻州市");
					d_shi.Items.Add("吕梁地区");
					d_shi.Items.Add("晋中市");
					d_shi.Items.Add("临汾市");
					d_shi.Items.Add("运城市");
					d_shi.Items.Add("其他");
					break;
				case "河南":
					d_shi.Items.Clear();
					d_shi.Items.Add("郑州市");
					d_shi.Items.Add("三门峡市");
					d_shi.Items.Add("洛阳市");
					d_shi.Items.Add("焦作市");
					d_shi.Items.Add("新乡市");
					d_shi.Items.Add("鹤壁市");
					d_shi.Items.Add("安阳市");
					d_shi.Items.Add("濮阳市");
					d_shi.Items.Add("开封市");
					d_shi.Items.Add("商丘市");
					d_shi.Items.Add("许昌市");
					d_shi.Items.Add("漯河市");
					d_shi.Items.Add("平顶山市");
					d_shi.Items.Add("南阳市");
					d_shi.Items.Add("信阳市");
					d_shi.Items.Add("济源市");
					d_shi.Items.Add("周口市");
					d_shi.Items.Add("驻马店市");
					d_shi.Items.Add("其他");
					break;
				case "湖北":
					d_shi.Items.Clear();
					d_shi.Items.Add("武汉市");
					d_shi.Items.Add("十堰市");
					d_shi.Items.Add("襄樊市");
					d_shi.Items.Add("荆门市");
					d_shi.Items.Add("孝感市");
					d_shi.Items.Add("黄冈市");
					d_shi.Items.Add("鄂州市");
					d_shi.Items.Add("黄石市");
					d_shi.Items.Add("咸宁市");
					d_shi.Items.Add("荆州市");
					d_shi.Items.Add("宜昌市");
					d_shi.Items.Add("随州市");
					d_shi.Items.Add("仙桃市");
					d_shi.Items.Add("天门市");
					d_shi.Items.Add("潜江市");
					d_shi.Items.Add("神农架林区");
					d_shi.Items.Add("恩施土家族苗族自治州");
					d_shi.Items.Add("其他");
					break;
				case "广东":
					d_shi.Items.Clear();
					d_shi.Items.Add("广州市");
					d_shi.Items.Add("清远市");
					d_shi.Items.Add("韶关市");
					d_shi.Items.Add("河源市");
					d_shi.Items.Add("梅州市");
					d_shi.Items.Add("潮州市");
					d_shi.Items.Add("汕头市");
					d_shi.Items.Add("揭阳市");
					d_shi.Items.Add("汕尾市");
					d_shi.Items.Add("惠州市");
					d_shi.Items.Add("东莞市");
					d_shi.Items.Add("深圳市");
					d_shi.Items.Add("珠海市");
					d_shi.Items.Add("中山市");
					d_shi.Items.Add("江门市");
					d_shi.Items.Add("佛山市");
					d_shi.Items.Add("肇庆市");
					d_shi.Items.Add("云浮市");
					d_shi.Items.Add("阳江市");
					d_shi.Items.Add("茂名市");
					d_shi.Items.Add("湛江市");
					d_shi.Items.Add("其他");
					break;
				// This list has three entries and no "其他".
				case "澳门":
					d_shi.Items.Clear();
					d_shi.Items.Add("澳门半岛");
					d_shi.Items.Add("凼仔岛");
					d_shi.Items.Add("路环岛");  
					break;
				case "黑龙江":
					d_shi.Items.Clear();
					d_shi.Items.Add("哈尔滨市");
					d_shi.Items.Add("齐齐哈尔市");
					d_shi.Items.Add("黑河市");
					d_shi.Items.Add("大庆市");
					d_shi.Items.Add("伊春市");
					d_shi.Items.Add("鹤岗市");
					d_shi.Items.Add("佳木斯市");
					d_shi.Items.Add("双鸭山市");
					d_shi.Items.Add("七台河市");
					d_shi.Items.Add("鸡西市");
					d_shi.Items.Add("牡丹江市");
					d_shi.Items.Add("绥化地区");
					d_shi.Items.Add("大兴安岭地区");
					d_shi.Items.Add("其他");
					break;
				case "吉林":
					d_shi.Items.Clear();
					d_shi.Items.Add("长春市");
					d_shi.Items.Add("白城市");
					d_shi.Items.Add("松原市");
					d_shi.Items.Add("吉林市");
					d_shi.Items.Add("四平市");
					d_shi.Items.Add("辽源市");
					d_shi.Items.Add("通化市");
					d_shi.Items.Add("白山市");
					d_shi.Items.Add("延边朝鲜族自治州"); 
					d_shi.Items.Add("其他");
					break;
				case "辽宁":
					d_shi.Items.Clear();
					d_shi.Items.Add("沈阳市");
					d_shi.Items.Add("朝阳市");
					d_shi.Items.Add("阜新市");
					d_shi.Items.Add("铁岭市");
					d_shi.Items.Add("抚顺市");
					d_shi.Items.Add("本溪市");
					d_shi.Items.Add("辽阳市");
					d_shi.Items.Add("鞍山市");
					d_shi.Items.Add("丹东市");
					d_shi.Items.Add("大连市");
					d_shi.Items.Add("营口市");
					d_shi.Items.Add("盘锦市");
					d_shi.Items.Add("锦州市");
					d_shi.Items.Add("葫芦岛市");
					d_shi.Items.Add("其他");
					break;
				case "天津":
					d_shi.Items.Clear();
					d_shi.Items.Add("天津市");
					break;
				case "山东":
					d_shi.Items.Clear();
					d_shi.Items.Add("济南市");
					d_shi.Items.Add("聊城市");
					d_shi.Items.Add("德州市");
					d_shi.Items.Add("东营市");
					d_shi.Items.Add("淄博市");
					d_shi.Items.Add("潍坊市");
					d_shi.Items.Add("烟台市");
					d_shi.Items.Add("威海市");
					d_shi.Items.Add("青岛市");
					d_shi.Items.Add("日照市");
					d_shi.Items.Add("临沂市");
					d_shi.Items.Add("枣庄市");
					d_shi.Items.Add("济宁市");
					d_shi.Items.Add("泰安市");
					d_shi.Items.Add("莱芜市");
					d_shi.Items.Add("滨州市");
					d_shi.Items.Add("菏泽市");
					d_shi.Items.Add("其他");
					break;
				case "江苏":
					d_shi.Items.Clear();
					d_shi.Items.Add("南京市");                  
					d_shi.Items.Add("徐州市");
					d_shi.Items.Add("连云港市");
					d_shi.Items.Add("宿迁市");
					d_shi.Items.Add("淮阴市");
					d_shi.Items.Add("盐城市");
					d_shi.Items.Add("扬州市");
					d_shi.Items.Add("泰州市");
					d_shi.Items.Add("南通市");
					d_shi.Items.Add("镇江市");
					d_shi.Items.Add("常州市");
					d_shi.Items.Add("无锡市");
					d_shi.Items.Add("苏州市");
					d_shi.Items.Add("淮安市");
					d_shi.Items.Add("其他");
					break;
				case "安徽":
					d_shi.Items.Clear();
					d_shi.Items.Add("合肥市");
					d_shi.Items.Add("宿州市");
					d_shi.Items.Add("淮北市");
					d_shi.Items.Add("阜阳市");
					d_shi.Items.Add("蚌埠市");
					d_shi.Items.Add("淮南市");
					d_shi.Items.Add("滁州市");
					d_shi.Items.Add("马鞍山市");
					d_shi.Items.Add("芜湖市");
					d_shi.Items.Add("铜陵市");
					d_shi.Items.Add("安庆市");
					d_shi.Items.Add("黄山市");
					d_shi.Items.Add("六安市");
					d_shi.Items.Add("巢湖市");
					d_shi.Items.Add("池州市");
					d_shi.Items.Add("宣城市");
					d_shi.Items.Add("亳州市");
					d_shi.Items.Add("其他");
					break;
				case "江西":
					d_shi.Items.Clear();
					d_shi.Items.Add("南昌市");
					d_shi.Items.Add("九江市");
					d_shi.Items.Add("景德镇市");
					d_shi.Items.Add("鹰潭市");
					d_shi.Items.Add("新余市");                    
					d_shi.Items.Add("萍乡市");
					d_shi.Items.Add("赣州市");                   
					d_shi.Items.Add("上饶市"); 
					d_shi.Items.Add("抚州市"); 
					d_shi.Items.Add("宜春市");
					d_shi.Items.Add("吉安市");                    
					d_shi.Items.Add("其他");
					break;
				case "福建":
					d_shi.Items.Clear();
					d_shi.Items.Add("福州市");
					d_shi.Items.Add("南平市");
					d_shi.Items.Add("三明市");
					d_shi.Items.Add("莆田市");
					d_shi.Items.Add("泉州市");
					d_shi.Items.Add("厦门市");
					d_shi.Items.Add("漳州市");
					d_shi.Items.Add("龙岩市");
					d_shi.Items.Add("宁德市");
					d_shi.Items.Add("其他");
					break;
				// The entries here are districts rather than cities, and the list still ends with
				// "其他".
				case "香港":
					d_shi.Items.Clear();
					d_shi.Items.Add("九龙城区");
					d_shi.Items.Add("中西区");
					d_shi.Items.Add("东区");
					d_shi.Items.Add("观塘区");
					d_shi.Items.Add("南区");
					d_shi.Items.Add("深水埗区");
					d_shi.Items.Add("黄大仙区");
					d_shi.Items.Add("湾仔区");
					d_shi.Items.Add("油尖旺区");
					d_shi.Items.Add("离岛区");
					d_shi.Items.Add("葵青区");
					d_shi.Items.Add("北区");                  
					d_shi.Items.Add("西贡区");
					d_shi.Items.Add("沙田区");
					d_shi.Items.Add("屯门区");
					d_shi.Items.Add("大埔区");
					d_shi.Items.Add("荃湾区");
					d_shi.Items.Add("元朗区");
					d_shi.Items.Add("其他");
					break;
				case "上海":
					d_shi.Items.Clear();
					d_shi.Items.Add("上海市");
					break;
				case "浙江":
					d_shi.Items.Clear();
					d_shi.Items.Add("杭州市");
					d_shi.Items.Add("湖州市");
					d_shi.Items.Add("嘉兴市");
					d_shi.Items.Add("舟山市");
					d_shi.Items.Add("宁波市");
					d_shi.Items.Add("绍兴市");
					d_shi.Items.Add("金华市");
					d_shi.Items.Add("台州市");
					d_shi.Items.Add("温州市");
					d_shi.Items.Add("丽水市");
					d_shi.Items.Add("衢州市");
					d_shi.Items.Add("其他");
					break;
				case "台湾":
					d_shi.Items.Clear();
					d_shi.Items.Add("台北市");
					d_shi.Items.Add("高雄市");                    
					d_shi.Items.Add("台南市");                    
					d_shi.Items.Add("台中市");
					d_shi.Items.Add("基隆市");                    
					d_shi.Items.Add("新竹市");
					d_shi.Items.Add("嘉义市");
					d_shi.Items.Add("其他");
					break;
				// For an unmatched province d_shi keeps whatever items it held before, including
				// the list from an earlier province.
				default:
					break;
			}
		}
	}
}
