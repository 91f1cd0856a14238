<%@ Page language="c#" Codebehind="admin_look.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.admin_lookhuiyuan" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="../admin/head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="../admin/foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员列表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p><b>会员列表</b></p>
			<asp:DataGrid id="mydatagrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanged="ChangePage" Width="100%" CellPadding="3">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="yonghuming" HeaderText="用户名"></asp:BoundColumn>
					<asp:BoundColumn DataField="xingbie" HeaderText="性别"></asp:BoundColumn>
					<asp:BoundColumn DataField="touxian" HeaderText="头衔"></asp:BoundColumn>
					<asp:BoundColumn DataField="jifen" HeaderText="积分"></asp:BoundColumn>
					<asp:BoundColumn DataField="wenzhangshu" HeaderText="文章数"></asp:BoundColumn>
					<asp:BoundColumn DataField="fatieshu" HeaderText="发帖数"></asp:BoundColumn>
					<asp:BoundColumn DataField="zhuceshijian" HeaderText="注册时间"></asp:BoundColumn>
					<asp:BoundColumn DataField="lastlogin" HeaderText="最后登录"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
