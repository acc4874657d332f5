// Stand-in for WIF's System.IdentityModel.Services (not on Mono): the WS-Federation and session modules the site signs out with, found among the site's HTTP modules.
using System.Configuration;
using System.Linq;
using System.Web;

namespace System.IdentityModel.Services
{
    public static class FederatedAuthentication
    {
        /// <summary>The module registered in web.config, else null.</summary>
        public static WSFederationAuthenticationModule WSFederationAuthenticationModule => GetModule<WSFederationAuthenticationModule>();

        public static SessionAuthenticationModule SessionAuthenticationModule => GetModule<SessionAuthenticationModule>();

        private static T GetModule<T>() where T : class, IHttpModule
        {
            var modules = HttpContext.Current?.ApplicationInstance?.Modules;
            return modules?.AllKeys.Select(k => modules[k]).OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>Keeps the signed-in session in a cookie.</summary>
    public class SessionAuthenticationModule : IHttpModule
    {
        public const string CookieName = "FedAuth";

        public void Init(HttpApplication context) { }

        public void Dispose() { }

        public void DeleteSessionTokenCookie()
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(CookieName, string.Empty) { Expires = DateTime.UtcNow.AddYears(-1) });
        }
    }

    /// <summary>Signs users in and out at an identity provider (its issuer), for this site (its realm).</summary>
    public class WSFederationAuthenticationModule : IHttpModule
    {
        /// <summary>From appSettings "wsfed:Issuer" and "wsfed:Realm".</summary>
        public string Issuer { get; set; } = ConfigurationManager.AppSettings["wsfed:Issuer"];

        public string Realm { get; set; } = ConfigurationManager.AppSettings["wsfed:Realm"];

        public void Init(HttpApplication context) { }

        public void Dispose() { }

        /// <summary>The issuer's passive sign-out address; null without an issuer.</summary>
        public static string GetFederationPassiveSignOutUrl(string issuer, string signOutReply, string signOutQueryString)
        {
            if (string.IsNullOrEmpty(issuer))
            {
                return null;
            }
            var url = issuer + (issuer.Contains("?") ? "&" : "?") + "wa=wsignout1.0";
            if (!string.IsNullOrEmpty(signOutReply))
            {
                url += "&wreply=" + HttpUtility.UrlEncode(signOutReply);
            }
            if (!string.IsNullOrEmpty(signOutQueryString))
            {
                url += "&" + signOutQueryString;
            }
            return url;
        }

        /// <summary>Ends the local session and sends the user to the given site page.</summary>
        public void SignOut(string redirectUrl)
        {
            FederatedAuthentication.SessionAuthenticationModule?.DeleteSessionTokenCookie();
            HttpContext.Current.Response.Redirect(redirectUrl, false);
        }
    }
}
