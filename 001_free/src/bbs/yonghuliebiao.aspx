<%@ Page language="c#" Codebehind="yonghuliebiao.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.yonghuliebiao" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员列表</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><b>会员列表</b></td><td align="right"><asp:Label id="shijian" runat="server"></asp:Label> <asp:Label id="time" runat="server"></asp:Label></td></tr>
			</table>
			<asp:DataGrid id="mydatagrid" runat="server" Width="760" HorizontalAlign="Center" AutoGenerateColumns="False" AllowPaging="True" PageSize="20"
				OnPageIndexChanged="ChangePage" DataKeyField="yonghuming">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:HyperLinkColumn DataNavigateUrlField="yonghuming" DataNavigateUrlFormatString="hyziliaochakan.aspx?UserId={0}" DataTextField="yonghuming" HeaderText="用户名"></asp:HyperLinkColumn>
					<asp:BoundColumn DataField="xingbie" HeaderText="性别"></asp:BoundColumn>
					<asp:BoundColumn DataField="dengji" HeaderText="等级"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="来自"><ItemTemplate><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "sheng").ToString()) %></ItemTemplate></asp:TemplateColumn>
					<asp:BoundColumn DataField="email" HeaderText="电子邮件"></asp:BoundColumn>
					<asp:BoundColumn DataField="qq" HeaderText="QQ"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
