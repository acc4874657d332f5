<%@ Application Codebehind="Global.asax.cs" Inherits="Obnevio.AuditAnalytics.WebAuditConfig.Global" Language="C#" %>
