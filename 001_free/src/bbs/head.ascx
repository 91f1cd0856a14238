<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head.ascx.cs" Inherits="free.bbs.head" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#e8f0fb">
	<tr>
		<td><a href="default.aspx">论坛首页</a> | <a href="zhuce2.aspx">注册</a> | <a id="denglu" href="denglu.aspx" runat="server">登录</a>
			| <a id="kongzhimianban" href="kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1" runat="server">控制面板</a>
			| <a href="yonghuliebiao.aspx">会员列表</a> | <a href="jinghua.aspx">精华区</a> | <a href="remenhuati.aspx">热门话题</a>
			| <a href="fatiepaihang.aspx">发帖排行</a> | <a href="zhaohuimima.aspx">找回密码</a>
			| <asp:LinkButton id="dengchu" runat="server">退出</asp:LinkButton></td>
		<td align="right">当前用户：<asp:Label id="Label1" runat="server"></asp:Label></td>
	</tr>
</table>
