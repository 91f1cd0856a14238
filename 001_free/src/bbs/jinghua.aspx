<%@ Page language="c#" Codebehind="jinghua.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.jinghua" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>精华区</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><b>精华区</b></td><td align="right">今天是 <asp:Label id="shijian" runat="server"></asp:Label> <asp:Label id="time" runat="server"></asp:Label></td></tr>
			</table>
			<asp:DataGrid id="mydatagrid" runat="server" Width="760" HorizontalAlign="Center" CellPadding="3" AutoGenerateColumns="False" AllowPaging="True" OnPageIndexChanged="ChangePage">
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="主题"><ItemTemplate><a href='huifu.aspx?ancestor_id=<%# DataBinder.Eval(Container.DataItem,"ancestor_id") %>&amp;post_id=<%# DataBinder.Eval(Container.DataItem,"postid") %>&amp;Page=1'><%# DataBinder.Eval(Container.DataItem,"zhuti") %></a></ItemTemplate></asp:TemplateColumn>
					<asp:BoundColumn DataField="yonghuming" HeaderText="作者"></asp:BoundColumn>
					<asp:BoundColumn DataField="neirong" HeaderText="版块"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
