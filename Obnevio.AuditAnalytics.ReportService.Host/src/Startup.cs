using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Obnevio.AuditAnalytics.TrusteeService;
using UserDirectory;

namespace Obnevio.AuditAnalytics.ReportService
{
    /// <summary>
    /// The report service's own endpoints plus the report-template and trustee endpoints of the
    /// shared libraries, all answering an audit fault with its resource; trustees come from the user
    /// directory.
    /// </summary>
    public class Startup : ServiceStartup
    {
        public Startup(IConfiguration configuration) : base(configuration) { }

        public override void ConfigureServices(IServiceCollection services)
        {
            base.ConfigureServices(services);
            var directory = new FileUserDirectory();
            services.AddSingleton<ITrusteeService>(directory);
            services.AddSingleton<ITrusteeAutoComplete>(directory);
            services.AddControllers(options => options.Filters.Add(new ReportTemplateService.Controllers.AuditFaultAttribute()))
                .AddNewtonsoftJson()
                .AddApplicationPart(typeof(ReportTemplateService.Controllers.ReportTemplateController).Assembly)
                .AddApplicationPart(typeof(TrusteeService.Controllers.TrusteeController).Assembly);
        }

        public void Configure(IApplicationBuilder app)
        {
            app.UseRouting();
            app.UseEndpoints(endpoints => endpoints.MapControllers());
        }
    }
}
