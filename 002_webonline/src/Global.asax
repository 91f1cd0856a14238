<%@ Application Codebehind="global.asax.cs" Inherits="web_online.Global" %>
