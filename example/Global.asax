<%@ Application Inherits="Quatemex.Example.MvcApplication" Language="C#" %>
