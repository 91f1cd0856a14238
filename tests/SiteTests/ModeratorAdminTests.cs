// 版主管理（bbs/guanlidenglu、guanli、guanli1、guanli2、pingding）与后台管理（admin/default、bbs/admin_*）
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests;

// 后台管理的公共步骤
public static class Back
{
	public static async Task<Browser> Admin()
	{
		// Logs in with the built-in administrator account. The returned browser holds that
		// back-office session.
		var a = new Browser();
		await a.Get("/admin/denglu.aspx");
		await a.Submit(new() { ["yonghuming"] = "admin", ["yonghumima"] = "admin888" }, target: "queding");
		return a;
	}

	// 版主管理页：任命（Button2）或撤销（Button1）某版块某位置（1-5）的版主
	public static async Task Appoint(Browser a, string name, string board, string slot)
	{
		await a.Get("/bbs/admin_lookbanzhu.aspx");
		// Appoint and Dismiss use different fields on the same page: name1/bankuai/jiebie with
		// Button2 to appoint, name/mokuai/jibie1 with Button1 to dismiss.
		await a.Submit(new() { ["name1"] = name, ["bankuai"] = board, ["jiebie"] = slot }, button: "Button2");
	}

	/// <summary>
	/// Callers dismiss before they appoint, so the slot is free whoever held it before.
	/// </summary>
	public static async Task Dismiss(Browser a, string name, string board, string slot)
	{
		await a.Get("/bbs/admin_lookbanzhu.aspx");
		await a.Submit(new() { ["name"] = name, ["mokuai"] = board, ["jibie1"] = slot }, button: "Button1");
	}

	// DataGrid 中含 text 的那一行里的回发目标（第 n 个）
	public static string Target(string html, string text, int n = 0) =>
		Regex.Matches(Regex.Matches(html, @"<tr\b.*?</tr>", RegexOptions.Singleline).First(r => r.Value.Contains(text)).Value,
			@"__doPostBack\((?:'|&#39;)([^'&]+)").ElementAt(n).Groups[1].Value;

	// 翻到 DataGrid 的最后一页（每次点当前页码之后的最后一个页码链接）
	public static async Task LastPage(Browser b)
	{
		// The pattern finds the current page span and then the last postback link before the cell
		// ends. Example: on page 1 of the links 1 2 3 it clicks 3; after that no link follows the
		// span, and the loop stops.
		for (Match m; (m = Regex.Match(b.Html, @"<span>\d+</span>(?:(?!</td>).)*__doPostBack\(&#39;([^&]+)(?:(?!__doPostBack|</td>).)*</td>", RegexOptions.Singleline)).Success;)
			await b.Submit(target: m.Groups[1].Value);
	}

	// 翻到下一页（当前页码之后紧接着的页码链接）；已是最后一页时返回 false
	public static async Task<bool> NextPage(Browser b)
	{
		// Only a link that directly follows the current page span counts, so on the last page
		// nothing matches and false is returned.
		var m = Regex.Match(b.Html, @"<span>\d+</span>&nbsp;<a href=""javascript:__doPostBack\(&#39;([^&]+)");
		if (m.Success) await b.Submit(target: m.Groups[1].Value);
		return m.Success;
	}

	// 点版块 12 页面上的“版主管理”链接（guanli.aspx）：不是本版版主的先转到版主登录页（guanlidenglu.aspx）
	public static async Task BoardAdmin(Browser b)
	{
		await b.Get("/bbs/zhuti.aspx?ancestor_id=12&Page=1");
		// The href is followed as given, and the server chooses between guanli.aspx and the
		// moderator login.
		await b.Get(Regex.Match(b.Html, @"href=""([^""]+)"">版主管理<").Groups[1].Value);
	}

	// 会员 name 成为版块 12（数据库）的版主：管理员先撤销该版第一位版主，再在会员管理页任命 name；
	// 已登录的会员随后点“版主管理”进入本版主题管理（guanli.aspx）
	public static async Task Moderate(Browser m, string name)
	{
		var a = await Admin();
		// Slot 1 of 数据库 is freed first. Then the member management page's Button1 posts name1 and
		// bankuai to promote the member.
		await Dismiss(a, name, "数据库", "1");
		await a.Get("/bbs/admin_delhuihuan.aspx");
		await a.Submit(new() { ["name1"] = name, ["bankuai"] = "数据库" }, button: "Button1");
		// The member's own browser is already logged in, so following the link leads to
		// guanli.aspx.
		await BoardAdmin(m);
	}

