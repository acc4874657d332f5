using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;

namespace Obnevio.AuditAnalytics.ImportService.Internal
{
    internal static class CritialComponentInitializer
    {
        /// <summary>
        /// Runs the set-up of a component the service cannot work without; a failure is logged as
        /// critical and thrown to stop the start.
        /// </summary>
        internal static void Initialize(string componentName, Action initialize)
        {
            try
            {
                initialize();
            }
            catch (Exception e)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.CriticalGeneralException, e, componentName));
            }
        }
    }
}
