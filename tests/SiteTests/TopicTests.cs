// 论坛主题与回复：版块主题列表、发表主题（附件）、回复与下载、编辑、我的主题/回复、精华/热门/发帖排行
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests;

// 供其他测试复用：以会员身份发表主题与回复
public static class Posts
{
	// 在版块 board 发表主题（经 bbs/fatiezi.aspx），返回新主题的 post_id（取自“我的主题”）
	public static async Task<int> Topic(Browser b, int board, string title, string body,
		(string name, byte[] data)? file = null)
	{
		await b.Get($"/bbs/fatiezi.aspx?ancestor_id={board}");
		// An attachment is uploaded with Submit2 on the same page before Submit1 posts the topic.
		if (file != null) await b.Submit(target: "Submit2", files: new() { ["fileup"] = file.Value });
		await b.Submit(new() { ["zhuti"] = title, ["Info"] = body }, target: "Submit1");
		await b.Get("/bbs/myzhuti.aspx?Page=1");
		// Finds post_id in a link that is followed, after any tags, by the escaped title.
		// int.Parse throws if the topic is not listed.
		return int.Parse(Regex.Match(b.Html, @"post_id=(\d+)[^>]*>(?:<[^>]*>)*" + Regex.Escape(title) + "<").Groups[1].Value);
	}

	// 回复主题（经 bbs/huifu.aspx 第一页的回复表单）；qianming：回复下显示签名
	public static async Task Reply(Browser b, int board, int postId, string body, bool qianming = false)
	{
		await b.Get($"/bbs/huifu.aspx?ancestor_id={board}&post_id={postId}&Page=1");
		var f = new Dictionary<string, string> { ["Info"] = body };
		// Setting qianming_2 to "on" ticks the signature checkbox.
		if (qianming) f["qianming_2"] = "on";
		await b.Submit(f, target: "Submit1");
	}
}

public class TopicTests
{
	static byte[] Bytes(string s) => System.Text.Encoding.UTF8.GetBytes(s);

	// 新会员任“其他”（版块 31）的第一版主：评定（pingding）与主题管理（guanli）只认这一位
	static async Task<Browser> Moderator(string name)
	{
		var m = await Forum.Member(name);
		var a = await Back.Admin();
		// Slot 1 of 其他 is dismissed first so the new member can take it.
		await Back.Dismiss(a, name, "其他", "1");
		await Back.Appoint(a, name, "其他", "1");
		return m;
	}

	// 版主评定主题：1 精华，4 本版置顶
	static async Task Rate(Browser m, int id, string option)
	{
		await m.Get($"/bbs/pingding.aspx?ancestor_id=31&post_id={id}");
		await m.Submit(new() { ["RadioButtonList1"] = option }, button: "Button1");
	}

	// DataGrid 各页的 HTML（逐页点当前页码后的下一个页码）
	static async Task<string> AllPages(Browser b, string path)
	{
		// Starts with the first page's HTML and appends each later page as NextPage moves forward.
		var all = await b.Get(path);
		while (await Back.NextPage(b))
			all += b.Html;
		return all;
	}

	[Fact]
	public async Task BoardListsItsTopicsWithFixedOnesFirst()
	{
		var m = await Moderator(Forum.NewName());
		string fixedTitle = "固顶" + Forum.NewName(), newTitle = "新帖" + Forum.NewName();
		int id = await Posts.Topic(m, 31, fixedTitle, "正文");
		// Option 4 fixes the first topic. The second topic, posted later, must still be listed
		// after it.
		await Rate(m, id, "4");
		int newId = await Posts.Topic(m, 31, newTitle, "正文");
		var v = new Browser();
		await v.Get("/bbs/zhuti.aspx?ancestor_id=31&Page=1");
		Assert.Contains($"[固顶]</font><a href='huifu.aspx?ancestor_id=31&amp;post_id={id}&amp;Page=1'>{fixedTitle}<", v.Html);
		// The fixed title's index must lie between 0 and the newer title's index.
		Assert.InRange(v.Html.IndexOf(fixedTitle), 0, v.Html.IndexOf(newTitle));
		Assert.Contains("fatiezi.aspx?ancestor_id=31", v.Html);
		// 人气：主题每被打开一次加一（作者、回复数之后的一栏）
		var renqi = @"</a></td>\s*<td>[^<]*</td>\s*<td>\d+</td>\s*<td>(\d+)</td>";
		int before = int.Parse(Regex.Match(v.Html, newTitle + renqi).Groups[1].Value);
		// Two page views by a visitor must add exactly two to the popularity count.
		for (int i = 0; i < 2; i++)
			await v.Get($"/bbs/huifu.aspx?ancestor_id=31&post_id={newId}&Page=1");
		await v.Get("/bbs/zhuti.aspx?ancestor_id=31&Page=1");
		Assert.Equal(before + 2, int.Parse(Regex.Match(v.Html, newTitle + renqi).Groups[1].Value));
		// 版主删去这个固顶主题，免得固顶主题积满首页
		await m.Get("/bbs/guanli.aspx?ancestor_id=31");
		await m.Submit(button: "Button1");
		// The first postback in the fixed topic's row deletes it.
		await m.Submit(target: Back.Target(m.Html, fixedTitle));
	}

