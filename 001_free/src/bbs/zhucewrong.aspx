<%@ Page language="c#" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>注册失败</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><font color="red"><b>注册失败：<%
		switch (Request.QueryString["id"])
		{
			case "1": Response.Write("该用户名已被注册，请换一个用户名。"); break;
			case "2": Response.Write("两次输入的密码不一致。"); break;
			default: Response.Write("无法保存您的资料，请稍后再试。"); break;
		}
		%></b></font></p>
		<p align="center"><a href="zhuce2.aspx">返回注册</a> | <a href="default.aspx">论坛首页</a></p>
	</body>
</HTML>
