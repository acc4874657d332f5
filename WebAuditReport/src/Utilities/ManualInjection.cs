/*
 * Creates the remote service clients from one report service endpoint and exposes them as static
 * properties. Init must run before any property is read or a template service is requested, since
 * until then the properties are null and the endpoint is unset. Each client targets its own
 * relative path under the endpoint. Template service clients are created per caller so that each
 * request carries that caller's customer, user id and user name headers.
 */
using System;
using Obnevio.AuditAnalytics.ApiConnector;
using Obnevio.AuditAnalytics.AuditCommon;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.ProfileManager;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.TrusteeService;
using ConfigurationSettings = Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport.Utilities
{
    public static class ManualInjection
    {
        private static Uri ReportServiceEndpoint { get; set; }

        #region Public facing methods

        /// <summary>
        /// This method should be called only when window service mode is chosen.
        /// </summary>
        public static void Init(Uri reportServiceEndpoint)
        {
            // do not initialize if already done so
            if (ReportServiceEndpoint != null)
            {
                // Only the first call takes effect; later calls keep the existing endpoint and
                // clients even when given a different endpoint.
                return;
            }
            ReportServiceEndpoint = reportServiceEndpoint;
            ProfileManager = Obnevio.AuditAnalytics.ProfileManager.RemoteClient.CreateNoDiInstance(reportServiceEndpoint, "api/v1/");
            ReportService = Obnevio.AuditAnalytics.ReportService.RemoteClient.CreateNoDiInstance(reportServiceEndpoint, "api/v1/report-service/", ConfigurationSettings.Configuration.ServiceRequestTimeout);
            ExportService = Obnevio.AuditAnalytics.ReportService.RemoteExportClient.CreateNoDiInstance(reportServiceEndpoint, "api/v1/report-service/", ConfigurationSettings.Configuration.ServiceRequestTimeout);
            // One trustee client instance serves both the trustee and the auto-complete
            // interfaces.
            var trusteeClient = Obnevio.AuditAnalytics.TrusteeService.TrusteeServiceClient.CreateNoDiInstance(reportServiceEndpoint, "api/v1/trustee/");
            TrusteeService = trusteeClient;
            AcsTrusteeAutoCompleteService = trusteeClient;
        }
        #endregion

        #region remote service instances that are not created by importing the service through RDS
        public static IProfileManager ProfileManager { get; private set; }

        public static IReportService ReportService { get; private set; }

        public static IExportService ExportService { get; private set; }

        public static ITrusteeService TrusteeService { get; private set; }

        public static ITrusteeAutoComplete AcsTrusteeAutoCompleteService { get; private set; }

        public static IReportTemplateService GetReportTemplateService(IClaimsReader claimsReader)
        {
            return GetReportTemplateService(claimsReader.CustomerId, claimsReader.Id, claimsReader.Name);
        }

        public static IReportTemplateService GetReportTemplateService(string customerId, string userId, string username)
        {
            // A new client is created on every call, using the endpoint stored by Init.
            var tplService = Obnevio.AuditAnalytics.ReportTemplateService.RemoteClient.CreateNoDiInstance(ReportServiceEndpoint, "api/v1/report-template/");
            // The handler captures the given identity values and adds them as headers to each
            // request this client sends.
            tplService.PreRequest += (sender, e) =>
            {
                e.Request.Headers.Add("x-lfat-customer", customerId);
                e.Request.Headers.Add("x-lfat-userId", userId);
                e.Request.Headers.Add("x-lfat-username", username);
            };
            return tplService;
        }
        #endregion
    }
}
