<%@ Page language="c#" Codebehind="lianxiziliao.aspx.cs" AutoEventWireup="false" Inherits="free.lianxiziliao" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>联系资料</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
				<tr><td><a href="bbs/default.aspx">论坛首页</a> | <a href="bbs/kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1">控制面板</a>
					| <a href="bbs/ziliaoxiugai.aspx">修改资料</a> | <a href="bbs/mimaxiugai.aspx">修改密码</a></td></tr>
			</table>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>联系资料</b></td></tr>
				<tr><td>电子邮件：</td><td><asp:TextBox id="email" runat="server" MaxLength="100"></asp:TextBox></td></tr>
				<tr><td>QQ：</td><td><asp:TextBox id="qq" runat="server" MaxLength="15"></asp:TextBox></td></tr>
				<tr><td>ICQ：</td><td><asp:TextBox id="icq" runat="server" MaxLength="15"></asp:TextBox></td></tr>
				<tr><td>电话：</td><td><asp:TextBox id="tell" runat="server" MaxLength="20"></asp:TextBox></td></tr>
				<tr><td>个人主页：</td><td><asp:TextBox id="free" runat="server" MaxLength="100"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
			</table>
		</form>
	</body>
</HTML>