	// 版块头只显示所看版块的版名与版主：空的版主位与不存在的版块不留前一版块的
	[Fact]
	public async Task BoardHeaderDropsThePreviousBoardsNameAndModerators()
	{
		var name = Forum.NewName();
		// The new member fills a moderator slot of board 31, so the name appears in that board's
		// header.
		await Moderator(name);
		var v = new Browser();
		await v.Get("/bbs/zhuti.aspx?ancestor_id=31&Page=1");
		Assert.Contains(name, v.Text);
		await v.Get("/bbs/zhuti.aspx?ancestor_id=21&Page=1");
		// Board 21's header must not keep board 31's moderator, and the unknown board 9999 shows
		// an empty board name.
		Assert.DoesNotContain(name, v.Text);
		await v.Get("/bbs/zhuti.aspx?ancestor_id=9999&Page=1");
		Assert.Contains("当前版块：<b></b>", v.Html);
	}

	// 附件只经主题页下载，上传目录不直接送出；之后不带附件的新主题也就没有附件
	[Fact]
	public async Task PostedTopicWithAttachmentShowsInItsBoard()
	{
		var b = await Forum.Member(Forum.NewName());
		string title = "附件" + Forum.NewName(), file = Forum.NewName() + ".txt";
		await b.Get("/bbs/fatiezi.aspx?ancestor_id=21");
		await b.Submit(target: "Submit2", files: new() { ["fileup"] = (file, Bytes("附件内容")) });
		// The upload is confirmed before the topic itself is posted.
		Assert.Contains("文件上传成功", b.Html);
		await b.Submit(new() { ["zhuti"] = title, ["Info"] = "正文" }, target: "Submit1");
		Assert.EndsWith("/bbs/fatiechenggong.aspx", b.Url.AbsolutePath);
		await b.Get("/bbs/zhuti.aspx?ancestor_id=21&Page=1");
		Assert.Matches(@"huifu\.aspx\?ancestor_id=21&amp;post_id=\d+&amp;Page=1'>" + title + "<", b.Html);
		await b.Get("/bbs/upload/" + file);
		// Requesting the upload directory directly must return 403.
		Assert.Equal(System.Net.HttpStatusCode.Forbidden, b.Status);

		// A later topic without a file must show no download button.
		int id = await Posts.Topic(b, 21, "无附件" + Forum.NewName(), "正文");
		await b.Get($"/bbs/huifu.aspx?ancestor_id=21&post_id={id}&Page=1");
		Assert.DoesNotContain("name=\"xiazai\"", b.Html);
	}

	// 种子版块 3 为锁定版块（islock=1）：提示之后照样提交也不会发表
	[Fact]
	public async Task LockedBoardRefusesANewTopic()
	{
		var b = await Forum.Member(Forum.NewName());
		var title = "锁定" + Forum.NewName();
		await b.Get("/bbs/fatiezi.aspx?ancestor_id=3");
		Assert.Contains("该论坛模块已经被锁定，不能发表新主题", b.Html);
		// The form is submitted even after the lock notice, and the member's topic list must not
		// contain the title.
		await b.Submit(new() { ["zhuti"] = title, ["Info"] = "正文" }, target: "Submit1");
		await b.Get("/bbs/myzhuti.aspx?Page=1");
		Assert.DoesNotContain(title, b.Html);
	}

	// 不带表情的回复也要显示其文字（原样显示，含“<”）与回复者的签名图片
	[Fact]
	public async Task TopicShowsAReplyAndItsAttachmentDownloads()
	{
		var b = await Forum.Member(Forum.NewName());
		// The reply contains < and >, to check that it is shown literally in the page text.
		string title = "下载" + Forum.NewName(), reply = "回复" + Forum.NewName() + " 1<2 且 3>2";
		int id = await Posts.Topic(b, 1, title, "正文", (Forum.NewName() + ".txt", Bytes("附件内容")));
		await Posts.Reply(b, 1, id, reply, qianming: true);
		Assert.Contains(title, b.Text);
		Assert.Contains(reply, b.Text);
		// The default signature picture appears because the reply was posted with the signature
		// option.
		Assert.Contains("<IMG src=\"./qianming_pic/moren.GIF\" border=0>", b.Html);
		await b.Get($"/bbs/huifu.aspx?ancestor_id=1&post_id={id}&Page=1");
		// The xiazai image button is clicked by posting its click coordinates, and the response
		// body then starts with the attachment text.
		await b.Submit(new() { ["xiazai.x"] = "5", ["xiazai.y"] = "5" });
		Assert.StartsWith("附件内容", System.Text.Encoding.UTF8.GetString(b.Body));
	}

