<%@ Page language="c#" Codebehind="myzhuti.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.myzhuti" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>我的主题</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><b>我的主题</b> 共 <%=Session["nRecCount"]%> 个主题，每页 <%=Session["Record_Per_Page"]%> 个，第 <%=Session["npage"]%>/<%=Session["nPageCount"]%> 页</td><td align="right"><%=Session["fenye"]%></td></tr>
			</table>
			<table id="table_1" width="760" align="center" border="1" cellspacing="0" cellpadding="3" runat="server">
				<tr><th>状态</th><th>主题</th><th>作者</th><th>回复</th><th>最后回复</th></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
