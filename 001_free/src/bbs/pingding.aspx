<%@ Page language="c#" Codebehind="pingding.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.pingding" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>评定主题</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<p><b>评定主题</b></p>
			<asp:RadioButtonList id="RadioButtonList1" runat="server">
				<asp:ListItem Value="1">设为精华</asp:ListItem>
				<asp:ListItem Value="2">锁定主题</asp:ListItem>
				<asp:ListItem Value="3">总置顶（所有版块）</asp:ListItem>
				<asp:ListItem Value="4">本版置顶</asp:ListItem>
			</asp:RadioButtonList>
			<p><asp:Button id="Button1" runat="server" Text="确定"></asp:Button>
				<asp:Button id="Button2" runat="server" Text="关闭"></asp:Button></p>
		</form>
	</body>
</HTML>
