<%@ Page language="c#" Codebehind="fatiepaihang.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.fatiepaihang" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发帖排行</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><b>发帖排行</b></td><td align="right">今天是 <asp:Label id="shijian" runat="server"></asp:Label> <asp:Label id="time" runat="server"></asp:Label></td></tr>
			</table>
			<asp:DataGrid id="mydatagrid" runat="server" Width="760" HorizontalAlign="Center" CellPadding="3" AutoGenerateColumns="False" AllowPaging="True" OnPageIndexChanged="ChangePage">
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="yonghuming" HeaderText="会员"></asp:BoundColumn>
					<asp:BoundColumn DataField="dengji" HeaderText="等级"></asp:BoundColumn>
					<asp:BoundColumn DataField="fatieshu" HeaderText="发帖数"></asp:BoundColumn>
					<asp:BoundColumn DataField="qq" HeaderText="QQ"></asp:BoundColumn>
					<asp:BoundColumn DataField="email" HeaderText="电子邮件"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
