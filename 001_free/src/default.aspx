<%@ Page language="c#" %>
<% Response.Redirect("bbs/default.aspx"); %>
