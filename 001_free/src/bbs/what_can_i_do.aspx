<%@ Page language="c#" Codebehind="what_can_i_do.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.what_can_i_do" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>我能做什么</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table width="760" align="center" border="0" cellpadding="4">
				<tr><td><b>我能做什么</b></td></tr>
				<tr><td>游客可以浏览各版块的主题与回复、精华区、热门话题和发帖排行。</td></tr>
				<tr><td><a href="zhuce2.aspx">注册</a>并登录后，会员还可以发表主题（可带附件）、回复主题、编辑自己的主题与回复，
					收发短消息、管理好友与地址簿、修改个人资料和发表文章。</td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
