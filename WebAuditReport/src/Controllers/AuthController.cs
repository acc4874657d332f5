/*
 * Signs the user out through WS-Federation. The session cookie is removed and the browser is sent
 * to the issuer's passive sign-out URL, or to the site root when no URL is built or an error
 * occurs.
 */
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.AuditCommon.Settings;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.I18n.Properties;
using Newtonsoft.Json;
using System;
using System.IdentityModel.Services;
using System.Security.Claims;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.Mvc;

namespace WebAuditReport.Controllers
{
    public class AuthController : Controller
    {
        public ActionResult SignOut()
        {
            try
            {
                WSFederationAuthenticationModule wsModule = FederatedAuthentication.WSFederationAuthenticationModule;

                if (Configuration.IsCloud || wsModule != null)
                {
                    // In cloud mode no realm is passed to the sign-out URL; otherwise the module's
                    // configured realm is passed.
                    var realm = Configuration.IsCloud ? null : wsModule.Realm;

                    var signoutUrl = WSFederationAuthenticationModule.GetFederationPassiveSignOutUrl(wsModule.Issuer, realm, null);
                    FederatedAuthentication.SessionAuthenticationModule?.DeleteSessionTokenCookie();

                    if (!string.IsNullOrEmpty(signoutUrl))
                    {
                        return Redirect(signoutUrl);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Don't do anything.
            }
            catch (Exception ex)
            {
                // Other failures are logged as a logout warning and then fall through to the home
                // redirect, as does a ThreadAbortException, which is swallowed unlogged.
                LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.WarnAuthenticationLogout, ex));
            }
            return Redirect("~/");
        }
    }
}
