<%@ Page language="c#" Codebehind="web_ShowOnline.aspx.cs" AutoEventWireup="false" Inherits="web_online.web_ShowOnline" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.01 Transitional//EN">
<html>
<head>
	<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	<title>在线用户</title>
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<h3>在线用户列表</h3>
		<asp:DataGrid id="myDatagrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" DataKeyField="id" CellPadding="3" BorderWidth="1">
			<HeaderStyle BackColor="#DDEEFF"></HeaderStyle>
			<Columns>
				<asp:BoundColumn DataField="username" HeaderText="用户名"></asp:BoundColumn>
				<asp:BoundColumn DataField="ip" HeaderText="IP 地址"></asp:BoundColumn>
				<asp:BoundColumn DataField="browser" HeaderText="操作系统"></asp:BoundColumn>
				<asp:BoundColumn DataField="browser" HeaderText="浏览器"></asp:BoundColumn>
				<asp:BoundColumn DataField="startime" HeaderText="来访时间"></asp:BoundColumn>
				<asp:BoundColumn DataField="lastimebk" HeaderText="最后活动"></asp:BoundColumn>
			</Columns>
		</asp:DataGrid>
		<p>第 <asp:Label id="lblCurrentIndex" runat="server"></asp:Label> 页 / 共 <asp:Label id="lblPageCount" runat="server"></asp:Label> 页，
			在线 <asp:Label id="lblTotalRec" runat="server"></asp:Label> 人，每页 <asp:Label id="lblPerPage" runat="server"></asp:Label> 人</p>
		<p><asp:LinkButton id="btnPrev" runat="server" CommandArgument="prev" OnClick="PagerButtonClick">上一页</asp:LinkButton>
			<asp:LinkButton id="btnNext" runat="server" CommandArgument="next" OnClick="PagerButtonClick">下一页</asp:LinkButton>
			<asp:CheckBox id="chkAllowPaging" runat="server" Text="分页显示" Checked="True" AutoPostBack="True"></asp:CheckBox></p>
	</form>
</body>
</html>
