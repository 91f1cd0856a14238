<%@ Page language="c#" Codebehind="denglu.aspx.cs" AutoEventWireup="false" Inherits="free.admin.denglu" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>后台管理登录</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>后台管理登录</b></td></tr>
				<tr><td>用户名：</td><td><input id="yonghuming" type="text" maxlength="20" runat="server"></td></tr>
				<tr><td>密　码：</td><td><input id="yonghumima" type="password" maxlength="20" runat="server"></td></tr>
				<tr><td colspan="2" align="center">
					<input id="queding" type="button" value="登录" runat="server">
					<input id="qingkong" type="reset" value="清空" runat="server">
				</td></tr>
				<tr><td colspan="2" align="center"><asp:Label id="cuowu" runat="server" ForeColor="Red"></asp:Label><asp:Label id="liu" runat="server"></asp:Label></td></tr>
			</table>
		</form>
	</body>
</HTML>
