<%@ Page language="c#" Codebehind="zhuce2.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.zhuce2" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员注册</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>会员注册</b></td></tr>
				<tr><td>用户名：</td><td><asp:TextBox id="t_yonghuming" runat="server" MaxLength="15"></asp:TextBox>
					<asp:Button id="Button2" runat="server" Text="检查用户名" CausesValidation="False"></asp:Button>
					<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="t_yonghuming" ErrorMessage="请输入用户名">*</asp:RequiredFieldValidator></td></tr>
				<tr><td>密码：</td><td><asp:TextBox id="t_mima" runat="server" TextMode="Password" MaxLength="12"></asp:TextBox>
					<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="t_mima" ErrorMessage="请输入密码">*</asp:RequiredFieldValidator>
					<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="t_mima" ValidationExpression=".{6,12}" ErrorMessage="密码须为6至12位">*</asp:RegularExpressionValidator></td></tr>
				<tr><td>确认密码：</td><td><asp:TextBox id="t_rimima" runat="server" TextMode="Password" MaxLength="12"></asp:TextBox></td></tr>
				<tr><td>密码提示问题：</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox>
					<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入密码提示问题">*</asp:RequiredFieldValidator></td></tr>
				<tr><td>提示问题答案：</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox>
					<asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="TextBox2" ErrorMessage="请输入提示问题答案">*</asp:RequiredFieldValidator></td></tr>
				<tr><td>电子邮件：</td><td><asp:TextBox id="t_email" runat="server"></asp:TextBox>
					<asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="t_email" ErrorMessage="请输入电子邮件">*</asp:RequiredFieldValidator>
					<asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="t_email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确">*</asp:RegularExpressionValidator></td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="Button1" runat="server" Text="注册"></asp:Button>
					<asp:ValidationSummary id="ValidationSummary1" runat="server"></asp:ValidationSummary></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
