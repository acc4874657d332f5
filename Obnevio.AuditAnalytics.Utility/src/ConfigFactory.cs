/*
 * Chooses an IConfiguration implementation for a file by its extension and constructs it with the
 * given read-only flag, so callers get a JSON, XML or .config reader without naming the class.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.IO;

namespace Obnevio.AuditAnalytics.Utility
{
    internal static class ConfigFactory
    {
        public static IConfiguration CreateInstance(string filePath, bool readOnly)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                var exception = AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorConfigurationFilePathCannotBeEmpty);
                throw LogHelper.LogWhenThrow(exception);
            }

            // ToLower makes the match case-insensitive, so "App.JSON" yields a JsonConfiguration;
            // a path with no extension gives an empty string and falls through to the final throw.
            var extension = new FileInfo(filePath).Extension.ToLower();
            if (extension == ".json")
            {
                return new JsonConfiguration(filePath, readOnly);
            }

            if (extension == ".xml")
            {
                return new XmlConfiguration(filePath, readOnly);
            }

            if (extension == ".config")
            {
                return new ConfigConfiguration(filePath, readOnly);
            }

            throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.WarnGeneralUnknownFileType, filePath);
        }
    }
}
