<%@ Page language="c#" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>注册成功</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><b>注册成功！欢迎您加入海纳百川论坛。</b></p>
		<p align="center"><a href="denglu.aspx">会员登录</a> | <a href="default.aspx">论坛首页</a></p>
	</body>
</HTML>
