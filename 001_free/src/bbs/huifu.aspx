<%@ Page language="c#" Codebehind="huifu.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.huifu" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head1" Src="head1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=Session["title"]%></title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head1 id="Head11" runat="server"></uc1:head1>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td>当前用户：<asp:Label id="Label2" runat="server"></asp:Label>
					共 <%=Session["nRecCount"]%> 条回复，每页 <%=Session["Record_Per_Page"]%> 条，第 <%=Session["npage"]%>/<%=Session["nPageCount"]%> 页 <%=Session["fenye"]%></td></tr>
			</table>
			<table class="tableBorder1" width="760" align="center" border="1" cellspacing="0" cellpadding="3">
				<tr>
					<td width="180" valign="top"><b><asp:Label id="name" runat="server"></asp:Label></b><br>
						<img id="touxiang" alt="头像" runat="server"><br>
						头衔：<asp:Label id="touxian" runat="server"></asp:Label><br>
						等级：<asp:Label id="dengji" runat="server"></asp:Label><br>
						文章：<asp:Label id="wenzhang" runat="server"></asp:Label><br>
						帖子：<asp:Label id="post" runat="server"></asp:Label><br>
						积分：<asp:Label id="jifen" runat="server"></asp:Label><br>
						金钱：<asp:Label id="Label11" runat="server"></asp:Label><br><asp:Image id="jinqian1" runat="server" ImageUrl="./tiezidengji/bar1.gif" Height="10"></asp:Image><br>
						魅力：<asp:Label id="Label12" runat="server"></asp:Label><br><asp:Image id="meili1" runat="server" ImageUrl="./tiezidengji/bar2.gif" Height="10"></asp:Image><br>
						来自：<asp:Label id="chengshi" runat="server"></asp:Label></td>
					<td width="580" valign="top">
						<a href="xinxifasong.aspx?jieshouren=<%=Server.UrlEncode(Convert.ToString(Session["xingming"]))%>">短消息</a>
						| <a href="mailto:<%=Session["email"]%>">电邮</a>
						| <a href="bianji_zhuti.aspx?post_id=<%=Session["id"]%>" target="_blank">编辑</a><hr size="1">
						<img id="face" runat="server"> <b><%=Session["zhuti"]%></b><br>
						<%=Session["neirong"]%><br>
						<asp:Literal id="Literal1" runat="server" Visible="False"></asp:Literal><br>
						<asp:Label id="tishi" runat="server">附件：</asp:Label><asp:ImageButton id="xiazai" runat="server" ImageUrl="./images/download.gif" AlternateText="下载附件"></asp:ImageButton>
						<hr size="1"><%=Session["qianming"]%></td>
				</tr>
				<tr><td colspan="2">发表于：<asp:Label id="shijian" runat="server"></asp:Label></td></tr>
			</table>
			<%=Session["huifu"]%>
			<table id="huifu1" width="760" align="center" border="0" cellpadding="3" runat="server">
				<tr><td><b>回复主题</b></td></tr>
				<tr><td><textarea id="Info" cols="80" rows="8" runat="server"></textarea></td></tr>
				<tr><td>
					<input id="biaoqing1" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-1.gif"> <input id="biaoqing2" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-2.gif"> <input id="biaoqing3" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-3.gif"> <input id="biaoqing4" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-4.gif"> <input id="biaoqing5" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-5.gif"> <input id="biaoqing6" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-6.gif"> <input id="biaoqing7" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-7.gif"><br>
					<input id="biaoqing8" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-8.gif"> <input id="biaoqing9" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-9.gif"> <input id="biaoqing10" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-10.gif"> <input id="biaoqing11" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-11.gif"> <input id="biaoqing12" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-12.gif"> <input id="biaoqing13" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-13.gif"> <input id="biaoqing14" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-14.gif"></td></tr>
				<tr><td><input id="qianming_2" type="checkbox" runat="server">显示签名</td></tr>
				<tr><td align="center"><input id="Submit1" type="button" value="回复" runat="server"> <input id="Submit3" type="button" value="清除" runat="server"></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
