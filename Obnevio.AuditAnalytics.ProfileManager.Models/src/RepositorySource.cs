/*
 * Describes a repository data source whose identity strings follow the pattern name(server) or
 * name(customer). The static BuildRepoSource overloads and ExtractRepoName split these strings on
 * parentheses to rebuild or read a source. BuildCatalogName and BuildCatalogPath turn the same
 * pattern into catalog names and folder paths. The password is held only in encrypted form in
 * EncryptedPassword.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Helper.Encryption;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>Repository source info just stored on client side for better sequence with Repository_Source table. </summary>
    public class RepositorySource : ADataSource
    {
        public const string TypeConstant = "Repo";

        /// <summary> The guid of repository </summary>
        public string Guid;

        /// <summary> Server name </summary>
        public string ServerName;

        /// <summary> Repository name </summary>
        public string RepositoryName;

        /// <summary> User name </summary>
        public string UserName;

        public bool CloudMode;

        public bool UseSsl;

        [JsonIgnore]
        public string AcsSharedSecret;

        [JsonIgnore]
        public string AcsApplicationKey;

        [JsonIgnore]
        public string AcsUrl;

        public AuditConfig AuditConfig;

        public override string Type => TypeConstant;

        /// <summary>
        /// With a server name and not in cloud mode, the id is Name(ServerName), e.g.
        /// "Sales(SRV01)". Otherwise it is just Name.
        /// </summary>
        public override string Id => !CloudMode && !string.IsNullOrEmpty(ServerName) ? Name + '(' + ServerName + ')' : Name;

        /// <summary>
        /// In cloud mode this is Name(CustomerId), e.g. "Sales(C42)", which is the format the
        /// two-argument BuildRepoSource parses. Outside cloud mode it equals Id.
        /// </summary>
        public override string FullId => !CloudMode ? Id : Name + '(' + CustomerId + ')';

        /// <summary>
        /// Name is RepositoryName under another name; it is ignored by JSON so the value is stored
        /// only once.
        /// </summary>
        [JsonIgnore]
        public override string Name => RepositoryName;

        /// <summary>
        /// For main user interface to set the password to encrypt
        /// until main user interface is moving to official code, or double check the security is fine,
        /// keep this property public. May not serialize this property while setting it to private. not sure.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
            // An empty or missing EncryptedPassword gives an empty string. A failed decryption is
            // logged and then rethrown to the caller.
            get
            {
                try
                {
                    return string.IsNullOrEmpty(EncryptedPassword) ? string.Empty : DataProtectionEncryptionHelper.Decrypt(EncryptedPassword);
                }
                catch (Exception e)
                {
                    LogHelper.Log(AuditResourceHelper.CreateException(ResourceWrapper.ErrorEncryptionDecrypt, e, EncryptedPassword));
                    throw;
                }
            }
            // Null or empty input clears EncryptedPassword to null instead of encrypting an empty
            // string.
            set
            {
                EncryptedPassword = string.IsNullOrEmpty(value) ? null : DataProtectionEncryptionHelper.Encrypt(value);
            }
        }

        /// <summary>
        /// Accepts a plain "Password" from JSON and routes it through the encrypting setter; it has
        /// no getter, so the plain value is never serialized.
        /// </summary>
        [JsonProperty("Password")]
        public string SetOnlyPassword { set => Password = value; }

        /// <summary>
        /// used for storing as Json file
        /// </summary>
        public string EncryptedPassword { get; set; }

        public RepositorySource()
        {
        }

        public RepositorySource(string customerId, string repository) : base(customerId)
        {
            RepositoryName = repository;
        }

        /// <summary>
        /// The password is assigned through Password, so it is stored encrypted. CustomerId is left
        /// unset here.
        /// </summary>
        public RepositorySource(string appName, string server, string repository, string username, string password, string guid, bool useSsl, bool cloudMode)
        {
            CloudMode = cloudMode;
            ServerName = server;
            RepositoryName = repository;
            UserName = username;
            Password = password;
            UseSsl = useSsl;
            Guid = guid;
        }

        /// <summary>
        /// Copying Password decrypts the source value and encrypts it again, so this constructor
        /// throws if the original's password cannot be decrypted.
        /// </summary>
        public RepositorySource(RepositorySource originInfo)
        {
            if (originInfo == null)
            {
                throw new ArgumentNullException(nameof(originInfo));
            }
            CloudMode = originInfo.CloudMode;
            ServerName = originInfo.ServerName;
            RepositoryName = originInfo.RepositoryName;
            UserName = originInfo.UserName;
            Password = originInfo.Password;
            UseSsl = originInfo.UseSsl;
            CustomerId = originInfo.CustomerId;
            AcsSharedSecret = originInfo.AcsSharedSecret;
            AcsApplicationKey = originInfo.AcsApplicationKey;
            AcsUrl = originInfo.AcsUrl;
            Guid = originInfo.Guid;
            AuditConfig = originInfo.AuditConfig;
        }

        /// <summary>
        /// Splits on parentheses and drops empty entries. The customerId argument is used only in
        /// cloud mode, where parts[0] is taken untrimmed. For non-cloud input, "Sales (SRV01)"
        /// gives RepositoryName "Sales" and ServerName "SRV01", any other part count leaves
        /// ServerName empty, and the customer id is a fixed literal. Input made only of parentheses
        /// leaves no parts, and parts[0] then throws IndexOutOfRangeException.
        /// </summary>
        public static RepositorySource BuildRepoSource(string customerId, string dataSourceId, bool cloudMode)
        {
            if (string.IsNullOrEmpty(dataSourceId))
            {
                throw new ArgumentNullException(nameof(dataSourceId));
            }
            string[] parts = dataSourceId.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            return cloudMode
                ? new RepositorySource(customerId, parts[0]) { CloudMode = cloudMode }
                : (parts.Length != 2 ?
                new RepositorySource("123456789", parts[0].Trim()) { CloudMode = cloudMode, ServerName = string.Empty } :
                new RepositorySource("123456789", parts[0].Trim()) { CloudMode = cloudMode, ServerName = parts[1].Trim() ?? string.Empty });
        }

        /// <summary>
        /// Parses the FullId format. In cloud mode exactly two parts are required, e.g.
        /// "Sales(C42)" gives RepositoryName "Sales" and CustomerId "C42"; any other shape is
        /// logged and thrown as a validation error. Non-cloud parsing matches the other overload.
        /// </summary>
        public static RepositorySource BuildRepoSource(string dataSourceFullId, bool cloudMode)
        {
            if (string.IsNullOrEmpty(dataSourceFullId))
            {
                throw new ArgumentNullException(nameof(dataSourceFullId));
            }
            string[] parts = dataSourceFullId.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            if (cloudMode)
            {
                if (parts.Length != 2)
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnValidationSourceIdFormat, dataSourceFullId));
                }
                return new RepositorySource(parts[1].Trim(), parts[0].Trim()) { CloudMode = cloudMode };
            }
            else
            {
                return parts.Length != 2 ?
                new RepositorySource("123456789", parts[0].Trim()) { CloudMode = cloudMode, ServerName = string.Empty } :
                new RepositorySource("123456789", parts[0].Trim()) { CloudMode = cloudMode, ServerName = parts[1].Trim() ?? string.Empty };
            }
        }

        /// <summary>
        /// Extends the base log attributes with ServerName.
        /// </summary>
        public override IDictionary<string, object> GetLogAttributes()
        {
            return base.GetLogAttributes().Append("ServerName", ServerName);
        }

        #region Naming
        /// <summary>
        /// Maps a catalog name to a relative folder. After ToFileName, a name that splits into
        /// Sales and SRV01 becomes "SRV01\Sales", a single part becomes "(NoServer)\Sales", and a
        /// third part is appended to the name segment. Zero or more than three parts throw
        /// ArgumentException, and a null or empty name returns null.
        /// </summary>
        public static string BuildCatalogPath(string catalogName)
        {
            string buildPath(string baseName)
            {
                var parts = baseName.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
                switch (parts.Length)
                {
                    case 1: return "(NoServer)\\" + parts[0];
                    case 2: return parts[1] + "\\" + parts[0];
                    case 3: return parts[1] + "\\" + parts[0] + parts[2];
                    default: throw new ArgumentException($"{baseName} is not a valid catalog name", nameof(baseName));
                }
            }
            if (string.IsNullOrEmpty(catalogName)) return null;
            string path = buildPath(catalogName.ToFileName());
            Path.GetFullPath(path);
            return path;
        }

        /// <summary>
        /// Name and ServerName each pass through GetIdFromName(20). The server id is added in
        /// parentheses only when it is non-empty, which gives the name(server) shape that
        /// BuildCatalogPath splits.
        /// </summary>
        public string BuildCatalogName()
        {
            var nameId = Name.GetIdFromName(20);
            if (string.IsNullOrEmpty(ServerName))
            {
                return nameId;
            }
            var serverNameId = ServerName.GetIdFromName(20);
            return string.IsNullOrEmpty(serverNameId) ? nameId : $"{nameId}({serverNameId})";
        }

        /// <summary>
        /// Returns the untrimmed first part for "Sales" or "Sales(SRV01)". Null or empty input
        /// returns null. Zero parts, or three or more, fall to the default case and throw.
        /// </summary>
        public static string ExtractRepoName(string dataSourceId)
        {
            if (string.IsNullOrEmpty(dataSourceId)) return null;
            var parts = dataSourceId.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            switch (parts.Length)
            {
                case 1:
                case 2: return parts[0];
                default: throw new ArgumentException($"{dataSourceId} is not a valid data source Id", nameof(dataSourceId));
            }
        }
        #endregion
    }
}
