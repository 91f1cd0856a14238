<%@ Page language="c#" Codebehind="fatiechenggong.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.fatiechenggong" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发表成功</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<p align="center"><b>恭喜，主题发表成功！</b></p>
		<p align="center"><a href="zhuti.aspx?ancestor_id=<%=Server.UrlEncode(Request.QueryString["ancestor_id"])%>&amp;Page=1">返回版块</a> | <a href="default.aspx">论坛首页</a></p>
	</body>
</HTML>
