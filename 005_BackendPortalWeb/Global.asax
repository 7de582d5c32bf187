<%@ Application Inherits="BackendPortal.MvcApplication" Language="C#" %>
