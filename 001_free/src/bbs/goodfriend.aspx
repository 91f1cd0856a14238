<%@ Page language="c#" Codebehind="goodfriend.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.goodfriend" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>我的好友</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<p align="center"><b>我的好友</b></p>
			<asp:DataGrid id="DataGrid1" runat="server" Width="100%" AutoGenerateColumns="False" AllowPaging="True" PageSize="10"
				OnPageIndexChanged="Page_Changed">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:BoundColumn DataField="yonghuming" HeaderText="用户名"></asp:BoundColumn>
					<asp:BoundColumn DataField="xingbie" HeaderText="性别"></asp:BoundColumn>
					<asp:BoundColumn DataField="chushengriqi" HeaderText="出生日期" DataFormatString="{0:yyyy-MM-dd}"></asp:BoundColumn>
					<asp:BoundColumn DataField="qq" HeaderText="QQ"></asp:BoundColumn>
					<asp:BoundColumn DataField="dianhua" HeaderText="电话"></asp:BoundColumn>
					<asp:BoundColumn DataField="email" HeaderText="电子邮件"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<table align="center" border="0" cellpadding="4">
				<tr><td>添加好友：</td><td><asp:TextBox id="name" runat="server"></asp:TextBox> <input id="Button1" type="button" value="添加" runat="server"></td></tr>
				<tr><td>删除好友：</td><td><asp:TextBox id="name1" runat="server"></asp:TextBox> <input id="Button2" type="button" value="删除" runat="server"></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
