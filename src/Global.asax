<%@ Application Codebehind="Global.asax.cs" Inherits="EAD_Project_Bootstrap.MvcApplication" Language="C#" %>
