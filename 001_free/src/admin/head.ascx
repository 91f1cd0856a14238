<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head.ascx.cs" Inherits="free.admin.head" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
	<tr><td><b>论坛后台管理</b> | <a href="../admin/default.aspx">管理首页</a> | <a href="../bbs/default.aspx">论坛首页</a></td></tr>
</table>
