<%@ Application Inherits="PRILEVEX.WebUI.MvcApplication" Language="C#" %>
