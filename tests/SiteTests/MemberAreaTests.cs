// 会员区：控制面板、修改资料（含签名图片上传）、联系资料、修改密码、会员资料、会员列表、发表文章
using Xunit;

namespace SiteTests;

public class MemberAreaTests
{
	/// <summary>
	/// Both page parameters point at the first page of messages and of articles.
	/// </summary>
	const string Panel = "/bbs/kongzhiye.aspx?xiaoxi_page=1&wenzhang_page=1";

	[Fact]
	public async Task ControlPanelShowsTheUnreadWelcomeMessageAndTheProfile()
	{
		var b = await Forum.Member(Forum.NewName());
		await b.Get(Panel);
		// Label5 shows the unread count in brackets, and [1] is the message sent at registration.
		Assert.Contains("id=\"Label5\">[1]<", b.Html);
		Assert.Contains("海纳百川全体管理员欢迎您的加入", b.Text);
		Assert.Contains("sysadmin", b.Text);
		Assert.Contains("普通会员", b.Text);
		Assert.Contains("暂时没有您的文章", b.Text);
	}

	[Fact]
	public async Task PublishedArticleShowsInTheControlPanel()
	{
		var b = await Forum.Member(Forum.NewName());
		await b.Get("/bbs/fabiaowenzhang.aspx");
		// An empty title with a non-empty body must be refused before the valid submit on the same
		// page.
		await b.Submit(new() { ["biaoti"] = "", ["neirong"] = "正文" }, button: "tijiao");
		Assert.Contains("标题、内容都不能为空", b.Html);
		var title = "文章 " + Forum.NewName();
		// The second submit adds a category, leibie, and a unique title, so the panel check below
		// can find exactly this article.
		await b.Submit(new() { ["biaoti"] = title, ["leibie"] = "经验心得", ["neirong"] = "正文" }, button: "tijiao");
		Assert.Contains("已添加记录", b.Html);
		await b.Get(Panel);
		Assert.Contains(title, b.Text);
		Assert.Matches("id=\"wenzhang\"[^>]*width:6px", b.Html);
	}

	[Fact]
	public async Task EditedProfileAndSignaturePictureAreSaved()
	{
		var name = Forum.NewName();
		// Image bytes that are uploaded as the signature picture and later compared byte for byte
		// with what the server returns.
		var gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");
		var b = await Forum.Member(name);
		await b.Get("/bbs/ziliaoxiugai.aspx");
		// Choosing the province first posts back on d_sheng, so the city list d_shi is refilled
		// before Button1 saves the profile.
		await b.Submit(new() { ["d_sheng"] = "湖南" }, target: "d_sheng");
		await b.Submit(new()
		{
			["d_shi"] = "岳阳市", ["shengri"] = "1990-5-6", ["xingbie"] = "女", ["touxiang"] = "江湖侠客", ["qianming"] = "天天 向上",
		}, button: "Button1", files: new() { ["File1"] = (name + ".gif", gif) });
		Assert.Contains("资料修改成功", b.Html);
		await b.Get(Panel);
		// The panel shows the province and the city joined together.
		Assert.Contains("湖南岳阳市", b.Text);
		Assert.Contains("江湖侠客", b.Text);
		Assert.Contains("1990", b.Text);
		Assert.Contains("天天 向上", b.Text);
		// The picture is stored under qianming_pic with the uploaded file name, which here is the
		// member name.
		Assert.Contains("qianming_pic/" + name + ".gif", b.Html);
		await b.Get("/bbs/qianming_pic/" + name + ".gif");
		Assert.Equal(gif, b.Body);
		// 再次打开资料页、不改省份就保存：城市照旧
		await b.Get("/bbs/ziliaoxiugai.aspx");
		// The form is submitted with no overrides, so it sends the values the page filled in.
		await b.Submit(button: "Button1");
		await b.Get(Panel);
		Assert.Contains("湖南岳阳市", b.Text);
	}

	[Fact]
	public async Task EditedContactDetailsAreSaved()
	{
		var b = await Forum.Member(Forum.NewName());
		await b.Get("/lianxiziliao.aspx");
		await b.Submit(new() { ["email"] = "new@mail.example", ["qq"] = "123456", ["tell"] = "010-12345678" }, button: "Button1");
		Assert.Contains("资料修改成功", b.Html);
		await b.Get("/lianxiziliao.aspx");
		// FormFields reads the reloaded form, so the check is about saved values and not an echo
		// of the submit.
		var f = b.FormFields();
		Assert.Equal(("new@mail.example", "123456", "010-12345678"), (f["email"], f["qq"], f["tell"]));
	}

	[Fact]
	public async Task ContactDetailsSendAVisitorNotLoggedInToTheLogin()
	{
		var b = new Browser();
		await b.Get("/bbs/dizhibao.aspx");
		// Without a login, the bbs address book redirects to bbs/error.aspx, and the contact page
		// at the site root redirects to the root error.aspx.
		Assert.Equal("/bbs/error.aspx", b.Url.AbsolutePath);
		await b.Get("/lianxiziliao.aspx");
		Assert.Equal("/error.aspx", b.Url.AbsolutePath);
		await b.Get("bbs/denglu.aspx");
		Assert.Contains("name=\"Text1\"", b.Html);
	}

	[Fact]
	public async Task PasswordChangeRefusesAWrongOldPasswordAndTheNewOneLogsIn()
	{
		var name = Forum.NewName();
		var b = await Forum.Member(name);
		await b.Get("/bbs/mimaxiugai.aspx");
		// The two new password fields match, so only the wrong old password can cause the refusal.
		await b.Submit(new() { ["yuanmima"] = "wrong123", ["xinmima1"] = "newpass99", ["xinmima2"] = "newpass99" }, button: "Button1");
		Assert.Contains("旧密码不正确", b.Html);
		await b.Submit(new() { ["yuanmima"] = "pw123456", ["xinmima1"] = "newpass99", ["xinmima2"] = "newpass99" }, button: "Button1");
		Assert.Contains("密码修改成功", b.Html);
		// A separate browser shows that the new password works for a fresh login.
		var c = new Browser();
		await Forum.Login(c, name, "newpass99");
		Assert.EndsWith("/bbs/default.aspx", c.Url.AbsolutePath);
	}

	[Fact]
	public async Task MemberProfileShowsTheMembersDetails()
	{
		var name = Forum.NewName();
		// The member is registered in one browser and viewed from another member's session. No
		// picture was uploaded, so the default moren.GIF is expected.
		await Forum.Register(new Browser(), name);
		var b = await Forum.Member(Forum.NewName());
		await b.Get("/bbs/hyziliaochakan.aspx?UserId=" + name);
		Assert.Contains(name + "@mail.example", b.Text);
		Assert.Contains("普通会员", b.Text);
		Assert.Contains("qianming_pic/moren.GIF", b.Html);
	}

	[Fact]
	public async Task MemberListShowsTheNewestMembers()
	{
		var name = Forum.NewName();
		var b = await Forum.Member(name);
		await b.Get("/bbs/yonghuliebiao.aspx");
		// The list links each new member to the profile page by name.
		Assert.Contains("href=\"hyziliaochakan.aspx?UserId=" + name + "\"", b.Html);
	}
}
