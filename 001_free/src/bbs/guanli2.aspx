<%@ Page language="c#" Codebehind="guanli2.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.guanli2" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>版主管理：本版回复</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p><b><asp:Literal id="l_1" runat="server"></asp:Literal></b> | 本版回复管理 | <a href='guanli.aspx?ancestor_id=<%=Server.UrlEncode(Request.Params["ancestor_id"])%>'>主题管理</a></p>
			<p>回复时间
				<asp:DropDownList id="d_2" runat="server">
					<asp:ListItem>等于</asp:ListItem>
					<asp:ListItem>大于等于</asp:ListItem>
					<asp:ListItem>小于等于</asp:ListItem>
					<asp:ListItem>大于</asp:ListItem>
					<asp:ListItem>小于</asp:ListItem>
				</asp:DropDownList>
				<asp:TextBox id="t_1" runat="server"></asp:TextBox>（如 2005-2-9，留空列出全部）
				<asp:Button id="Button1" runat="server" Text="搜索"></asp:Button></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="huifu_id" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="huifu_id" HeaderText="编号"></asp:BoundColumn>
					<asp:BoundColumn DataField="neirong" HeaderText="回复内容"></asp:BoundColumn>
					<asp:BoundColumn DataField="yonghuming" HeaderText="回复人"></asp:BoundColumn>
					<asp:BoundColumn DataField="shijian" HeaderText="回复时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}"></asp:BoundColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
