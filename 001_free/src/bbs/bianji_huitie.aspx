<%@ Page language="c#" Codebehind="bianji_huitie.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.bianji_huitie" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>编辑回复</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table align="center" border="0" cellpadding="4">
				<tr><td align="center"><b>编辑回复</b></td></tr>
				<tr><td><asp:TextBox id="TextBox2" runat="server" TextMode="MultiLine" Columns="60" Rows="10"></asp:TextBox></td></tr>
				<tr><td align="center"><asp:Button id="Button1" runat="server" Text="保存"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
