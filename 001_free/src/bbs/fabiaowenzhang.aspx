<%@ Page language="c#" Codebehind="fabiaowenzhang.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.fabiaowenzhang" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发表文章</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>发表文章</b></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="biaoti" runat="server" MaxLength="50" Width="400"></asp:TextBox></td></tr>
				<tr><td>作者：</td><td><asp:TextBox id="TextBox1" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>类别：</td><td><asp:DropDownList id="leibie" runat="server"></asp:DropDownList></td></tr>
				<tr><td>内容：</td><td><asp:TextBox id="neirong" runat="server" TextMode="MultiLine" Rows="12" Columns="60"></asp:TextBox></td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="tijiao" runat="server" Text="发表"></asp:Button>
					<asp:Button id="Button1" runat="server" Text="返回首页"></asp:Button></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