	/// <summary>
	/// Gives the date that many days from today as yyyy-MM-dd: Day(0) is today and Day(1) is
	/// tomorrow, for the date search boxes.
	/// </summary>
	public static string Day(int days) => DateTime.Now.AddDays(days).ToString("yyyy-MM-dd");

	// 会员管理页（admin_delhuihuan.aspx，按注册时间排序，新会员在最后一页）上某会员的等级
	public static async Task<string> Level(Browser a, string name)
	{
		await a.Get("/bbs/admin_delhuihuan.aspx");
		// New members are on the last page, so the browser pages to the end before the row is
		// read.
		await LastPage(a);
		// Reads the name cell, skips one cell, and takes the level cell. An empty string comes
		// back when the member is not listed, as after a deletion.
		return Regex.Match(a.Html, "<td>" + name + "</td><td>[^<]*</td><td>([^<]*)</td>").Groups[1].Value;
	}
}

public class ModeratorAdminTests
{
	// 新会员在版块 12 发表主题并回复 n 次；返回会员、主题标题、post_id 与回复内容
	static async Task<(Browser m, string name, string title, int post, string[] replies)> Thread(int n)
	{
		// A new member per thread makes the title and the replies, all built from the name,
		// unique.
		var name = Forum.NewName();
		var m = await Forum.Member(name);
		var title = "管理" + name;
		var post = await Posts.Topic(m, 12, title, "正文");
		// For n = 2 the replies are 回复1 plus the name and 回复2 plus the name.
		var replies = Enumerable.Range(1, n).Select(i => "回复" + i + name).ToArray();
		foreach (var r in replies) await Posts.Reply(m, 12, post, r);
		return (m, name, title, post, replies);
	}

	[Fact]
	public async Task ModeratorLogsInListsTheBoardsTopicsSearchesThemByDateAndDeletesOne()
	{
		var (v, name, title, _, _) = await Thread(0);
		await Back.Moderate(v, name);
		Assert.EndsWith("/bbs/guanli.aspx", v.Url.AbsolutePath);
		// 在另一台未登录的电脑上，版主经“版主管理”链接与版主登录回到本版主题管理
		var m = new Browser();
		await Back.BoardAdmin(m);
		Assert.EndsWith("/bbs/guanlidenglu.aspx", m.Url.AbsolutePath);
		// A wrong password on the moderator login leads to error1.aspx. The link is then followed
		// again for a second try.
		await m.Submit(new() { ["name"] = name, ["password"] = "wrong" }, target: "denglu");
		Assert.EndsWith("/bbs/error1.aspx", m.Url.AbsolutePath);
		await Back.BoardAdmin(m);
		await m.Submit(new() { ["name"] = name, ["password"] = "pw123456" }, target: "denglu");
		Assert.EndsWith("/bbs/guanli.aspx", m.Url.AbsolutePath);
		Assert.Contains("版块管理：数据库", m.Text);
		// Button1 with no fields lists the board's topics, so the new topic's time can be read.
		await m.Submit(button: "Button1");
		// The time cell next to the title gives the exact value used for the searches.
		var time = Regex.Match(m.Html, title + @"</a></td><td>([\d\- :]+)</td>").Groups[1].Value;
		// Each case gives an operator, a date and whether the topic should be found. 大于 the
		// topic's own time leaves it out, and 小于 tomorrow takes it in.
		foreach (var (op, date, found) in new[] { ("等于", time, true), ("大于等于", time, true), ("小于等于", time, true), ("大于", time, false), ("小于", Back.Day(1), true) })
		{
			await m.Submit(new() { ["d_2"] = op, ["t_1"] = date }, button: "Button1");
			// 编号 is the grid heading and is expected after every search.
			Assert.Contains("编号", m.Text);
			Assert.True(found == m.Html.Contains(title), op + " " + date);
		}
		// The first postback in the title's row deletes the topic.
		await m.Submit(target: Back.Target(m.Html, title));
		Assert.DoesNotContain(title, m.Html);
	}

