<%@ Application Codebehind="LANRARO/Global.asax.cs" Inherits="LANRARO.Global" %>
