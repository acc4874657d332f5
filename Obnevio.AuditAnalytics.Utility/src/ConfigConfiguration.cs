/*
 * Serves configuration lookups from an XML .config file loaded once in the constructor. TryGet
 * uses ConfigUtility.SplitNamespace to split a namespace into exactly two segments. The first is a
 * section, either appSettings or connectionStrings, matched case-insensitively; the second is a
 * key looked up among that section's add elements. Writes and deletes are not supported, and Init
 * rejects any instance not created read-only.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Xml;

namespace Obnevio.AuditAnalytics.Utility;

internal class ConfigConfiguration : IConfiguration
{
    private const string AppSettingAddsXPath = "/configuration/appSettings/add";
    private const string AppSettingsXPath = "/configuration/appSettings";
    private const string ConnectionStringsAddsXPath = "/configuration/connectionStrings/add";
    private const string ConnectionStringsXPath = "/configuration/connectionStrings";

    private XmlDocument Config { get; }

    public bool ReadOnly { get; }

    public string FilePath { get; }

    public ConfigConfiguration(string filePath, bool readOnly)
    {
        ReadOnly = readOnly;
        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
        {
            throw LogHelper.LogWhenThrow
                (AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationFilePathCannotBeEmpty));
        }
        Config = new XmlDocument();
        Config.Load(filePath);
        FilePath = filePath;
    }

    public void Init()
    {
        if (!ReadOnly)
        {
            throw new InvalidOperationException(nameof(ReadOnly));
        }
    }

    public void SetConfig(string configNs, JToken tokenValue)
    {
        throw new NotSupportedException();
    }

    public void DeleteConfig(string configNs)
    {
        throw new NotSupportedException();
    }

    public bool TryGet(string configNs, out JToken valueToken)
    {
        valueToken = null;
        if (string.IsNullOrEmpty(configNs))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationNamespaceIsEmpty));
        }
        // For example "appSettings:Timeout" splits into "appSettings" and "Timeout" and selects
        // /configuration/appSettings/add[@key="Timeout"]. A namespace with one or three segments
        // throws instead of returning false.
        var split = ConfigUtility.SplitNamespace(configNs);
        if (split.Length != 2)
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidConfigurationNamespace, configNs));
        }
        if (string.Equals(split[0], "appSettings", StringComparison.OrdinalIgnoreCase))
        {
            var node = Config.SelectSingleNode(AppSettingAddsXPath + string.Format("[@key=\"{0}\"]", split[1]));
            // A missing add element returns false, which lets ConfigurationManager fall back to
            // parent config paths.
            if (node == null)
            {
                return false;
            }

            // A matching element without a value attribute still counts as found and returns true
            // with a null token. Otherwise the string is wrapped as a JToken.
            string data = node.Attributes["value"]?.Value;
            valueToken = data == null ? null : JToken.FromObject(data);
            return true;
        }
        if (string.Equals(split[0], "ConnectionStrings", StringComparison.OrdinalIgnoreCase))
        {
            var node = Config.SelectSingleNode(ConnectionStringsAddsXPath + string.Format("[@name=\"{0}\"]", split[1]));
            if (node == null)
            {
                return false;
            }
            string data = node.Attributes["connectionString"]?.Value;
            valueToken = data == null ? null : JToken.FromObject(data);
            return true;
        }
        // Any section other than the two supported ones throws.
        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidConfigurationNamespace, configNs));
    }

    public void Dispose()
    {
    }
}