	[Fact]
	public async Task ModeratorListsSearchesAndDeletesTheRepliesOfATopicAndOfTheBoard()
	{
		var (m, name, _, post, r) = await Thread(2);
		// 不是本版版主的会员打开回复管理，转到版主登录
		var other = await Forum.Member(Forum.NewName());
		await other.Get($"/bbs/guanli1.aspx?ancestor_id=12&post_id={post}");
		// A member who does not moderate board 12 is sent to the moderator login.
		Assert.EndsWith("/bbs/guanlidenglu.aspx", other.Url.AbsolutePath);
		await Back.Moderate(m, name);
		await m.Get($"/bbs/guanli1.aspx?ancestor_id=12&post_id={post}");
		Assert.Contains(r[0], m.Html);
		Assert.Contains(r[1], m.Html);
		// Searching for replies before today hides today's replies. 大于等于 today then brings them
		// back so the first can be deleted.
		await m.Submit(new() { ["d_2"] = "小于", ["t_1"] = Back.Day(0) }, button: "Button1");
		Assert.DoesNotContain(r[0], m.Html);
		await m.Submit(new() { ["d_2"] = "大于等于", ["t_1"] = Back.Day(0) }, button: "Button1");
		await m.Submit(target: Back.Target(m.Html, r[0]));
		Assert.DoesNotContain(r[0], m.Html);
		Assert.Contains(r[1], m.Html);

		// guanli2 lists the replies of the whole board, not of a single topic.
		await m.Get("/bbs/guanli2.aspx?ancestor_id=12");
		Assert.Contains("数据库", m.Text);
		await m.Submit(new() { ["d_2"] = "大于等于", ["t_1"] = Back.Day(0) }, button: "Button1");
		Assert.Contains(r[1], m.Html);
		await m.Submit(target: Back.Target(m.Html, r[1]));
		Assert.DoesNotContain(r[1], m.Html);
	}

	[Fact]
	public async Task BoardReplySearchBeforeADateFindsEarlierReplies()
	{
		var (m, name, _, _, r) = await Thread(1);
		await Back.Moderate(m, name);
		await m.Get("/bbs/guanli2.aspx?ancestor_id=12");
		// A search for replies before tomorrow must include a reply made today.
		await m.Submit(new() { ["d_2"] = "小于", ["t_1"] = Back.Day(1) }, button: "Button1");
		Assert.Contains(r[0], m.Html);
	}

	// 评定只由本版版主做，也只对本版的主题
	[Fact]
	public async Task ModeratorMarksATopicDigestFixedAndLocked()
	{
		var (m, name, title, post, _) = await Thread(0);
		await m.Get($"/bbs/pingding.aspx?ancestor_id=12&post_id={post}");
		// Before promotion the member is refused, and submitting anyway must not report success.
		Assert.Contains("你无权评定该主题", m.Html);
		await m.Submit(new() { ["RadioButtonList1"] = "1" }, button: "Button1");
		Assert.DoesNotContain("评定成功", m.Html);
		await Back.Moderate(m, name);
		var elsewhere = "别版" + name;
		// A topic in board 11 cannot be rated through board 12, even by board 12's moderator.
		int other = await Posts.Topic(m, 11, elsewhere, "正文");
		await m.Get($"/bbs/pingding.aspx?ancestor_id=12&post_id={other}");
		await m.Submit(new() { ["RadioButtonList1"] = "1" }, button: "Button1");
		Assert.Contains("评定失败", m.Html);
		await m.Get("/bbs/jinghua.aspx");
		Assert.DoesNotContain(title, m.Html);
		Assert.DoesNotContain(elsewhere, m.Html);
		// After the three ratings the topic is in jinghua, is marked as fixed in board 12's list,
		// and refuses replies as locked.
		foreach (var v in new[] { "1", "4", "2" })
		{
			await m.Get($"/bbs/pingding.aspx?ancestor_id=12&post_id={post}");
			await m.Submit(new() { ["RadioButtonList1"] = v }, button: "Button1");
			Assert.Contains("评定成功", m.Html);
		}
		await m.Get("/bbs/jinghua.aspx");
		Assert.Contains(title, m.Html);
		await m.Get("/bbs/zhuti.aspx?ancestor_id=12&Page=1");
		Assert.Contains("[固顶]</font><a href='huifu.aspx?ancestor_id=12&amp;post_id=" + post + "&", m.Html);
		await Posts.Reply(m, 12, post, "锁定后的回复");
		Assert.Contains("该主题已经被锁定", m.Html);
		// 删去这个固顶主题，免得固顶主题积满本版首页
		await m.Get("/bbs/guanli.aspx?ancestor_id=12");
		// Button1 lists the topics, so the fixed topic can be deleted through the postback in its
		// row.
		await m.Submit(button: "Button1");
		await m.Submit(target: Back.Target(m.Html, title));
	}

