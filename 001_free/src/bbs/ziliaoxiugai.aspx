<%@ Page language="c#" Codebehind="ziliaoxiugai.aspx.cs" AutoEventWireup="false" Inherits="free.bbs.ziliaoxiugai" %>
<%@ Register TagPrefix="uc1" TagName="head" Src="head.ascx" %>
<%@ Register TagPrefix="uc1" TagName="head2" Src="head2.ascx" %>
<%@ Register TagPrefix="uc1" TagName="foot" Src="foot.ascx" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
	<HEAD>
		<title>修改资料</title>
		<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
	</HEAD>
	<body>
		<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
			<uc1:head id="Head1" runat="server"></uc1:head>
			<uc1:head2 id="Head2" runat="server"></uc1:head2>
			<table align="center" border="0" cellpadding="4">
				<tr><td colspan="2" align="center"><b>修改资料</b></td></tr>
				<tr><td>用户名：</td><td><asp:TextBox id="yonghuming" runat="server" ReadOnly="True"></asp:TextBox></td></tr>
				<tr><td>头衔：</td><td><asp:DropDownList id="touxiang" runat="server"><asp:ListItem>新手上路</asp:ListItem><asp:ListItem>江湖新秀</asp:ListItem><asp:ListItem>江湖侠客</asp:ListItem><asp:ListItem>武林高手</asp:ListItem><asp:ListItem>一代宗师</asp:ListItem></asp:DropDownList></td></tr>
				<tr><td>头像：</td><td><asp:DropDownList id="face" runat="server"><asp:ListItem Value="face/000.GIF">头像一</asp:ListItem><asp:ListItem Value="face/001.GIF">头像二</asp:ListItem><asp:ListItem Value="face/002.GIF">头像三</asp:ListItem><asp:ListItem Value="face/003.GIF">头像四</asp:ListItem></asp:DropDownList></td></tr>
				<tr><td>生日：</td><td><asp:TextBox id="shengri" runat="server"></asp:TextBox>（如 1980-1-1）</td></tr>
				<tr><td>性别：</td><td><asp:RadioButtonList id="xingbie" runat="server" RepeatDirection="Horizontal"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:RadioButtonList></td></tr>
				<tr><td>来自：</td><td><asp:DropDownList id="d_sheng" runat="server" AutoPostBack="True"><asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem>湖南</asp:ListItem><asp:ListItem>西藏</asp:ListItem><asp:ListItem>甘肃</asp:ListItem><asp:ListItem>青海</asp:ListItem><asp:ListItem>内蒙古</asp:ListItem><asp:ListItem>宁夏</asp:ListItem><asp:ListItem>四川</asp:ListItem><asp:ListItem>云南</asp:ListItem><asp:ListItem>陕西</asp:ListItem><asp:ListItem>重庆</asp:ListItem><asp:ListItem>贵州</asp:ListItem><asp:ListItem>广西</asp:ListItem><asp:ListItem>海南</asp:ListItem><asp:ListItem>北京</asp:ListItem><asp:ListItem>河北</asp:ListItem><asp:ListItem>山西</asp:ListItem><asp:ListItem>河南</asp:ListItem><asp:ListItem>湖北</asp:ListItem><asp:ListItem>广东</asp:ListItem><asp:ListItem>澳门</asp:ListItem><asp:ListItem>黑龙江</asp:ListItem><asp:ListItem>吉林</asp:ListItem><asp:ListItem>辽宁</asp:ListItem><asp:ListItem>天津</asp:ListItem><asp:ListItem>山东</asp:ListItem><asp:ListItem>江苏</asp:ListItem><asp:ListItem>安徽</asp:ListItem><asp:ListItem>江西</asp:ListItem><asp:ListItem>福建</asp:ListItem><asp:ListItem>香港</asp:ListItem><asp:ListItem>上海</asp:ListItem><asp:ListItem>浙江</asp:ListItem><asp:ListItem>台湾</asp:ListItem></asp:DropDownList>
					<asp:DropDownList id="d_shi" runat="server"></asp:DropDownList></td></tr>
				<tr><td>职业：</td><td><asp:DropDownList id="zhiye" runat="server"><asp:ListItem>学生</asp:ListItem><asp:ListItem>教师</asp:ListItem><asp:ListItem>程序员</asp:ListItem><asp:ListItem>工程师</asp:ListItem><asp:ListItem>公务员</asp:ListItem><asp:ListItem>自由职业</asp:ListItem><asp:ListItem>其他</asp:ListItem></asp:DropDownList></td></tr>
				<tr><td>密码提示问题：</td><td><asp:TextBox id="TextBox1" runat="server"></asp:TextBox></td></tr>
				<tr><td>提示问题答案：</td><td><asp:TextBox id="TextBox2" runat="server"></asp:TextBox></td></tr>
				<tr><td>签名：</td><td><asp:TextBox id="qianming" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox></td></tr>
				<tr><td>签名图片：</td><td><input id="File1" type="file" runat="server">（不超过50K）</td></tr>
				<tr><td colspan="2" align="center"><asp:Button id="Button1" runat="server" Text="修改"></asp:Button></td></tr>
			</table>
			<uc1:foot id="Foot1" runat="server"></uc1:foot>
		</form>
	</body>
</HTML>
