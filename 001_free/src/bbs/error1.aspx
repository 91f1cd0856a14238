<%@ Page language="c#" Codebehind="error1.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.error1" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>管理登录失败</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p align="center">用户名或密码错误，或者您无权管理该版块。</p>
			<p align="center"><a href="javascript:history.back()">返回</a> | <a href="default.aspx">论坛首页</a></p>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
