<%@ Control Language="c#" AutoEventWireup="false" Codebehind="foot.ascx.cs" Inherits="free.bbs.foot" %>
<table width="100%" border="0" cellpadding="4"><tr><td align="center"><font size="2" color="gray">海纳百川论坛</font></td></tr></table>
