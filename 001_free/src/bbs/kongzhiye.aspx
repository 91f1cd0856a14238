<%@ Page language="c#" Codebehind="kongzhiye.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.kongzhiye" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>控制面板</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><asp:Label id="liu" runat="server"></asp:Label>，欢迎进入控制面板。未读短信：<asp:Label id="Label5" runat="server"></asp:Label>
					已发短信：<asp:Label id="Label6" runat="server"></asp:Label></td></tr>
			</table>
			<table width="760" align="center" border="1" cellspacing="0" cellpadding="3">
				<tr><td rowspan="6" width="120" align="center"><asp:Image id="touxiang" runat="server"></asp:Image><br><b><asp:Literal id="name" runat="server"></asp:Literal></b></td>
					<td>性别：<asp:Literal id="xingbie" runat="server"></asp:Literal></td><td>生日：<asp:Literal id="shengri" runat="server"></asp:Literal></td></tr>
				<tr><td>来自：<asp:Literal id="jiguan" runat="server"></asp:Literal></td><td>头衔：<asp:Literal id="touxian" runat="server"></asp:Literal></td></tr>
				<tr><td>等级：<asp:Literal id="dengji" runat="server"></asp:Literal></td><td>注册时间：<asp:Literal id="zhuce" runat="server"></asp:Literal></td></tr>
				<tr><td colspan="2">最后登录：<asp:Literal id="denglu" runat="server"></asp:Literal></td></tr>
				<tr><td colspan="2">发帖 <asp:Image id="fatie" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					文章 <asp:Image id="wenzhang" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					积分 <asp:Image id="jifen" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					金钱 <asp:Image id="jinqian" runat="server" ImageUrl="tiezidengji/bar2.gif" Height="10"></asp:Image>
					魅力 <asp:Image id="meili" runat="server" ImageUrl="tiezidengji/bar2.gif" Height="10"></asp:Image></td></tr>
				<tr><td colspan="2">签名：<%=Session["qianming"]%><br><asp:Image id="qianming_pic" runat="server"></asp:Image></td></tr>
			</table>
			<p align="center"><b>我的短信</b></p>
			<table id="peter1" width="760" align="center" border="1" cellspacing="0" cellpadding="3" runat="server">
				<tr><th>主题</th><th width="120">发送人</th><th width="160">时间</th></tr>
			</table>
			<p align="center"><b>我的文章</b></p>
			<table id="peter2" width="760" align="center" border="1" cellspacing="0" cellpadding="3" runat="server">
				<tr><th>标题</th><th width="160">发表时间</th><th width="60">阅读</th></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
