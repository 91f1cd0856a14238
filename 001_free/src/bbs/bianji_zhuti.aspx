<%@ Page language="c#" Codebehind="bianji_zhuti.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.bianji_zhuti" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>编辑主题</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>编辑主题</b></td></tr>
				<tr><td>主　题：</td><td><asp:TextBox id="TextBox1" runat="server" Columns="50"></asp:TextBox></td></tr>
				<tr><td valign="top">内　容：</td><td><asp:TextBox id="TextBox2" runat="server" TextMode="MultiLine" Columns="60" Rows="10"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="Button1" runat="server" Text="保存"></asp:Button>
					<input id="Button2" type="button" value="关闭" runat="server"></td></tr>
			</table>
		</form>
	</body>
</HTML>
