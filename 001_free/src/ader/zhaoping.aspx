<%@ Page language="c#" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>诚聘版主</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><b>诚聘版主</b></p>
		<p align="center">本论坛正在招聘版主，有意的会员请给管理员发短消息或来信联系。</p>
		<p align="center"><a href="../bbs/default.aspx">论坛首页</a></p>
	</body>
</HTML>
