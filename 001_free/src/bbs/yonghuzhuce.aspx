<%@ Page language="c#" Codebehind="yonghuzhuce.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.yonghuzhuce" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head4" Src="head4.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员分布（按省份）</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head4 id="Head4" runat="server"></uc1:head4>
			<p align="center"><b>会员分布（按省份）</b></p>
			<p align="center">当前用户：<asp:Label id="shui" runat="server"></asp:Label>　主题总数：<asp:Label id="zhuti" runat="server"></asp:Label>
				　今日帖数：<asp:Label id="tieshu" runat="server"></asp:Label>　总帖数：<asp:Label id="zongshu" runat="server"></asp:Label></p>
			<table id="liu" runat="server" align="center" border="0" cellpadding="2"></table>
		</form>
	</body>
</HTML>
