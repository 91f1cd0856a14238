<%@ Page language="c#" Codebehind="mimaxiugai.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.mimaxiugai" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改密码</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>修改密码</b></td></tr>
				<tr><td>原密码：</td><td><asp:TextBox id="yuanmima" runat="server" TextMode="Password"></asp:TextBox></td></tr>
				<tr><td>新密码：</td><td><asp:TextBox id="xinmima1" runat="server" TextMode="Password" MaxLength="15"></asp:TextBox>
					<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="xinmima1" ValidationExpression=".{6,15}" ErrorMessage="密码须为6至15位"></asp:RegularExpressionValidator></td></tr>
				<tr><td>确认新密码：</td><td><asp:TextBox id="xinmima2" runat="server" TextMode="Password" MaxLength="15"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
