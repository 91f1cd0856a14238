<%@ Page language="c#" Codebehind="default.aspx.cs" AutoEventWireup="false" Inherits="free.bbs._default" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head4" Src="head4.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head5" Src="head5.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>海纳百川论坛</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head4 id="Head4" runat="server"></uc1:head4>
			<uc1:head5 id="Head5" runat="server"></uc1:head5>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr>
					<td valign="top">
						<asp:Panel id="Panel1" runat="server">
							用户名：<input id="xingming" type="text" size="12" maxlength="20" runat="server">
							密码：<input id="password" type="password" size="12" maxlength="20" runat="server">
							<asp:Button id="Button1" runat="server" Text="登录"></asp:Button>
							<a href="zhuce2.aspx">注册</a> <a href="zhaohuimima.aspx">忘记密码</a>
						</asp:Panel>
						<asp:Panel id="Panel2" runat="server">
							<img id="touxiang" alt="头像" width="48" height="48" runat="server">
							欢迎您，<asp:Label id="huiyuan" runat="server"></asp:Label>！
							未读短消息：<a href="shoujianxiang.aspx"><asp:Label id="duanxin" runat="server"></asp:Label></a> 条
							<asp:HyperLink id="myzhuti" runat="server">我的主题</asp:HyperLink>
							<asp:HyperLink id="myhuifu" runat="server">我的回复</asp:HyperLink>
						</asp:Panel>
					</td>
					<td align="right" valign="top">今天是 <asp:Label id="shijian1" runat="server"></asp:Label> <asp:Label id="time1" runat="server"></asp:Label></td>
				</tr>
				<tr>
					<td colspan="2">
						昨日帖数：<asp:Label id="zuori" runat="server"></asp:Label>
						今日帖数：<%=Application["jinritieshu"]%>
						最高日帖数：<asp:Label id="zgt" runat="server"></asp:Label>（<%=Session["shijian"]%>）
						最多同时在线：<asp:Label id="Label7" runat="server"></asp:Label>（<asp:Label id="Label8" runat="server"></asp:Label>）<br>
						会员总数：<%=Application["huiyuanshuliang"]%>
						主题总数：<%=Application["wentizongshu"]%>
						回复总数：<%=Application["huifuzongshu"]%>
						总访问量：<%=Application["all"]%>
						最新会员：<a href="hyziliaochakan.aspx?UserId=<%=Server.UrlEncode(Session["xinhuiyuan"] + "")%>"><%=Session["xinhuiyuan"]%></a><br>
						您的浏览器：<asp:Label id="Label3" runat="server"></asp:Label>
						操作系统：<asp:Label id="Label2" runat="server"></asp:Label>
						服务器地址：<asp:Label id="Label1" runat="server"></asp:Label>
					</td>
				</tr>
			</table>
			<p align="center"><b>站务区</b></p>
			<table id="table" align="center" border="0" cellpadding="0" cellspacing="0" runat="server"></table>
			<p align="center"><b>技术交流区</b></p>
			<table id="Table111" align="center" border="0" cellpadding="0" cellspacing="0" runat="server"></table>
			<p align="center"><b>休闲娱乐区</b></p>
			<table id="Table112" align="center" border="0" cellpadding="0" cellspacing="0" runat="server"></table>
			<p align="center"><b>综合区</b></p>
			<table id="Table113" align="center" border="0" cellpadding="0" cellspacing="0" runat="server"></table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
