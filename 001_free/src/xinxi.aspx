<%@ Page language="c#" Codebehind="xinxi.aspx.cs" AutoEventWireup="false" Inherits="free.xinxi" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发件箱</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
				<tr><td><a href="bbs/default.aspx">论坛首页</a> | <a href="bbs/kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1">控制面板</a>
					| <a href="bbs/shoujianxiang.aspx">收件箱</a> | <a href="bbs/xinxifasong.aspx">发送短消息</a></td></tr>
			</table>
			<p align="center"><b>发件箱</b></p>
			<asp:DataGrid id="DataGrid1" runat="server" Width="100%" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
				OnPageIndexChanged="Page_Changed" DataKeyField="xiaoxi_id">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="zhuti" HeaderText="主题"></asp:BoundColumn>
					<asp:BoundColumn DataField="jieshoufang" HeaderText="接收人"></asp:BoundColumn>
					<asp:BoundColumn DataField="shijian" HeaderText="时间"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
		</form>
	</body>
</HTML>
