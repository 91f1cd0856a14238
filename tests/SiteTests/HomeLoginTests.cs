// 论坛首页、会员登录与退出、注册、找回密码（bbs/default.aspx、denglu.aspx、error.aspx、zhuce2.aspx、zhaohuimima.aspx）
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests;

public class HomeLoginTests
{
	// 首页某版块的主题数（Topics：N）
	static int Topics(string html, int board) => int.Parse(Regex.Match(html,
		@"zhuti\.aspx\?ancestor_id=" + board + @"&amp;Page=1'><FONT color='blue'>.*?Topics：</b></font>(\d+)", RegexOptions.Singleline).Groups[1].Value);

	// 首页两个分区表格之间的 HTML
	static string Group(string html, string id, string next) =>
		Regex.Match(html, "id=\"" + id + "\"(.*?)" + (next == null ? "$" : "id=\"" + next + "\""), RegexOptions.Singleline).Groups[1].Value;

	[Fact]
	public async Task HomePageListsTheBoardsInTheirGroupsAndABoardsCountsChangeAfterATopic()
	{
		var b = await Forum.Member(Forum.NewName());
		await b.Get("/bbs/default.aspx");
		// The groups are cut between the table ids table, Table111, Table112 and Table113 in page
		// order; the last group runs to the end of the page, hence the null.
		Assert.Contains("站务公告", Group(b.Html, "table", "Table111"));
		Assert.Contains("新手上路", Group(b.Html, "table", "Table111"));
		Assert.Contains("数据库", Group(b.Html, "Table111", "Table112"));
		Assert.Contains("灌水乐园", Group(b.Html, "Table112", "Table113"));
		Assert.Contains("其他话题", Group(b.Html, "Table113", null));
		// Board 31 is the board the topic is posted to below. The count is compared rather than
		// fixed because other tests also post in board 31.
		int before = Topics(b.Html, 31);

		// 标题末尾的空格不算进首页的 15 字截取
		var title = "t" + Guid.NewGuid().ToString("N")[..8];
		await b.Get("/bbs/fatiezi.aspx?ancestor_id=31");
		// The title is 9 characters long and gets 10 trailing spaces, so the padded subject is 19
		// characters.
		await b.Submit(new() { ["zhuti"] = title + new string(' ', 10), ["Info"] = "首页计数" }, target: "Submit1");
		await b.Get("/bbs/default.aspx");
		Assert.True(Topics(b.Html, 31) > before);
		// Board 31 falls in the last group, so the new title is expected there.
		Assert.Contains(title, Group(b.Html, "Table113", null));
	}

	[Fact]
	public async Task MemberLogsInFromTheHomePageAndFromDengluAndAWrongPasswordLandsOnError()
	{
		var name = Forum.NewName();
		var home = new Browser();
		await Forum.Register(home, name);
		await home.Get("/bbs/default.aspx");
		// The home page's own login form uses the field xingming, while denglu.aspx uses Text1.
		await home.Submit(new() { ["xingming"] = name, ["password"] = "pw123456" }, button: "Button1");
		Assert.EndsWith("/bbs/default.aspx", home.Url.AbsolutePath);
		Assert.Contains("欢迎您， " + name, home.Text);
		// The welcome line and the link to the member's topic list are both proof that the session
		// belongs to this member.
		Assert.Contains("href=\"myzhuti.aspx?name=" + name + "&amp;Page=1\"", home.Html);

		var b = new Browser();
		// A wrong password sends the browser to error.aspx. That page has its own login form with
		// the fields Text1 and Password1, which is used next to log in correctly.
		await Forum.Login(b, name, "wrong1");
		Assert.EndsWith("/bbs/error.aspx", b.Url.AbsolutePath);
		Assert.DoesNotContain("欢迎您", b.Text);
		await b.Submit(new() { ["Text1"] = name, ["Password1"] = "pw123456" }, target: "Submit1");
		Assert.Contains("欢迎您， " + name, b.Text);

		var d = new Browser();
		// A third, fresh browser checks that the plain Login path lands on the home page and shows
		// the current-user line.
		await Forum.Login(d, name);
		Assert.EndsWith("/bbs/default.aspx", d.Url.AbsolutePath);
		Assert.Contains("当前用户： " + name, d.Text);
	}

	[Fact]
	public async Task LogoutShowsTheVisitorLoggedOutAgain()
	{
		var b = await Forum.Member(Forum.NewName());
		// Head1$dengchu is the logout postback target in the page header, and it is present only
		// while a member is logged in.
		Assert.Contains("Head1$dengchu", b.Html);
		await b.Submit(target: "Head1$dengchu");
		Assert.EndsWith("/bbs/default.aspx", b.Url.AbsolutePath);
		Assert.DoesNotContain("Head1$dengchu", b.Html);
		// After logout, the logout link is gone, and the login link and the xingming field are
		// back.
		Assert.DoesNotContain(">dengchu<", b.Html);
		Assert.Contains(">登录</a>", b.Html);
		Assert.Contains("name=\"xingming\"", b.Html);
	}

	[Fact]
	public async Task NewMemberRegistersAndCanLogInAndATakenNameIsRefused()
	{
		var name = Forum.NewName();
		var b = new Browser();
		await Forum.Register(b, name);
		Assert.EndsWith("/bbs/zhuce_success.aspx", b.Url.AbsolutePath);
		await Forum.Login(b, name);
		Assert.Contains("欢迎您， " + name, b.Text);
		// A fresh member has exactly one unread message, the one registration sends.
		Assert.Matches(@"未读短消息：\s*1\s*条", b.Text);

		var other = new Browser();
		// The same name with a different password must be refused on zhucewrong.aspx.
		await Forum.Register(other, name, "other123");
		Assert.EndsWith("/bbs/zhucewrong.aspx", other.Url.AbsolutePath);
		Assert.Contains("已被注册", other.Text);
		await other.Get("/bbs/zhuce2.aspx");
		// Button2, sent with only the name field, reports the name as taken without a full
		// registration.
		await other.Submit(new() { ["t_yonghuming"] = name }, button: "Button2");
		Assert.Contains("已被注册", other.Text);
	}

	[Fact]
	public async Task PasswordRecoveryMailsThePasswordToTheMailReceiver()
	{
		var name = Forum.NewName();
		// A random password lets the test recognise this exact mail in a log that other runs also
		// write to.
		var password = "p" + Guid.NewGuid().ToString("N")[..9];
		await Forum.Register(new Browser(), name, password);
		var b = new Browser();
		await b.Get("/bbs/zhaohuimima.aspx");
		await b.Submit(new() { ["name"] = name }, target: "Submit1");

		// MAIL_LOG overrides the path. The default path is relative to the working directory of
		// the test run.
		var log = Environment.GetEnvironmentVariable("MAIL_LOG") ?? "../../../../../.run/mail.log";
		var mail = "";
		// The delay sits in the iterator section, so it runs after each read: at most 50 reads,
		// about 10 seconds in total, stopping as soon as the password shows up.
		for (int i = 0; i < 50 && !mail.Contains(password); i++, await Task.Delay(200))
			mail = File.ReadAllText(log);
		Assert.Contains(name + "@mail.example", mail);
		Assert.Contains(password, mail);
	}
}
