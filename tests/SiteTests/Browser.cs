// 像浏览器那样访问网站：取页面、带隐藏字段与 Cookie 回发表单
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteTests;

/// <summary>
/// Drives the site the way one browser session would. Every request goes through a single
/// HttpClient that keeps cookies and follows redirects, and Send records the status, final URL and
/// body for the next call. Submit rebuilds the current page's form from FormFields, so hidden
/// fields go back unchanged. It then lays the caller's values over them and posts to the form's
/// action, resolved against the current URL. The assembly attribute makes the tests run one at a
/// time, so they do not overlap.
/// </summary>
public sealed class Browser
{
	/// <summary>
	/// The BASE_URL environment variable overrides the default address.
	/// </summary>
	public static readonly string BaseUrl = Environment.GetEnvironmentVariable("BASE_URL") ?? "http://127.0.0.1:8080";

	readonly HttpClient http;
	public CookieContainer Cookies { get; } = new CookieContainer();
	public Uri Url { get; private set; }
	public string Html { get; private set; } = "";
	public HttpStatusCode Status { get; private set; }
	public byte[] Body { get; private set; }

	// local：从哪个本机地址发出请求（如 127.0.0.2）
	public Browser(string local = null)
	{
		var handler = new SocketsHttpHandler { CookieContainer = Cookies, AllowAutoRedirect = true };
		if (local != null)
			handler.ConnectCallback = async (ctx, ct) =>
			{
				// The socket is bound to the given IPv4 address with port 0, which means any free
				// port, before it connects. The server therefore sees that address as the
				// request's source.
				var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				s.Bind(new IPEndPoint(IPAddress.Parse(local), 0));
				await s.ConnectAsync(ctx.DnsEndPoint.Host, ctx.DnsEndPoint.Port, ct);
				return new NetworkStream(s, true);
			};
		http = new HttpClient(handler) { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromSeconds(100) };
		http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)");
	}

	public void SetUserAgent(string ua)
	{
		http.DefaultRequestHeaders.UserAgent.Clear();
		http.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", ua);
	}

	public async Task<string> Get(string path) => await Send(new HttpRequestMessage(HttpMethod.Get, Resolve(path)));

	async Task<string> Send(HttpRequestMessage req)
	{
		var resp = await http.SendAsync(req);
		Status = resp.StatusCode;
		// After redirects this is the URI of the last request, so Url is the page actually shown.
		Url = resp.RequestMessage.RequestUri;
		Body = await resp.Content.ReadAsByteArrayAsync();
		// The body is decoded as UTF-8 whatever charset the response declares.
		Html = System.Text.Encoding.UTF8.GetString(Body);
		return Html;
	}

	/// <summary>
	/// A relative path resolves against the current page: "huifu.aspx" on /bbs/zhuti.aspx gives
	/// /bbs/huifu.aspx. Paths starting with "/" or "http", and any path before the first page has
	/// loaded, resolve against BaseAddress.
	/// </summary>
	Uri Resolve(string path) => Url != null && !path.StartsWith("/") && !path.StartsWith("http") ? new Uri(Url, path) : new Uri(http.BaseAddress, path);

	// 当前页面表单的字段：隐藏域、文本框、选中的复选框与单选框、下拉框选中项、文本区
	public Dictionary<string, string> FormFields()
	{
		var f = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
		{
			string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLowerInvariant();
			if (name == null || type is "submit" or "button" or "image" or "reset" or "file") continue;
			// Unchecked boxes are left out, as a browser leaves them out. A checked box with no
			// value sends "on".
			if ((type is "checkbox" or "radio") && !Regex.IsMatch(tag, @"\bchecked\b", RegexOptions.IgnoreCase)) continue;
			f[name] = WebUtility.HtmlDecode(Attr(tag, "value") ?? (type is "checkbox" or "radio" ? "on" : ""));
		}
		foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			var name = Attr(m.Groups[1].Value, "name");
			// Leading line breaks are dropped, much as a browser drops the one right after the
			// tag.
			if (name != null) f[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
		}
		foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
		{
			var name = Attr(m.Groups[1].Value, "name");
			if (name == null) continue;
			var opts = Regex.Matches(m.Groups[2].Value, @"<option\b([^>]*)>(.*?)</option>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			// If no option is marked selected, the first option is sent, as a single-choice list
			// does.
			var sel = opts.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, @"\bselected\b", RegexOptions.IgnoreCase)) ?? opts.FirstOrDefault();
			// An option without a value attribute sends its raw inner HTML, decoded.
			if (sel != null) f[name] = WebUtility.HtmlDecode(Attr(sel.Groups[1].Value, "value") ?? sel.Groups[2].Value);
		}
		return f;
	}

	// 回发当前页面的表单。fields 覆盖表单字段；button 为提交按钮的 name（其 value 取自页面）；
	// target 为用脚本回发的控件（__EVENTTARGET）；files 为上传文件（字段名 → 文件名与内容）
	public async Task<string> Submit(Dictionary<string, string> fields = null, string button = null, string target = null,
		string argument = "", Dictionary<string, (string name, byte[] data)> files = null)
	{
		// Only the first form on the page is used. With no action, the post goes back to the
		// current path.
		var form = Regex.Match(Html, @"<form\b[^>]*>", RegexOptions.IgnoreCase).Value;
		var action = WebUtility.HtmlDecode(Attr(form, "action") ?? Url.AbsolutePath);
		var f = FormFields();
		// Values passed in by the caller replace fields of the same name and may add names the
		// page lacks.
		if (fields != null) foreach (var kv in fields) f[kv.Key] = kv.Value;
		if (button != null)
		{
			// The button's tag is found only when its name attribute is in double quotes.
			var tag = Regex.Match(Html, @"<input\b[^>]*\bname=""" + Regex.Escape(button) + @"""[^>]*>", RegexOptions.IgnoreCase).Value;
			f[button] = WebUtility.HtmlDecode(Attr(tag, "value") ?? "");
		}
		if (target != null) { f["__EVENTTARGET"] = target; f["__EVENTARGUMENT"] = argument; }
		HttpContent content;
		// Without files the form is url-encoded. With files it becomes multipart, and each file is
		// labelled text/plain.
		if (files == null) content = new FormUrlEncodedContent(f);
		else
		{
			var mp = new MultipartFormDataContent();
			foreach (var kv in f) mp.Add(new StringContent(kv.Value), kv.Key);
			foreach (var kv in files)
			{
				var bc = new ByteArrayContent(kv.Value.data);
				bc.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("text/plain");
				mp.Add(bc, kv.Key, kv.Value.name);
			}
			content = mp;
		}
		// The action is resolved against Url, so a page must have been loaded first.
		return await Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = content });
	}

	static string Attr(string tag, string name)
	{
		// Double-quoted, single-quoted and unquoted values are all accepted. The first match wins,
		// and null means the attribute is absent.
		var m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase);
		return m.Success ? (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
	}

	// 去掉标签后的页面文字，便于断言
	public string Text => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, @"<script\b.*?</script>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]+>", " "));
}
