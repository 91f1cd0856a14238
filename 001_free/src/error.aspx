<%@ Page language="c#" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>请先登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><font color="red">您尚未登录，或登录已失效。</font></p>
		<p align="center"><a href="bbs/denglu.aspx">请先登录</a> | <a href="bbs/zhuce2.aspx">注册</a> | <a href="bbs/default.aspx">论坛首页</a></p>
	</body>
</HTML>
