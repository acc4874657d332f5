/*
 * Backs configuration with a JSON file: the constructor reads the whole file into a token tree,
 * TryGet walks that tree by namespace segments, and SetConfig and DeleteConfig edit the tree and
 * rewrite the full file through a SafeFileSaver. Writes are refused on read-only instances. The
 * file lock is taken by Init, not by the constructor, and released by Dispose, so a writable
 * instance holds no lock between construction and Init.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Obnevio.AuditAnalytics.Utility
{
    internal class JsonConfiguration : IConfiguration
    {
        private JToken Token { get; }
        public string FilePath { get; }
        public bool ReadOnly { get; }
        private FileLocker FileLocker { get; }

        public JsonConfiguration(string filePath, bool readOnly)
        {
            this.ReadOnly = readOnly;

            this.FilePath = filePath;
            if (string.IsNullOrEmpty(this.FilePath))
            {
                var exception = AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorConfigurationFilePathCannotBeEmpty);
                throw LogHelper.LogWhenThrow(exception);
            }

            // Parsing happens before the FileLocker exists, so a missing file or invalid JSON
            // throws from the constructor without creating a lock.
            using (StreamReader sr = File.OpenText(this.FilePath))
            using (JsonTextReader reader = new JsonTextReader(sr))
            {
                this.Token = JToken.ReadFrom(reader);
            }
            this.FileLocker = new FileLocker(filePath);
        }

        /// <summary>
        /// Only a writable instance takes the file lock, retrying up to three times; read-only
        /// instances never lock.
        /// </summary>
        public void Init()
        {
            if (!this.ReadOnly)
            {
                FileLocker.RetryThenLock(3);
            }
        }

        public void SetConfig(string configNs, JToken value)
        {
            if (this.ReadOnly)
            {
                throw new InvalidOperationException("ReadOnly");
            }

            if (string.IsNullOrEmpty(configNs))
            {
                throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorConfigurationNamespaceIsEmpty);
            }

            var token = this.Token ?? JToken.Parse("{}");
            var rootToken = token;

            var nsArray = ConfigUtility.SplitNamespace(configNs);
            // Every segment but the last is a container: for segments a, b, c, missing a and b are
            // created as empty objects, then c is assigned the value, replacing any existing one.
            foreach (var ns in nsArray.Take(nsArray.Length - 1))
            {
                var subToken = token[ns];
                if (subToken == null)
                {
                    subToken = JToken.Parse("{}");
                    token[ns] = subToken;
                }
                token = subToken;
            }
            token[nsArray.Last()] = value;

            // The whole tree from the root is serialized, not just the changed branch.
            using var safeFileSaver = new SafeFileSaver(this.FilePath);
            File.WriteAllText(safeFileSaver.FileToWrite, rootToken?.ToString() ?? string.Empty, Encoding.UTF8);
            safeFileSaver.FinishWriteToNewFile();
        }

        public void DeleteConfig(string configNs)
        {
            if (this.ReadOnly)
            {
                throw new InvalidOperationException("ReadOnly");
            }

            if (string.IsNullOrEmpty(configNs))
            {
                throw AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorConfigurationNamespaceIsEmpty);
            }

            var token = this.Token;
            if (token == null)
            {
                return;
            }

            // A missing segment anywhere along the path ends the call with nothing removed and the
            // file untouched.
            foreach (var ns in ConfigUtility.SplitNamespace(configNs))
            {
                token = token[ns];
                if (token == null)
                {
                    return;
                }
            }
            // For a value held under an object key the parent is the JProperty, so removing it
            // drops both the key and its value.
            token.Parent.Remove();

            using var safeFileSaver = new SafeFileSaver(this.FilePath);
            File.WriteAllText(safeFileSaver.FileToWrite, Token?.ToString() ?? string.Empty, Encoding.UTF8);
            safeFileSaver.FinishWriteToNewFile();
            return;
        }

        public bool TryGet(string configNs, out JToken valueToken)
        {
            valueToken = null;
            // Unlike SetConfig and DeleteConfig, an empty namespace here is logged before it is
            // thrown.
            if (string.IsNullOrEmpty(configNs))
            {
                var exception = AuditResourceHelper.CreateException(I18n.Properties.ResourceWrapper.ErrorConfigurationNamespaceIsEmpty);
                throw LogHelper.LogWhenThrow(exception);
            }

            var token = this.Token;
            if (token == null)
            {
                return false;
            }

            foreach (var ns in ConfigUtility.SplitNamespace(configNs))
            {
                token = token[ns];
                if (token == null)
                {
                    return false;
                }
            }

            valueToken = token;
            return true;
        }

        public void Dispose()
        {
            FileLocker?.Dispose();
        }
    }
}
