<%@ Page language="c#" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>下载失败</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><b>对不起，该附件已不存在，无法下载。</b></p>
		<p align="center"><a href="javascript:history.back()">返回</a> | <a href="default.aspx">论坛首页</a></p>
	</body>
</HTML>
