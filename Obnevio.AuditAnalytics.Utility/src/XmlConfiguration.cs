/*
 * Exposes an XML file as a JSON tree, so configuration values can be read and edited by namespace
 * paths. The constructor loads the XML with external resolution disabled, converts it with
 * Newtonsoft's XML-to-JSON conversion and keeps the resulting JToken in memory. TryGet walks that
 * tree along the segments returned by ConfigUtility.SplitNamespace. SetConfig and DeleteConfig
 * change the in-memory tree, convert it back to XML and rewrite the whole file through
 * SafeFileSaver. Init takes a FileLocker lock on the file path unless the instance is read-only,
 * and Dispose releases it.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Xml;

namespace Obnevio.AuditAnalytics.Utility
{
    class XmlConfiguration : IConfiguration
    {
        private JToken Token { get; }

        public string FilePath { get; }

        public bool ReadOnly { get; }

        private FileLocker FileLocker { get; }

        public XmlConfiguration(string filePath, bool readOnly)
        {
            ReadOnly = readOnly;
            FilePath = filePath;

            if (String.IsNullOrEmpty(filePath))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationFilePathCannotBeEmpty).LogWhenThrow();
            }

            var xmlDoc = new XmlDocument();
            // A null XmlResolver keeps loading from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filePath);
            // Attributes become "@"-prefixed properties and the root element becomes a single
            // top-level property, so namespace paths begin with the root element's name.
            var jsonConfText = JsonConvert.SerializeXmlNode(xmlDoc);
            Token = JToken.Parse(jsonConfText);

            this.FileLocker = new FileLocker(filePath);
        }

        public void SetConfig(string configNs, JToken value)
        {
            if (this.ReadOnly)
            {
                throw new InvalidOperationException(nameof(ReadOnly));
            }

            if (String.IsNullOrEmpty(configNs))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationNamespaceIsEmpty).LogWhenThrow();
            }

            var ns = ConfigUtility.SplitNamespace(configNs);
            // Edits are made in place on Token, so later TryGet calls see the new value.
            var label = this.Token ?? JToken.Parse("{}");
            var config = label;

            // All segments but the last are walked, and missing ones are created as empty objects.
            // For example, with segments Root, Db and Port where Db is absent, Db becomes {} and
            // Port is set to value.
            foreach (var nameSpace in ns.Take(ns.Length - 1))
            {
                var nexton = config[nameSpace];
                if (nexton == null)
                {
                    nexton = JToken.Parse("{}");
                    config[nameSpace] = nexton;
                }
                config = nexton;
            }

            // At last set the value
            config[ns.Last()] = value;

            var confJsonToken = label;
            // The whole tree, not only the changed branch, is converted back and written.
            // FinishWriteToNewFile swaps it in, and if writing throws, disposing the saver removes
            // the partial ".new" file.
            var doc = JsonConvert.DeserializeXmlNode(confJsonToken == null ? string.Empty : confJsonToken.ToString());
            using (var file = new SafeFileSaver(FilePath))
            {
                using (var writer = XmlWriter.Create(file.FileToWrite))
                {
                    doc.WriteTo(writer);
                }

                file.FinishWriteToNewFile();
            }
        }

        public void DeleteConfig(string configNs)
        {
            if (this.ReadOnly)
            {
                throw new InvalidOperationException(nameof(ReadOnly));
            }

            if (String.IsNullOrEmpty(configNs))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationNamespaceIsEmpty).LogWhenThrow();
            }

            var ns = ConfigUtility.SplitNamespace(configNs);
            JToken config = Token;
            if (config == null) return;
            // Walks every segment to the value; a missing segment returns without writing
            // anything. The value's Parent, the property holding it, is then removed, so the key
            // itself disappears.
            foreach (var nameSpace in ns)
            {
                config = config[nameSpace];
                if (config == null)
                {
                    return;
                }
            }

            // At last remove
            config.Parent.Remove();

            var confJsonToken = Token;
            var doc = JsonConvert.DeserializeXmlNode(confJsonToken == null ? string.Empty : confJsonToken.ToString());
            using (var file = new SafeFileSaver(FilePath))
            {
                using (var writer = XmlWriter.Create(file.FileToWrite))
                {
                    doc.WriteTo(writer);
                }

                file.FinishWriteToNewFile();
            }
        }

        public bool TryGet(string configNs, out JToken valueToken)
        {
            valueToken = null;

            if (String.IsNullOrEmpty(configNs))
            {
                throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationNamespaceIsEmpty).LogWhenThrow();
            }

            var ns = ConfigUtility.SplitNamespace(configNs);
            JToken config = Token;
            if (config == null) return false;
            // Returns false with a null out value when a segment is missing. An existing key whose
            // value is a JSON null still returns true, with that null token.
            foreach (var nameSpace in ns)
            {
                config = config[nameSpace];
                if (config == null)
                {
                    return false;
                }
            }

            valueToken = config;
            return true;
        }

        public void Init()
        {
            if (!this.ReadOnly)
            {
                // Only writable instances take the file lock, with three attempts; read-only
                // instances never lock.
                this.FileLocker.RetryThenLock(3);
            }
        }

        public void Dispose()
        {
            FrameworkHelper.SafeDispose(this.FileLocker);
        }
    }
}
