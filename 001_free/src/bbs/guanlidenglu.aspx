<%@ Page language="c#" Codebehind="guanlidenglu.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.guanlidenglu" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>版主登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>版主登录</b></td></tr>
				<tr><td>用户名：</td><td><input id="name" type="text" maxlength="20" runat="server"></td></tr>
				<tr><td>密　码：</td><td><input id="password" type="password" maxlength="20" runat="server"></td></tr>
				<tr><td colspan="2" align="center"><input id="denglu" type="button" value="登录" runat="server"></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
