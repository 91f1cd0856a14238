<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head1.ascx.cs" Inherits="free.bbs.head1" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#f3f7fc">
	<tr>
		<td>当前版块：<b><%=Session["leibie"]%></b></td>
		<td align="right">版主：<%=Session["name"]%><%=Session["name1"]%><%=Session["name2"]%><%=Session["name3"]%><%=Session["name4"]%></td>
	</tr>
</table>
