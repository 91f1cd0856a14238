<%@ Page language="c#" Codebehind="zhaohuimima.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.zhaohuimima" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>找回密码</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>找回密码</b><br>密码将发送到您注册时填写的电子邮箱</td></tr>
				<tr><td>用户名：</td><td><asp:TextBox id="name" runat="server" MaxLength="20"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><input id="Submit1" type="button" value="发送密码" runat="server"></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
