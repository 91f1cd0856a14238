<%@ Page language="c#" Codebehind="fatiezi.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.fatiezi" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head1" Src="head1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>发表新主题</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head1 id="Head11" runat="server"></uc1:head1>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>发表新主题</b></td></tr>
				<tr><td>用户名：</td><td><asp:TextBox id="yonghuming" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>主　题：</td><td><select id="select1" runat="server"><option value="" selected>无</option><option>原创</option><option>转帖</option><option>求助</option><option>讨论</option></select>
					<asp:TextBox id="zhuti" runat="server" Columns="50"></asp:TextBox></td></tr>
				<tr><td valign="top">内　容：</td><td><textarea id="Info" cols="60" rows="10" runat="server"></textarea></td></tr>
				<tr><td valign="top">表　情：</td><td>
					<input id="biaoqing1" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-1.gif"> <input id="biaoqing2" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-2.gif"> <input id="biaoqing3" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-3.gif"> <input id="biaoqing4" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-4.gif"> <input id="biaoqing5" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-5.gif"> <input id="biaoqing6" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-6.gif"> <input id="biaoqing7" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-7.gif"><br>
					<input id="biaoqing8" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-8.gif"> <input id="biaoqing9" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-9.gif"> <input id="biaoqing10" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-10.gif"> <input id="biaoqing11" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-11.gif"> <input id="biaoqing12" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-12.gif"> <input id="biaoqing13" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-13.gif"> <input id="biaoqing14" type="radio" name="biaoqing" runat="server"><img src="./emotion/emotion-14.gif"></td></tr>
				<tr><td>附　件：</td><td><input id="fileup" type="file" runat="server"> <input id="Submit2" type="button" value="上传" runat="server">（不超过300K）</td></tr>
				<tr><td></td><td><asp:CheckBox id="qianming" runat="server" Text="显示签名"></asp:CheckBox></td></tr>
				<tr><td colspan="2" align="center"><input id="Submit1" type="button" value="发表" runat="server">
					<asp:Button id="Button2" runat="server" Text="清除"></asp:Button></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
