using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace Obnevio.AuditAnalytics.ReportService
{
    public static class Program
    {
        /// <summary>
        /// Settings come from the command line, e.g. --ConfigFolder &lt;folder&gt; --urls http://127.0.0.1:5002
        /// </summary>
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<Startup>());
    }
}
