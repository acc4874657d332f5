<%@ Application Inherits="WebAuditReport.Global" Language="C#" %>
