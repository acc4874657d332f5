/*
 * Legacy repository connection model, kept for reading older JSON with short property names such
 * as CM, AN, LFS, R and C. The password is held only in encrypted form: the Password property
 * encrypts on set and decrypts on get, and EncryptedPassword is the member that is written to
 * JSON. The Acs fields are never serialized, while the protected Guid field is, through its
 * JsonProperty attribute.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Helper.Encryption;
using Newtonsoft.Json;
using System;

namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    [Obsolete("Legacy model of Obnevio Repository")]
    public class ObnevioInfo
    {
        [JsonProperty("CM")]
        public bool CloudMode;

        [JsonProperty("AN")]
        public string ApplicationName;

        /// <summary>
        /// Server name
        /// </summary>
        [JsonProperty("LFS")]
        public string ServerName;

        /// <summary>
        /// Repository name
        /// </summary>
        [JsonProperty("R")]
        public string RepositoryName;

        public string UserName;

        /// <summary>
        /// Not serialized; reading it decrypts EncryptedPassword on each call, returns an empty
        /// string when nothing is stored, and logs then rethrows if decryption fails. Setting null
        /// or empty clears EncryptedPassword to null.
        /// </summary>
        [JsonIgnore]
        public string Password
        {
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
            set
            {
                EncryptedPassword = string.IsNullOrEmpty(value) ? null : DataProtectionEncryptionHelper.Encrypt(value);
            }
        }
        /// <summary>
        /// Write-only member mapped to the JSON name "Password", so a plain password found in input
        /// JSON is encrypted into EncryptedPassword during deserialization, and no plain password
        /// is written back out.
        /// </summary>
        [JsonProperty("Password")]
        public string SetOnlyPassword { set => Password = value; }

        /// <summary>
        /// used for storing as Json file
        /// </summary>
        public string EncryptedPassword { get; set; }

        public bool UseSSL;

        [JsonProperty("C")]
        public string CustomerId;

        [JsonIgnore]
        public string AcsSharedSecret;

        [JsonIgnore]
        public string AcsApplicationKey;

        [JsonIgnore]
        public string AcsUrl;

        [JsonProperty]
        protected string Guid;

        public AuditConfig AuditConfig;
    }
}
