<%@ Page language="c#" Codebehind="error.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.error" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>登录失败</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b><font color="red">登录失败：用户名或密码错误，或您尚未登录。</font></b><br>请重新登录</td></tr>
				<tr><td>用户名：</td><td><input id="Text1" type="text" maxlength="20" runat="server"></td></tr>
				<tr><td>密　码：</td><td><input id="Password1" type="password" maxlength="20" runat="server"></td></tr>
				<tr><td colspan="2" align="center">
					<input id="Submit1" type="button" value="登录" runat="server">
					<a href="zhuce2.aspx">注册</a> <a href="zhaohuimima.aspx">忘记密码</a>
				</td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
