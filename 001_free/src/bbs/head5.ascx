<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head5.ascx.cs" Inherits="free.bbs.head5" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
	<tr><td><a href="default.aspx">论坛首页</a> | <a href="sousuo.aspx">搜索</a> | <a href="what_can_i_do.aspx">我能做什么</a></td></tr>
</table>
