// 在线人数统计 online/web_Online.aspx（记录访客、输出 document.write(N)）与 online/web_ShowOnline.aspx（在线列表、分页）
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests;

public class OnlineCounterTests
{
	const string Script = "/online/web_Online.aspx", List = "/online/web_ShowOnline.aspx";

	// 访问计数脚本，返回 document.write(N) 中的 N
	static async Task<int> Visit(Browser b)
	{
		// The whole response must be exactly document.write(N), because the anchors leave no room
		// for other text.
		var m = Regex.Match(await b.Get(Script), @"^document\.write\((\d+)\)$");
		Assert.True(m.Success, b.Html);
		return int.Parse(m.Groups[1].Value);
	}

	/// <summary>
	/// Reads the number inside the element with the given id, such as lblPerPage. int.Parse throws
	/// if the element is missing.
	/// </summary>
	static int Label(Browser b, string id) => int.Parse(Regex.Match(b.Html, "id=\"" + id + "\">(\\d+)<").Groups[1].Value);

	// 当前列表页上的访客 IP
	static List<string> Ips(Browser b) =>
		Regex.Matches(b.Html, @"<td>(\d+\.\d+\.\d+\.\d+)</td>").Select(m => m.Groups[1].Value).ToList();

	// 取消“分页显示”后的完整列表
	static async Task<Browser> Unpaged()
	{
		var b = new Browser();
		await b.Get(List);
		// Posting chkAllowPaging with an empty value as the postback target unticks paging, so
		// every visitor is listed on one page.
		await b.Submit(new() { ["chkAllowPaging"] = "" }, target: "chkAllowPaging");
		return b;
	}

	[Fact]
	public async Task OneAddressCountsOnceAndASecondAddressAddsOne()
	{
		var a = new Browser();
		int n = await Visit(a);
		// 先访问一次：过期的访客已被踢出，再看 127.0.0.2 是否还在线
		bool had2 = Ips(await Unpaged()).Contains("127.0.0.2");
		// A repeat visit from the same address must leave the count unchanged.
		Assert.Equal(n, await Visit(a));
		Assert.Equal(had2 ? n : n + 1, await Visit(new Browser("127.0.0.2")));
	}

	// 去掉点后数字相同的两个地址各算一人；去掉点后超出 int 的地址也能计数
	[Fact]
	public async Task AddressesWithTheSameDigitsAndLongAddressesAreEachListed()
	{
		var ips = new[] { "127.0.11.2", "127.0.1.12", "127.100.100.100" };
		foreach (var ip in ips)
			await Visit(new Browser(ip));
		var listed = Ips(await Unpaged());
		foreach (var ip in ips)
			Assert.Contains(ip, listed);
	}

	[Fact]
	public async Task ListShowsSystemAndBrowserFromTheUserAgent()
	{
		var v = new Browser("127.0.0.2");
		v.SetUserAgent("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)");
		await Visit(v);
		var b = await Unpaged();
		// The user agent must show up as Windows XP and Internet Explorer 6.0 next to the guest
		// address.
		Assert.Matches(@"客人\s+127\.0\.0\.2\s+Windows XP\s+Internet Explorer 6\.0\s", b.Text);
	}

	[Fact]
	public async Task NextAndPreviousPageAndUntickingPagingShowsAll()
	{
		var b = new Browser();
		await b.Get(List);
		int per = Label(b, "lblPerPage"), n = Label(b, "lblTotalRec");
		for (int i = 3; n <= per && i <= 3 + per; i++)
			n = await Visit(new Browser("127.0.0." + i));
		Assert.True(n > per);

		await b.Get(List);
		var first = Ips(b);
		// Page 1 must be full, holding exactly per addresses.
		Assert.Equal(per, first.Count);
		Assert.Equal(1, Label(b, "lblCurrentIndex"));
		Assert.True(Label(b, "lblPageCount") >= 2);
		await b.Submit(target: "btnNext");
		Assert.Equal(2, Label(b, "lblCurrentIndex"));
		Assert.NotEmpty(Ips(b));
		// Page 2 shares no address with page 1, and Prev brings back exactly the first page.
		Assert.Empty(Ips(b).Intersect(first));
		await b.Submit(target: "btnPrev");
		Assert.Equal(1, Label(b, "lblCurrentIndex"));
		Assert.Equal(first, Ips(b));

		await b.Submit(new() { ["chkAllowPaging"] = "" }, target: "chkAllowPaging");
		Assert.DoesNotContain("checked", Regex.Match(b.Html, "<input[^>]*chkAllowPaging[^>]*>").Value);
		// With paging off, the listed count equals lblTotalRec, which is more than one page.
		Assert.Equal(Label(b, "lblTotalRec"), Ips(b).Count);
		Assert.True(Ips(b).Count > per);
	}
}