	[Fact]
	public async Task MemberEditsTheirTopicAndTheirReply()
	{
		var b = await Forum.Member(Forum.NewName());
		string title = "编辑 " + Forum.NewName(), page;
		int id = await Posts.Topic(b, 11, title, "旧正文");
		await Posts.Reply(b, 11, id, "旧回复");
		// After replying, the browser is on the topic page, and its address is kept for the final
		// reload.
		page = b.Url.PathAndQuery;
		// The reply id comes from the edit link shown beside the member's reply.
		var huifuId = Regex.Match(b.Html, @"bianji_huitie\.aspx\?huifu_id=(\d+)").Groups[1].Value;
		await b.Get($"/bbs/bianji_zhuti.aspx?post_id={id}");
		Assert.Equal(title, b.FormFields()["TextBox1"]);
		await b.Submit(new() { ["TextBox1"] = title + " 改", ["TextBox2"] = "新 正文" }, button: "Button1");
		Assert.Contains("编辑成功", b.Html);
		await b.Get($"/bbs/bianji_huitie.aspx?huifu_id={huifuId}");
		Assert.Equal("旧回复", b.FormFields()["TextBox2"]);
		await b.Submit(new() { ["TextBox2"] = "新 回复" }, button: "Button1");
		Assert.Contains("编辑成功", b.Html);
		await b.Get(page);
		Assert.Contains(title + " 改", b.Text);
		Assert.Contains("新 正文", b.Text);
		Assert.Contains("新 回复", b.Text);
		// No 旧 remains anywhere, so both the old body and the old reply were replaced.
		Assert.DoesNotContain("旧", b.Text);
	}

	[Fact]
	public async Task MyTopicsAndMyRepliesListWhatTheMemberWrote()
	{
		var a = await Forum.Member(Forum.NewName());
		var c = await Forum.Member(Forum.NewName());
		string t1 = "甲" + Forum.NewName(), t2 = "乙" + Forum.NewName();
		int id = await Posts.Topic(a, 21, t1, "正文");
		// c replies to a's topic and posts its own. myzhuti lists only c's topics, and myhuifu
		// only the topics c replied to.
		await Posts.Reply(c, 21, id, "回复");
		await Posts.Topic(c, 21, t2, "正文");
		await c.Get("/bbs/myzhuti.aspx?Page=1");
		Assert.Contains(t2, c.Text);
		Assert.DoesNotContain(t1, c.Text);
		await c.Get("/bbs/myhuifu.aspx?Page=1");
		Assert.Contains(t1, c.Text);
		Assert.DoesNotContain(t2, c.Text);
	}

	// 先读排行与热门的第 30 名：本会员的帖数、本主题的回复数都要超过它才会上榜
	[Fact]
	public async Task DigestHotAndTopPosterListsShowTheData()
	{
		string name = Forum.NewName(), title = "热门" + Forum.NewName();
		var m = await Moderator(name);
		var v = new Browser();
		var posters = Regex.Matches(await AllPages(v, "/bbs/fatiepaihang.aspx"), @"<tr>\s*<td>[^<]*</td><td>[^<]*</td><td>(\d+)</td>")
			.Select(x => int.Parse(x.Groups[1].Value)).ToList();
		var replies = new List<int>();
		foreach (Match t in Regex.Matches(await AllPages(v, "/bbs/remenhuati.aspx"), @"huifu\.aspx\?ancestor_id=(\d+)&amp;post_id=(\d+)"))
		{
			await v.Get($"/bbs/huifu.aspx?ancestor_id={t.Groups[1].Value}&post_id={t.Groups[2].Value}&Page=1");
			replies.Add(int.Parse(Regex.Match(v.Html, @"共 (\d+) 条回复").Groups[1].Value));
		}
		// Each list only counts once it has 30 entries. Example: a lowest post count of 5 and a
		// lowest hot reply count of 7 give r = max(5, 8) = 8, so r + 1 = 9 posts and 8 replies
		// both beat them.
		int r = Math.Max(posters.Count < 30 ? 0 : posters.Min(), (replies.Count < 30 ? 0 : replies.Min()) + 1);
		int id = await Posts.Topic(m, 31, title, "正文");
		for (int i = 0; i < r; i++) await Posts.Reply(m, 31, id, "顶" + i);
		await Rate(m, id, "1");
		await v.Get("/bbs/jinghua.aspx");
		Assert.Contains($"post_id={id}&amp;Page=1'>{title}<", v.Html);
		Assert.Contains($"post_id={id}&amp;Page=1'>{title}<", await AllPages(v, "/bbs/remenhuati.aspx"));
		// The member wrote one topic and r replies, so the poster list must show r + 1.
		Assert.Matches($"<td>{name}</td><td>[^<]*</td><td>{r + 1}</td>", await AllPages(v, "/bbs/fatiepaihang.aspx"));
	}
}
