<%@ Page language="c#" Codebehind="xinxifasong.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.xinxifasong" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发送短消息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>发送短消息</b></td></tr>
				<tr><td>接收人：</td><td><asp:TextBox id="jieshouzhe" runat="server"></asp:TextBox></td></tr>
				<tr><td>主　题：</td><td><asp:TextBox id="zhuti" runat="server" Columns="50"></asp:TextBox></td></tr>
				<tr><td valign="top">内　容：</td><td><asp:TextBox id="TextBox1" runat="server" TextMode="MultiLine" Columns="50" Rows="8"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><asp:LinkButton id="fasong" runat="server">发送</asp:LinkButton>
					<asp:LinkButton id="quxiao" runat="server">取消</asp:LinkButton></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
