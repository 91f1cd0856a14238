<%@ Page language="c#" Codebehind="shoujianxiang.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.shoujianxiang" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>收件箱</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<p align="center"><b>收件箱</b></p>
			<asp:DataGrid id="DataGrid1" runat="server" Width="100%" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
				OnPageIndexChanged="Page_changed" DataKeyField="xiaoxi_id">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:TemplateColumn HeaderText="主题">
						<ItemTemplate><a href="chakanxiaoxi.aspx?id=<%# DataBinder.Eval(Container.DataItem,"xiaoxi_id") %>" target="_blank"><%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem,"zhuti").ToString()) %></a></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="faqiren" HeaderText="发送人"></asp:BoundColumn>
					<asp:BoundColumn DataField="shijian" HeaderText="时间"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
