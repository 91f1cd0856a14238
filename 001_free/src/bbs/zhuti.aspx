<%@ Page language="c#" Codebehind="zhuti.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.zhuti" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head1" Src="head1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title><%=Session["leibie"]%></title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head1 id="Head11" runat="server"></uc1:head1>
			<table width="760" align="center" border="0" cellpadding="3">
				<tr><td><a id="fatie" target="_blank" runat="server">发表新主题</a>&nbsp;&nbsp;<a id="guanli" runat="server">版主管理</a></td><td align="right"><%=Session["fenye"]%></td></tr>
			</table>
			<table id="table_1" width="760" align="center" border="1" cellspacing="0" cellpadding="3" runat="server">
				<tr><th>主题</th><th width="120">作者</th><th width="50">回复</th><th width="50">人气</th><th width="160">发表时间</th></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
