/*
 * Picks a certificate from the MSI session properties, checks that it allows TLS server
 * authentication, reads the first DNS name from its Subject Alternative Name extension, and writes
 * that name as the Hostname appSetting into two web.config files. UpdateHostname drives the flow:
 * it gets the certificate from the machine store through RetrieveCert or loads it from a file,
 * then calls Validate, then RetrieveHostname, and finally UpdateHostnameInWebConfig, once for the
 * report site and once for the configuration site. The helpers share no state and work only on
 * their arguments.
 */
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Xml.XPath;

namespace AuditAnalytics.CustomActions
{
    public static class Certificate
    {
        /// <summary>
        /// Update hostname for both ViewReport and ConfigurationSite based on information in the cerfication.
        /// </summary>
        /// <param name="session">MSI installer session.</param>
        /// <returns></returns>
        [CustomAction]
        public static ActionResult UpdateHostname(Session session)
        {
            session.Log(">>Begin Update Hostname");
            // Find the cert to parse from the session properties.
            X509Certificate2 cert = null;
            // Sources are tried in this order: a selected store thumbprint, then a certificate
            // file, then the thumbprint of an already bound certificate. The first non-empty
            // property wins and the later ones are ignored.
            string certHash = session["SELECTEDCERTHASH"];
            string certFile = session["SELECTEDCERTPATH"];
            string boundedHash = session["USEBOUNDCERTHASH"];
            if (!string.IsNullOrEmpty(certHash))
            {
                session.Log("Selected certificate hash: " + certHash);
                cert = RetrieveCert(certHash);
                if (cert == null)
                {
                    session.Log("Unable to retrieve certification from LocalMachine with thumbprint = '" + certHash + "'");
                    return ActionResult.Failure;
                }
            }
            else if (!string.IsNullOrEmpty(certFile))
            {
                session.Log("Selected certificate file: " + certFile);
                try
                {
                    // SELECTEDCERTPASS is used as the file password. Any load error, such as a
                    // wrong password or an unreadable file, fails the action.
                    cert = new X509Certificate2(certFile, session["SELECTEDCERTPASS"]);
                }
                catch(Exception e)
                {
                    session.Log("Unable to open the certificate file " + certFile);
                    session.Log(e.ToString());
                    return ActionResult.Failure;
                }
            }
            else if (!string.IsNullOrEmpty(boundedHash))
            {
                session.Log("Bounded certificate hash: " + boundedHash);
                cert = RetrieveCert(boundedHash);
                if (cert == null)
                {
                    session.Log("Unable to retrieve certification from LocalMachine with thumbprint = '" + boundedHash + "'");
                    return ActionResult.Failure;
                }
            }

            // The certificate is still null here only when all three properties are empty, and
            // that case is treated as nothing to do rather than as an error.
            if (cert == null)
            {
                session.Log("No certificate is provided, skip this action");
                return ActionResult.Success;
            }

            if (!Validate(cert))
            {
                session.Log("The certificate cannot be used to create HTTPS binding in IIS.");
                return ActionResult.Failure;
            }

            string hostname = RetrieveHostname(cert);
            // A certificate with no DNS entry in its Subject Alternative Name fails the action
            // before any web.config is touched.
            if (string.IsNullOrEmpty(hostname))
            {
                session.Log("Unable to extract valid hostname from the cert. Skipping update the hostname.");
                return ActionResult.Failure;
            }
            session.Log("Hostname for the cert is " + hostname);

            // Update hostname in report site.
            string webConfig = Path.Combine(session["ReportSiteDir"], "web.config");
            session.Log("Going to update xml in " + webConfig);
            // Both sites get the same hostname. If the second update throws, the first file has
            // already been saved.
            UpdateHostnameInWebConfig(webConfig, hostname);

            // Update hostname in config site.
            webConfig = Path.Combine(session["ConfigSiteDir"], "web.config");
            session.Log("Going to update xml in " + webConfig);
            UpdateHostnameInWebConfig(webConfig, hostname);

            session.Log("<<End Update Hostname");
            return ActionResult.Success;
        }

        /// <summary>
        /// Validate if the cert could be used as SSL server cert in IIS.
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        private static bool Validate(X509Certificate2 cert)
        {
            if (cert == null)
            {
                return false;
            }

            // Only the Enhanced Key Usage extension is inspected. A certificate without it, or
            // whose usage list lacks server authentication, is rejected.
            foreach (var ext in cert.Extensions)
            {
                if (ext is X509EnhancedKeyUsageExtension)
                {
                    foreach (var e in (ext as X509EnhancedKeyUsageExtension).EnhancedKeyUsages)
                    {
                        // This is the standard object identifier for TLS server authentication.
                        if (e.Value == "1.3.6.1.5.5.7.3.1")
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static X509Certificate2 RetrieveCert(string certHash)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                // validOnly is false, so expired or untrusted certificates are still found. When
                // several certificates match, only the first is returned.
                X509Certificate2Collection certCollection = store.Certificates.Find(X509FindType.FindByThumbprint, certHash, false);

                if (certCollection.Count > 0)
                {
                    return certCollection[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Retrieve hostname.
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        private static string RetrieveHostname(X509Certificate2 cert)
        {
            if (cert?.Extensions == null)
            {
                return null;
            }

            foreach (X509Extension ext in cert.Extensions)
            {
                // This is the standard object identifier of the Subject Alternative Name
                // extension, and only the first such extension is read.
                if (ext.Oid.Value == "2.5.29.17")
                {
                    // Formats the extension as multi-line text and keeps the first line that
                    // starts with "DNS Name=", dropping those 9 prefix characters. For example,
                    // the line "DNS Name=host1" yields "host1". Other entry types are skipped, and
                    // null is returned when there is no DNS line.
                    return new System.Security.Cryptography.AsnEncodedData(ext.Oid, ext.RawData).Format(true)
                        .Split(new char[] { '\r', '\n' })
                        .Where(line => !string.IsNullOrEmpty(line) && line.StartsWith("DNS Name="))
                        .Select(line => line.Substring(9))
                        .FirstOrDefault();
                }
            }

            return null;
        }

        /// <summary>
        /// Update hostname in specified web.config xml file.
        /// </summary>
        /// <param name="webConfig"></param>
        /// <param name="hostname"></param>
        private static void UpdateHostnameInWebConfig(string webConfig, string hostname)
        {
            // PreserveWhitespace keeps the file's existing layout when it is saved back.
            XDocument webConfigDoc = XDocument.Load(webConfig, LoadOptions.PreserveWhitespace);
            XElement appSettings = webConfigDoc.XPathSelectElement("//appSettings");
            // Searches only under the first appSettings element found anywhere in the document. An
            // existing Hostname entry has its value replaced; otherwise a new add element is
            // appended.
            XElement hostnameE = appSettings.XPathSelectElement("add[@key='Hostname']");
            if (hostnameE == null)
            {
                hostnameE = new XElement("add");
                hostnameE.Add(new XAttribute("key", "Hostname"));
                hostnameE.Add(new XAttribute("value", hostname));
                appSettings.Add(hostnameE);
            }
            else
            {
                hostnameE.Attribute("value").SetValue(hostname);
            }
            webConfigDoc.Save(webConfig);
        }
    }
}
