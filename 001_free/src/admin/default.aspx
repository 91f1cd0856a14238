<%@ Page language="c#" Codebehind="default.aspx.cs" AutoEventWireup="false" Inherits="free.admin._default" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>后台管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table align="center" border="0" cellpadding="6">
				<tr><td><b>管理菜单</b></td></tr>
				<tr><td><a href="../bbs/admin_look.aspx">会员列表</a></td></tr>
				<tr><td><a href="../bbs/admin_delhuihuan.aspx">会员管理（任命版主、修改等级、删除会员）</a></td></tr>
				<tr><td><a href="../bbs/admin_lookbanzhu.aspx">版主管理（任命与撤销版主）</a></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
