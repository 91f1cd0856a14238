// 会员区：短消息（发送、收件箱、查看、发件箱）、好友与地址簿、统计页（会员分布与各版统计）
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests;

public class MessageFriendStatsTests
{
	const string Panel = "/bbs/kongzhiye.aspx?xiaoxi_page=1&wenzhang_page=1";

	// 控制面板上的未读短消息数（注册时系统已发来一条欢迎短消息）
	static async Task<int> Unread(Browser b)
	{
		await b.Get(Panel);
		// Reads the bracketed number in Label5. int.Parse throws when nothing matches, so a
		// missing label fails the test.
		return int.Parse(Regex.Match(b.Html, @"id=""Label5""[^>]*>\[(\d+)\]<").Groups[1].Value);
	}

	// 统计页中某一版（或某一省）那一行的数字
	static int Count(string html, string row) =>
		int.Parse(Regex.Match(html, Regex.Escape(row) + @".*?<font color='red'[^>]*>(\d+)</font>").Groups[1].Value);

	[Fact]
	public async Task MessageIsSentSeenUnreadReadAndListedAsSent()
	{
		// 收发双方的名字都是注册所允许的最长的 15 个字符
		string from = Forum.NewName() + "12345", to = Forum.NewName() + "67890", subject = "问候" + to + " 1<2";
		var sender = await Forum.Member(from);
		var receiver = await Forum.Member(to);
		// 正文超过 16 个字符：参数长度若仍为 16，收到的正文会被截断
		var body = "你好，这是一条超过十六个字符的短消息正文，应当完整送达。";

		// The unread count is taken as a baseline, because the receiver already holds the
		// registration message.
		var unread = await Unread(receiver);

		await sender.Get("/bbs/xinxifasong.aspx?jieshouren=" + to);
		// The jieshouren query fills in the recipient field jieshouzhe.
		Assert.Equal(to, sender.FormFields()["jieshouzhe"]);
		await sender.Submit(new() { ["zhuti"] = subject, ["TextBox1"] = body }, target: "fasong");
		Assert.Contains("短消息发送成功", sender.Html);

		// Sending adds exactly one unread message, and the subject appears on the receiver's
		// panel.
		Assert.Equal(unread + 1, await Unread(receiver));
		Assert.Contains(subject, receiver.Text);
		await receiver.Get("/bbs/shoujianxiang.aspx");
		// Group 1 captures the message id from the link, and the match runs on to the row's </tr>,
		// so the sender check below stays inside this row.
		var row = Regex.Match(receiver.Html, @"chakanxiaoxi\.aspx\?id=(\d+)""[^>]*>" + WebUtility.HtmlEncode(subject) + @"</a>.*?</tr>", RegexOptions.Singleline);
		Assert.True(row.Success, receiver.Html);
		// The sender's name must sit in the cell right after the subject.
		Assert.Matches(@"</a>\s*</td>\s*<td>" + from + @"\s*</td>", row.Value);

		// 只有收件人能看这条短消息
		await sender.Get("/bbs/chakanxiaoxi.aspx?id=" + row.Groups[1].Value);
		// The sender opening the receiver's message must not see its body.
		Assert.DoesNotContain(body, sender.Text);
		await receiver.Get("/bbs/chakanxiaoxi.aspx?id=" + row.Groups[1].Value);
		Assert.Contains(subject, receiver.Text);
		Assert.Contains(body, receiver.Text);
		Assert.Contains("xinxifasong.aspx?jieshouren=" + from, receiver.Html);
		// Opening the message as the receiver marks it read, so the count drops back to the
		// baseline.
		Assert.Equal(unread, await Unread(receiver));

		// /xinxi.aspx at the site root is the sender's outbox, where the subject and the receiver
		// sit in adjacent cells.
		await sender.Get("/xinxi.aspx");
		Assert.Matches(subject + @"</td>\s*<td>" + to, sender.Html);
	}

