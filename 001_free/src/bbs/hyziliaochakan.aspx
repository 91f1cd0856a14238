<%@ Page language="c#" Codebehind="hyziliaochakan.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.hyziliaochakan" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员资料</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><b>会员资料</b></td><td align="right"><asp:Label id="shijian" runat="server"></asp:Label> <asp:Label id="time" runat="server"></asp:Label></td></tr>
			</table>
			<table width="760" align="center" border="1" cellspacing="0" cellpadding="3">
				<tr><td rowspan="8" width="120" align="center"><asp:Image id="touxiang" runat="server"></asp:Image><br><b><asp:Literal id="name" runat="server"></asp:Literal></b></td>
					<td>性别：<asp:Literal id="xingbie" runat="server"></asp:Literal></td><td>生日：<asp:Literal id="shengri" runat="server"></asp:Literal></td></tr>
				<tr><td>来自：<asp:Literal id="jiguan" runat="server"></asp:Literal></td><td>职业：<asp:Literal id="zhiye" runat="server"></asp:Literal></td></tr>
				<tr><td>头衔：<asp:Literal id="touxian" runat="server"></asp:Literal></td><td>等级：<asp:Literal id="dengji" runat="server"></asp:Literal></td></tr>
				<tr><td>电子邮件：<asp:Literal id="email1" runat="server"></asp:Literal></td><td>个人主页：<asp:Literal id="Literal1" runat="server"></asp:Literal></td></tr>
				<tr><td>QQ：<asp:Literal id="qq" runat="server"></asp:Literal></td><td>ICQ：<asp:Literal id="icq" runat="server"></asp:Literal>　电话：<asp:Literal id="tell" runat="server"></asp:Literal></td></tr>
				<tr><td>注册时间：<asp:Literal id="zhuce" runat="server"></asp:Literal></td><td>最后登录：<asp:Literal id="denglu" runat="server"></asp:Literal></td></tr>
				<tr><td colspan="2">发帖 <asp:Image id="fatie" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					文章 <asp:Image id="wenzhang" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					积分 <asp:Image id="jifen" runat="server" ImageUrl="tiezidengji/bar1.gif" Height="10"></asp:Image>
					金钱 <asp:Image id="jinqian" runat="server" ImageUrl="tiezidengji/bar2.gif" Height="10"></asp:Image>
					魅力 <asp:Image id="meili" runat="server" ImageUrl="tiezidengji/bar2.gif" Height="10"></asp:Image></td></tr>
				<tr><td colspan="2">签名：<%=Session["qianming"]%><br><asp:Image id="qianming_pic" runat="server"></asp:Image></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
