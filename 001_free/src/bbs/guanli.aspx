<%@ Page language="c#" Codebehind="guanli.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.guanli" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>版主管理：主题</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p><b>版块管理：<%=Session["leibie"]%></b> | 主题管理 | <asp:LinkButton id="LinkButton5" runat="server">回复管理</asp:LinkButton></p>
			<p>发表时间
				<asp:DropDownList id="d_2" runat="server">
					<asp:ListItem>等于</asp:ListItem>
					<asp:ListItem>大于等于</asp:ListItem>
					<asp:ListItem>小于等于</asp:ListItem>
					<asp:ListItem>大于</asp:ListItem>
					<asp:ListItem>小于</asp:ListItem>
				</asp:DropDownList>
				<asp:TextBox id="t_1" runat="server"></asp:TextBox>（如 2005-2-9，留空列出全部）
				<asp:Button id="Button1" runat="server" Text="搜索"></asp:Button></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="postid" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="postid" HeaderText="编号"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="主题">
						<ItemTemplate><a href='huifu.aspx?post_id=<%# DataBinder.Eval(Container.DataItem,"postid") %>&amp;ancestor_id=<%# Server.UrlEncode(Request.Params["ancestor_id"]) %>' target="_blank"><%# DataBinder.Eval(Container.DataItem,"zhuti") %></a></ItemTemplate>
					</asp:TemplateColumn>
					<asp:BoundColumn DataField="shijian" HeaderText="发表时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}"></asp:BoundColumn>
					<asp:BoundColumn DataField="attachfile" HeaderText="附件"></asp:BoundColumn>
					<asp:TemplateColumn HeaderText="操作">
						<ItemTemplate><a href='guanli1.aspx?ancestor_id=<%# Server.UrlEncode(Request.Params["ancestor_id"]) %>&amp;post_id=<%# DataBinder.Eval(Container.DataItem,"postid") %>'>回复</a>
							<a href='pingding.aspx?ancestor_id=<%# Server.UrlEncode(Request.Params["ancestor_id"]) %>&amp;post_id=<%# DataBinder.Eval(Container.DataItem,"postid") %>' target="_blank">评定</a></ItemTemplate>
					</asp:TemplateColumn>
					<asp:ButtonColumn Text="删除" CommandName="Delete"></asp:ButtonColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
