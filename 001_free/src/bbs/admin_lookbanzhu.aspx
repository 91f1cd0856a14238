<%@ Page language="c#" Codebehind="admin_lookbanzhu.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.admin_lookbanzhu" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="../admin/head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="../admin/foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>版主管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p><b>版主管理</b> <font color="red"><%=Session["jieguo"]%><%=Session["chuli"]%></font></p>
			<asp:DataGrid id="mydatagrid" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanged="ChangePage" Width="100%" CellPadding="3">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="neirong" HeaderText="版块"></asp:BoundColumn>
					<asp:BoundColumn DataField="banzhu" HeaderText="版主1"></asp:BoundColumn>
					<asp:BoundColumn DataField="banzhu1" HeaderText="版主2"></asp:BoundColumn>
					<asp:BoundColumn DataField="banzhu2" HeaderText="版主3"></asp:BoundColumn>
					<asp:BoundColumn DataField="banzhu3" HeaderText="版主4"></asp:BoundColumn>
					<asp:BoundColumn DataField="banzhu4" HeaderText="版主5"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<p>任命版主：用户名 <asp:TextBox id="name1" runat="server"></asp:TextBox>
				版块 <asp:DropDownList id="bankuai" runat="server"></asp:DropDownList>
				位置 <asp:DropDownList id="jiebie" runat="server">
					<asp:ListItem Value="1">版主1</asp:ListItem>
					<asp:ListItem Value="2">版主2</asp:ListItem>
					<asp:ListItem Value="3">版主3</asp:ListItem>
					<asp:ListItem Value="4">版主4</asp:ListItem>
					<asp:ListItem Value="5">版主5</asp:ListItem>
				</asp:DropDownList>
				<asp:Button id="Button2" runat="server" Text="任命"></asp:Button></p>
			<p>撤销版主：用户名 <asp:TextBox id="name" runat="server"></asp:TextBox>
				版块 <asp:DropDownList id="mokuai" runat="server"></asp:DropDownList>
				位置 <asp:DropDownList id="jibie1" runat="server">
					<asp:ListItem Value="1">版主1</asp:ListItem>
					<asp:ListItem Value="2">版主2</asp:ListItem>
					<asp:ListItem Value="3">版主3</asp:ListItem>
					<asp:ListItem Value="4">版主4</asp:ListItem>
					<asp:ListItem Value="5">版主5</asp:ListItem>
				</asp:DropDownList>
				<asp:Button id="Button1" runat="server" Text="撤销"></asp:Button></p>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
