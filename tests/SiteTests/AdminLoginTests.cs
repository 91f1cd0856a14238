// 后台管理登录 admin/denglu.aspx：表单校验与种子管理员登录
using Xunit;

namespace SiteTests;

/// <summary>
/// Checks the admin login form: empty fields give messages, a wrong password gets an alert and
/// stays on the page, and the seeded account ends on default.aspx.
/// </summary>
public class AdminLoginTests
{
	[Fact]
	public async Task EmptyFieldsAreRefusedWithTheirMessages()
	{
		var b = new Browser();
		await b.Get("/admin/denglu.aspx");
		// Setting target posts back through __EVENTTARGET, the way the page's script-driven button
		// does.
		await b.Submit(new() { ["yonghuming"] = "", ["yonghumima"] = "" }, target: "queding");
		Assert.Contains("请输入您用户名", b.Text);
		await b.Submit(new() { ["yonghuming"] = "admin", ["yonghumima"] = "" }, target: "queding");
		Assert.Contains("请输入您的密码", b.Text);
	}

	[Fact]
	public async Task SeededAdministratorLogsInAndAWrongPasswordIsRefused()
	{
		var b = new Browser();
		await b.Get("/admin/denglu.aspx");
		await b.Submit(new() { ["yonghuming"] = "admin", ["yonghumima"] = "wrong" }, target: "queding");
		// The alert is checked in Html because Text strips scripts.
		Assert.Contains("alert('您无权使用！！')", b.Html);
		Assert.EndsWith("/admin/denglu.aspx", b.Url.AbsolutePath);
		await b.Submit(new() { ["yonghuming"] = "admin", ["yonghumima"] = "admin888" }, target: "queding");
		Assert.EndsWith("/admin/default.aspx", b.Url.AbsolutePath);
	}
}
