using Microsoft.Extensions.DependencyInjection;
using System;

namespace Obnevio.AuditAnalytics.ReportTemplateService
{
    public sealed class ReportTemplateOptions
    {
        public bool IsCloud { get; set; }

        public bool IsCloudDev { get; set; }

        /// <summary>
        /// "Local" keeps reports under DataFolder; the cloud stores are not part of this build.
        /// </summary>
        public string ReportStore { get; set; }

        public string DataFolder { get; set; }

        public DbStoreOptions DbStore { get; set; }
    }

    /// <summary>
    /// Settings of the cloud report table.
    /// </summary>
    public sealed class DbStoreOptions
    {
        public bool CloudMode { get; set; }

        public bool IsCloudDev { get; set; }

        public string VpcId { get; set; }

        public string TableName { get; set; }
    }

    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// The store the report-template controller serves.
        /// </summary>
        public static IServiceCollection AddReportAccessor(this IServiceCollection services, ReportTemplateOptions options)
        {
            return services.AddSingleton(CreateStore(options));
        }

        /// <summary>
        /// IReportTemplateManagement for the import service's report jobs.
        /// </summary>
        public static IServiceCollection AddReportManagement(this IServiceCollection services, ReportTemplateOptions options)
        {
            return services.AddSingleton<IReportTemplateManagement>(CreateStore(options));
        }

        /// <summary>
        /// Only the local store exists here, so cloud mode is refused.
        /// </summary>
        private static ReportTemplateManager CreateStore(ReportTemplateOptions options)
        {
            if (options.IsCloud)
            {
                throw new NotSupportedException($"The report store '{options.ReportStore}' is not available; only the local store is.");
            }
            return new ReportTemplateManager(options.DataFolder);
        }
    }
}
