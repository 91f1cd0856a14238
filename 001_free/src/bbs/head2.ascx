<%@ Control Language="c#" AutoEventWireup="false" Codebehind="head2.ascx.cs" Inherits="free.bbs.head2" %>
<table width="100%" border="0" cellpadding="2" bgcolor="#f3f7fc">
	<tr>
		<td><a href="kongzhiye.aspx?xiaoxi_page=1&amp;wenzhang_page=1">控制面板</a> | <a href="ziliaoxiugai.aspx">修改资料</a>
			| <a href="../lianxiziliao.aspx">联系资料</a> | <a href="mimaxiugai.aspx">修改密码</a>
			| <a href="shoujianxiang.aspx">收件箱</a> | <a href="../xinxi.aspx">发件箱</a> | <a href="xinxifasong.aspx">发送短消息</a>
			| <a href="goodfriend.aspx">好友</a> | <a href="dizhibao.aspx">地址簿</a> | <a href="fabiaowenzhang.aspx">发表文章</a>
			| <asp:HyperLink id="myzhuti" runat="server">我的主题</asp:HyperLink> | <asp:HyperLink id="myhuifu" runat="server">我的回复</asp:HyperLink></td>
	</tr>
</table>