	[Fact]
	public async Task BackOfficeRefusesAVisitorAndShowsItsMenuToTheAdministrator()
	{
		var v = new Browser();
		await v.Get("/admin/default.aspx");
		// Both the back-office home page and a bbs admin page send a visitor to the admin login.
		Assert.EndsWith("/admin/denglu.aspx", v.Url.AbsolutePath);
		await v.Get("/bbs/admin_lookbanzhu.aspx");
		Assert.EndsWith("/admin/denglu.aspx", v.Url.AbsolutePath);

		var a = await Back.Admin();
		Assert.EndsWith("/admin/default.aspx", a.Url.AbsolutePath);
		// The admin menu must link to all three bbs admin pages.
		foreach (var page in new[] { "admin_look.aspx", "admin_delhuihuan.aspx", "admin_lookbanzhu.aspx" })
			Assert.Contains("../bbs/" + page, a.Html);
	}

	[Fact]
	public async Task AdministratorAppointsAndDismissesAModeratorWhoGetsAMessageEachTime()
	{
		var name = Forum.NewName();
		var m = await Forum.Member(name);
		var a = await Back.Admin();
		// Slot 5 of 新手上路 is cleared first so the appointment can take it.
		await Back.Dismiss(a, name, "新手上路", "5");
		await Back.Appoint(a, name, "新手上路", "5");
		Assert.Contains("升级版主成功", a.Html);
		Assert.Contains(name, a.Html);
		Assert.Equal("版主", await Back.Level(a, name));
		await m.Get("/bbs/shoujianxiang.aspx");
		// Both the appointment and the dismissal send the member a message, which is checked in
		// the inbox.
		Assert.Contains("欢迎您加入示例论坛管理团队", m.Html);

		await Back.Dismiss(a, name, "新手上路", "5");
		Assert.Contains("该版主已经被降为普通会员", a.Html);
		// After the dismissal the name no longer appears in the moderator page's text.
		Assert.DoesNotContain(name, a.Text);
		Assert.Equal("普通会员", await Back.Level(a, name));
		await m.Get("/bbs/shoujianxiang.aspx");
		Assert.Contains("对不起，您的工作不到位。", m.Html);
	}

	[Fact]
	public async Task AdministratorEditsAMembersLevelAndDeletesTheMember()
	{
		var name = Forum.NewName();
		await Forum.Register(new Browser(), name);
		var a = await Back.Admin();
		await a.Get("/bbs/admin_delhuihuan.aspx");
		await Back.LastPage(a);
		// The first postback in the member's row opens that row for editing, and the level box is
		// then found by its current value 普通会员.
		await a.Submit(target: Back.Target(a.Html, name));
		var box = Regex.Match(a.Html, @"value=""普通会员"" name=""([^""]+)""").Groups[1].Value;
		// The target is read again from the page in edit mode, and the first postback in the row
		// now saves the new level.
		await a.Submit(new() { [box] = "贵宾会员" }, target: Back.Target(a.Html, name));
		Assert.Equal("贵宾会员", await Back.Level(a, name));

		await a.Get("/bbs/admin_delhuihuan.aspx");
		// The member is deleted by name through Submit1, after which Level finds no row and
		// returns an empty string.
		await a.Submit(new() { ["huiyuanming"] = name }, target: "Submit1");
		Assert.Contains("该会员删除成功", a.Html);
		Assert.Equal("", await Back.Level(a, name));
	}

	[Fact]
	public async Task MemberListShowsTheMembers()
	{
		var name = Forum.NewName();
		await Forum.Register(new Browser(), name);
		var a = await Back.Admin();
		await a.Get("/bbs/admin_look.aspx");
		Assert.Contains("注册时间", a.Text);
		// Pages forward until the name appears or NextPage reports the last page. If the member
		// was never seen, the assertion fails.
		while (!a.Html.Contains("<td>" + name + "</td>") && await Back.NextPage(a)) { }
		Assert.Contains("<td>" + name + "</td>", a.Html);
	}
}
