// 论坛测试的公共步骤：注册新会员（bbs/zhuce2.aspx）与会员登录（bbs/denglu.aspx）
namespace SiteTests;

public static class Forum
{
	// 新会员名：10 个字符（注册允许至多 15 个）
	public static string NewName() => "t" + Guid.NewGuid().ToString("N")[..9];

	public static async Task Register(Browser b, string name, string password = "pw123456", string email = null)
	{
		await b.Get("/bbs/zhuce2.aspx");
		// The password goes into both password fields, and the email defaults to the name at a
		// fixed test domain, which the password recovery test later looks for in the mail log.
		await b.Submit(new()
		{
			["t_yonghuming"] = name, ["t_mima"] = password, ["t_rimima"] = password,
			["TextBox1"] = "问题", ["TextBox2"] = "答案", ["t_email"] = email ?? name + "@mail.example",
		}, button: "Button1");
	}

	public static async Task Login(Browser b, string name, string password = "pw123456")
	{
		await b.Get("/bbs/denglu.aspx");
		await b.Submit(new() { ["Text1"] = name, ["password"] = password }, target: "b1");
	}

	// 注册并登录的新会员；返回其浏览器
	public static async Task<Browser> Member(string name, string password = "pw123456")
	{
		// Each member gets a new Browser, so one member's login never leaks into another member's
		// requests.
		var b = new Browser();
		await Register(b, name, password);
		await Login(b, name, password);
		return b;
	}
}