	// 收到十条以上短消息后，不带页码参数打开控制面板
	[Fact]
	public async Task ControlPanelWithMoreThanTenMessagesOpensWithoutPageNumbers()
	{
		string to = Forum.NewName();
		var sender = await Forum.Member(Forum.NewName());
		var receiver = await Forum.Member(to);
		// Ten messages plus the registration message make eleven, which pushes the list past one
		// page.
		for (int i = 0; i < 10; i++)
		{
			await sender.Get("/bbs/xinxifasong.aspx?jieshouren=" + to);
			await sender.Submit(new() { ["zhuti"] = "第" + i + "条", ["TextBox1"] = "正文" }, target: "fasong");
		}
		// This request sends no page parameters, unlike Panel, and the OK status shows the page
		// still renders.
		await receiver.Get("/bbs/kongzhiye.aspx");
		Assert.Equal(HttpStatusCode.OK, receiver.Status);
		Assert.Contains("海纳百川全体管理员欢迎您的加入", receiver.Text);
	}

	[Fact]
	public async Task FriendIsAddedListedInAddressBookAndRemoved()
	{
		string me = Forum.NewName(), friend = Forum.NewName();
		await Forum.Register(new Browser(), friend);
		var b = await Forum.Member(me);

		// The friend query fills the name field, and Button1 adds the friend, who is then listed
		// in a table cell.
		await b.Get("/bbs/goodfriend.aspx?friend=" + friend);
		Assert.Equal(friend, b.FormFields()["name"]);
		await b.Submit(target: "Button1");
		Assert.Contains("已加为好友", b.Html);
		Assert.Contains("<td>" + friend + "</td>", b.Html);
		await b.Get("/bbs/dizhibao.aspx");
		Assert.Contains("<td>" + friend + "</td>", b.Html);

		await b.Get("/bbs/goodfriend.aspx");
		// Removal goes by name1 with Button2, and is checked both on the friend page and in the
		// address book.
		await b.Submit(new() { ["name1"] = friend }, target: "Button2");
		Assert.Contains("好友删除成功", b.Html);
		Assert.DoesNotContain("<td>" + friend + "</td>", b.Html);
		await b.Get("/bbs/dizhibao.aspx");
		Assert.DoesNotContain("<td>" + friend + "</td>", b.Html);
	}

	[Fact]
	public async Task ProvinceChartCountsMembersAndShowsTheLoggedInName()
	{
		const string sheng = "宁夏";
		var me = Forum.NewName();
		var b = await Forum.Member(me);
		await b.Get("/bbs/yonghuzhuce.aspx");
		Assert.Contains("id=\"shui\">" + me + "<", b.Html);
		// The province row is absent until some member picks that province, so the count starts
		// from 0 in that case.
		var before = b.Html.Contains("※" + sheng + "※") ? Count(b.Html, "※" + sheng + "※") : 0;

		// 同一省的两位会员：该省只占一行
		foreach (var m in new[] { b, await Forum.Member(Forum.NewName()) })
		{
			await m.Get("/bbs/ziliaoxiugai.aspx");
			// Province and birthday are saved straight through Button1, without the province
			// postback.
			await m.Submit(new() { ["d_sheng"] = sheng, ["shengri"] = "1990-1-1" }, button: "Button1");
		}
		await b.Get("/bbs/yonghuzhuce.aspx");
		// Two members were added, so the row grows by two, and the single match shows the province
		// is still listed only once.
		Assert.Equal(before + 2, Count(b.Html, "※" + sheng + "※"));
		Assert.Single(Regex.Matches(b.Html, "※" + sheng + "※"));
	}

	[Fact]
	public async Task BoardStatisticsCountTodaysAndAllTopicsAndReplies()
	{
		// Board 2 is used here. Its counts are compared before and after posting, so activity from
		// other runs does not matter.
		const int board = 2;
		var me = Forum.NewName();
		var b = await Forum.Member(me);
		string[] pages = { "jinritieshu", "jinrizhuti", "zongtie", "zongzhuti" };
		// The row is found by board 2's link. Count then takes the first red number after that
		// link.
		var row = "ancestor_id=" + board + "&amp;Page=1'>";
		var before = new Dictionary<string, int>();
		foreach (var p in pages)
		{
			await b.Get("/bbs/state/" + p + ".aspx");
			// Each statistics page also shows the logged-in name in the shui element.
			Assert.Contains("id=\"shui\">" + me + "<", b.Html);
			before[p] = Count(b.Html, row);
		}

		var post = await Posts.Topic(b, board, "统计" + me, "统计用的主题");
		await Posts.Reply(b, board, post, "统计用的回复");

		foreach (var p in pages)
		{
			await b.Get("/bbs/state/" + p + ".aspx");
			// One topic and one reply must raise each of the four pages by exactly one.
			Assert.Equal(before[p] + 1, Count(b.Html, row));
		}
	}
}
