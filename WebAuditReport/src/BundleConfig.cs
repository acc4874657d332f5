/*
 * Builds the script and style bundles that pages request by virtual path. The site script bundle
 * adds the app-picker script only when Configuration.IsCloud is true, and then the shared engine
 * library and site script. The app bundles take every built chunk file by wildcard, then the main
 * file. A separate style bundle holds the font and site sheets.
 */
using System.Web;
using System.Web.Optimization;
using Obnevio.AuditAnalytics.AuditCommon.Settings;

namespace WebAuditReport
{
    public static class BundleConfig
    {
        // For more information on Bundling, visit https://go.microsoft.com/fwlink/?LinkId=301862
        public static void RegisterBundles(BundleCollection bundles)
        {
            var mainBundle = new ScriptBundle("~/bundles/site");
            // The cloud-only script is added before the common files are included, so in cloud
            // mode it is listed first in the site bundle.
            if (Configuration.IsCloud)
            {
                mainBundle.Include(
                    "~/Scripts/app-picker.js"
                );
            }
            bundles.Add(mainBundle.Include(
                    "~/Scripts/Shared/AnalyticsEngine/analyticsEngineLib.js",
                    "~/Scripts/site.js"
                    ) 
                    );

            // Baseline bundles
            var appjs = new ScriptBundle("~/bundles/app");
            // The wildcard matches whatever chunk files exist under dist/js, so new build chunks
            // need no change here; main.js is included after them.
            appjs.Include("~/dist/js/*.chunk.js");
            appjs.Include("~/dist/js/main.js");
            bundles.Add(appjs);

            var appcss = new StyleBundle("~/Content/app");
            appcss.Include("~/dist/css/*.chunk.css");
            appcss.Include("~/dist/css/main.css");
            bundles.Add(appcss);

            // Default Site Css
            bundles.Add(new StyleBundle("~/Content/site").Include(
                    "~/Content/OpenSans.css",
                    "~/Content/Site.css")
                );
        }
    }
}
