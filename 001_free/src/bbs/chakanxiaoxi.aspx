<%@ Page language="c#" Codebehind="chakanxiaoxi.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.chakanxiaoxi" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>查看短消息</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>查看短消息</b></td></tr>
				<tr><td>发送人：</td><td><asp:Literal id="fasongzhe" runat="server"></asp:Literal></td></tr>
				<tr><td>主　题：</td><td><asp:Literal id="zhuti" runat="server"></asp:Literal></td></tr>
				<tr><td valign="top">内　容：</td><td><asp:TextBox id="neirong" runat="server" TextMode="MultiLine" Columns="50" Rows="8" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><a href="xinxifasong.aspx?jieshouren=<%=Session["post"]%>">回复</a></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
