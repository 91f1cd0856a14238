<%@ Page language="c#" Codebehind="zongtie.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.state.zongtie" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>各版总帖数</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
		<!-- 统计图中各版块的链接与图例相对于 bbs/ -->
		<base href="../">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
				<tr><td><a href="default.aspx">论坛首页</a> | <a href="yonghuzhuce.aspx">会员分布</a> | <a href="state/jinritieshu.aspx">今日帖数</a>
					| <a href="state/jinrizhuti.aspx">今日主题</a> | <a href="state/zongtie.aspx">总帖数</a> | <a href="state/zongzhuti.aspx">总主题</a></td></tr>
			</table>
			<p align="center"><b>各版总帖数</b></p>
			<p align="center">当前用户：<asp:Label id="shui" runat="server"></asp:Label>　主题总数：<asp:Label id="zhuti" runat="server"></asp:Label>
				　今日帖数：<asp:Label id="tieshu" runat="server"></asp:Label>　总帖数：<asp:Label id="zongshu" runat="server"></asp:Label></p>
			<table id="liu" runat="server" align="center" border="0" cellpadding="2"></table>
		</form>
	</body>
</HTML>
