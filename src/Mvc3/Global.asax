<%@ Application Inherits="Mvc3.MvcApplication" Language="C#" %>
