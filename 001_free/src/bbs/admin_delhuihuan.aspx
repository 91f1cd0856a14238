<%@ Page language="c#" Codebehind="admin_delhuihuan.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.admin_delhuihuan" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="../admin/head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="../admin/foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>会员管理</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<p><b>会员管理</b> <font color="red"><%=Session["chuli"]%></font></p>
			<p>任命版主：用户名 <asp:TextBox id="name1" runat="server"></asp:TextBox>
				版块 <asp:DropDownList id="bankuai" runat="server"></asp:DropDownList>
				<asp:Button id="Button1" runat="server" Text="升级为版主"></asp:Button></p>
			<p>删除会员：用户名 <asp:TextBox id="huiyuanming" runat="server"></asp:TextBox>
				<input id="Submit1" type="button" value="删除" runat="server"></p>
			<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%" CellPadding="3">
				<HeaderStyle BackColor="#e8f0fb"></HeaderStyle>
				<PagerStyle Mode="NumericPages"></PagerStyle>
				<Columns>
					<asp:EditCommandColumn EditText="修改等级" UpdateText="保存" CancelText="取消"></asp:EditCommandColumn>
					<asp:BoundColumn DataField="yonghuming" HeaderText="用户名" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="xingbie" HeaderText="性别" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="dengji" HeaderText="等级"></asp:BoundColumn>
					<asp:BoundColumn DataField="jifen" HeaderText="积分" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="wenzhangshu" HeaderText="文章数" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="fatieshu" HeaderText="发帖数" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="jinqian" HeaderText="金钱" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="meili" HeaderText="魅力" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="zhuceshijian" HeaderText="注册时间" ReadOnly="True"></asp:BoundColumn>
					<asp:BoundColumn DataField="lastlogin" HeaderText="最后登录" ReadOnly="True"></asp:BoundColumn>
				</Columns>
			</asp:DataGrid>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
