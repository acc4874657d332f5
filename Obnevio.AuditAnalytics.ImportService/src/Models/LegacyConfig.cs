using System;
using System.Xml.Serialization;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Definition of a legacy 11.4 service configuration file.
    /// </summary>
    [Serializable]
    public sealed class LegacyConfig
    {
        /// <summary>
        /// The lfdss settings.
        /// </summary>
        public LfdsSettingsNode LfdsSettings { get; set; }

        /// <summary>
        /// The settings.
        /// </summary>
        public AuditDBServiceSettings Settings { get; set; } = new AuditDBServiceSettings();

        /// <summary>
        /// The database.
        /// </summary>
        public AuditDBServiceDatabase Database { get; set; } = new AuditDBServiceDatabase();

        /// <summary>
        /// Repository list.
        /// </summary>
        [XmlArray("RepositoryList")]
        [XmlArrayItem("Repository")]
        public RepositoryNode[] RepositoryList { get; set; }

        /// <summary>
        /// User permissions.
        /// </summary>
        [XmlArray("UserPermissions")]
        [XmlArrayItem("Repository")]
        public UserPermission[] UserPermissions { get; set; }

        /// <summary>
        /// Audit data locations.
        /// </summary>
        [XmlArray("AuditDataLocations")]
        [XmlArrayItem("Drive")]
        public AuditDataLocation[] AuditDataLocations { get; set; }

        /// <summary>
        /// The maintenance options.
        /// </summary>
        public MaintenanceOptions Maintenance { get; set; } = new MaintenanceOptions();
    }

    /// <summary>
    /// The AuditDBServiceSettings element.
    /// </summary>
    [Serializable]
    public sealed class AuditDBServiceSettings
    {
        /// <summary>
        /// The service windows name.
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// The sql server username.
        /// </summary>
        public string SqlServerUserName { get; set; }

        /// <summary>
        /// The sql server password.
        /// </summary>
        public string SqlServerPassword { get; set; }

        /// <summary>
        /// The database prefix.
        /// </summary>
        public string SqlDatabasePrefix { get; set; }
    }

    /// <summary>
    /// The Database element of the legacy AAS config file.
    /// </summary>
    [Serializable]
    public sealed class AuditDBServiceDatabase
    {
        /// <summary>
        /// The type attribute.
        /// </summary>
        [XmlAttribute]
        public string Type { get; set; }

        /// <summary>
        /// The type attribute as the enum type.
        /// </summary>
        [XmlIgnore]
        public DBMSType DbmsType
        {
            get
            {
                // Matching is exact and case-sensitive; an unknown, lowercase or missing Type
                // falls back to SqlExpress.
                switch (Type)
                {
                    case "SQL-E":
                        return DBMSType.SqlExpress;
                    case "SQL-S":
                        return DBMSType.Sql;
                    case "ORACLE":
                        return DBMSType.Oracle;
                    case "POSTGRESQL":
                        return DBMSType.PostgreSql;
                    default:
                        return DBMSType.SqlExpress;
                }
            }
        }

        /// <summary>
        /// The server attribute.
        /// </summary>
        [XmlAttribute]
        public string Server { get; set; }

        /// <summary>
        /// The authentication attribute.
        /// </summary>
        [XmlAttribute]
        public string Authentication { get; set; }

        /// <summary>
        /// The database credentials.
        /// </summary>
        [XmlElement(nameof(Credentials))]
        public Credential Credentials { get; set; }

        /// <summary>
        /// The Oracle ODBC driver attribute.
        /// </summary>
        [XmlAttribute]
        public string OracleODBCDriver { get; set; }

        /// <summary>
        /// The port attribute.
        /// </summary>
        [XmlAttribute]
        public string Port { get; set; }
    }

    /// <summary>
    /// The credential element.
    /// </summary>
    [Serializable]
    public sealed class Credential : PasswordNode
    {
        /// <summary>
        /// The repository name attribute.
        /// </summary>
        [XmlAttribute]
        public string RepositoryName { get; set; }

        /// <summary>
        /// The username attribute.
        /// </summary>
        [XmlAttribute]
        public string UserName { get; set; }

        /// <summary>
        /// The text "true" or "false" that determines if this credential is the audit log source.
        /// </summary>
        [XmlAttribute("AuditLogSource")]
        public string isAuditLogSource { get; set; }

        /// <summary>
        /// True if the credential is the audit log source.
        /// </summary>
        [XmlIgnore]
        public bool IsAuditLogSource { get { return bool.Parse(isAuditLogSource); } }
    }

    /// <summary>
    /// Datasource maintenance options
    /// </summary>
    [Serializable]
    public sealed class MaintenanceOptions
    {
        /// <summary>
        /// Attempt to shrink the database.
        /// </summary>
        [XmlAttribute]
        public bool AutoShrink { get; set; } = true;
    }

    /// <summary>
    /// This node will store the unencrypted password if the value is specified as "Password" in the configuration file.
    /// </summary>
    [Serializable]
    public abstract class PasswordNode
    {
        /// <summary>
        /// The Unencrypted Password attribute, "Password".
        /// </summary>
        [XmlAttribute("Password")]
        public string UnencryptedPassword { get; set; }

        /// <summary>
        /// The EncryptedPassword attribute.
        /// </summary>
        [XmlAttribute]
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// The EncryptedPasswordM attribute.
        /// </summary>
        [XmlAttribute]
        public string EncryptedPasswordM { get; set; }
    }
}
