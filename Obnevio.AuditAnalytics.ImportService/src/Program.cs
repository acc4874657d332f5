using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Controllers;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Obnevio.AuditAnalytics.ImportService;

/// <summary>
/// The import service's services, its controllers with Newtonsoft JSON (reading data sources by their
/// type) answering an audit fault with its resource, and the importer run with the host.
/// </summary>
public sealed class Startup : ServiceStartup
{
    public Startup(IConfiguration configuration) : base(configuration)
    {
    }

    public override void ConfigureServices(IServiceCollection serviceCollection)
    {
        base.ConfigureServices(serviceCollection);
        serviceCollection.AddControllers(options => options.Filters.Add(new AuditFaultAttribute())).AddNewtonsoftJson(options => options.SerializerSettings.Converters.Add(new DataSourceConverter()));
        serviceCollection.AddHostedService(provider => provider.GetRequiredService<AuditImporterService>());
    }
}

/// <summary>
/// Started as: Obnevio.AuditAnalytics.ImportService --ConfigFolder &lt;folder&gt; --urls http://127.0.0.1:&lt;port&gt;
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Build(args).Run();
    }

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ApplicationName = typeof(Program).Assembly.GetName().Name });
        new Startup(builder.Configuration).ConfigureServices(builder.Services);
        var app = builder.Build();
        app.MapControllers();
        return app;
    }
}
