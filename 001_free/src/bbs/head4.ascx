<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head4.ascx.cs" Inherits="free.bbs.head4" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
	<tr><td><a href="default.aspx">论坛首页</a> | <a href="yonghuzhuce.aspx">会员分布</a> | <a href="state/jinritieshu.aspx">今日帖数</a>
		| <a href="state/jinrizhuti.aspx">今日主题</a> | <a href="state/zongtie.aspx">总帖数</a> | <a href="state/zongzhuti.aspx">总主题</a></td></tr>
</table>
