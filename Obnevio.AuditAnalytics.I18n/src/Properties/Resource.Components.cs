namespace Obnevio.AuditAnalytics.I18n.Properties
{
    /// <summary>
    /// The class contains the components for Audit Analytics.
    /// </summary>
    public static class ResourceComponents
    {
        #region Components

        /// <summary>
        /// Gets the key for the General component.
        /// </summary>
        public static string General => "General";
        /// <summary>
        /// Gets the key for the Configuration component.
        /// </summary>
        public static string Configuration => "Configuration";
        /// <summary>
        /// Gets the key for the License component.
        /// </summary>
        public static string License => "License";
        /// <summary>
        /// Gets the key for the Lfds component.
        /// </summary>
        public static string Lfds => "Lfds";
        /// <summary>
        /// Gets the key for the Utility component.
        /// </summary>
        public static string Utility => "Utility";
        /// <summary>
        /// Gets the key for the Servicecontainer component.
        /// </summary>
        public static string Servicecontainer => "Servicecontainer";
        /// <summary>
        /// Gets the key for the Reporting component.
        /// </summary>
        public static string Reporting => "Reporting";
        /// <summary>
        /// Gets the key for the Performance component.
        /// </summary>
        public static string Performance => "Performance";
        /// <summary>
        /// Gets the key for the Scheduler component.
        /// </summary>
        public static string Scheduler => "Scheduler";
        /// <summary>
        /// Gets the key for the Threading component.
        /// </summary>
        public static string Threading => "Threading";
        /// <summary>
        /// Gets the key for the Repository component.
        /// </summary>
        public static string Repository => "Repository";
        /// <summary>
        /// Gets the key for the Exception component.
        /// </summary>
        public static string Exception => "Exception";
        /// <summary>
        /// Gets the key for the Datasource component.
        /// </summary>
        public static string Datasource => "Datasource";
        /// <summary>
        /// Gets the key for the Encryption component.
        /// </summary>
        public static string Encryption => "Encryption";
        /// <summary>
        /// Gets the key for the Session component.
        /// </summary>
        public static string Session => "Session";
        /// <summary>
        /// Gets the key for the Indexing component.
        /// </summary>
        public static string Indexing => "Indexing";
        /// <summary>
        /// Gets the key for the Consul component.
        /// </summary>
        public static string Consul => "Consul";
        /// <summary>
        /// Gets the key for the Catalog component.
        /// </summary>
        public static string Catalog => "Catalog";
        /// <summary>
        /// Gets the key for the Download component.
        /// </summary>
        public static string Download => "Download";
        /// <summary>
        /// Gets the key for the Sharedfile component.
        /// </summary>
        public static string Sharedfile => "Sharedfile";
        /// <summary>
        /// Gets the key for the Lffts component.
        /// </summary>
        public static string Lffts => "Lffts";
        /// <summary>
        /// Gets the key for the Configuraion component.
        /// </summary>
        public static string Configuraion => "Configuraion";
        /// <summary>
        /// Gets the key for the Import component.
        /// </summary>
        public static string Import => "Import";
        /// <summary>
        /// Gets the key for the Dynamodb component.
        /// </summary>
        public static string Dynamodb => "Dynamodb";
        /// <summary>
        /// Gets the key for the Query component.
        /// </summary>
        public static string Query => "Query";
        /// <summary>
        /// Gets the key for the Repo component.
        /// </summary>
        public static string Repo => "Repo";
        /// <summary>
        /// Gets the key for the Services component.
        /// </summary>
        public static string Services => "Services";
        /// <summary>
        /// Gets the key for the Search component.
        /// </summary>
        public static string Search => "Search";
        /// <summary>
        /// Gets the key for the Archieved component.
        /// </summary>
        public static string Archieved => "Archieved";
        /// <summary>
        /// Gets the key for the Aws component.
        /// </summary>
        public static string Aws => "Aws";
        /// <summary>
        /// Gets the key for the Security component.
        /// </summary>
        public static string Security => "Security";
        /// <summary>
        /// Gets the key for the Schema component.
        /// </summary>
        public static string Schema => "Schema";
        /// <summary>
        /// Gets the key for the Http component.
        /// </summary>
        public static string Http => "Http";
        /// <summary>
        /// Gets the key for the Metadataservice component.
        /// </summary>
        public static string Metadataservice => "Metadataservice";
        /// <summary>
        /// Gets the key for the Segment component.
        /// </summary>
        public static string Segment => "Segment";
        /// <summary>
        /// Gets the key for the Tracking component.
        /// </summary>
        public static string Tracking => "Tracking";
        /// <summary>
        /// Gets the key for the Log component.
        /// </summary>
        public static string Log => "Log";
        /// <summary>
        /// Gets the key for the Malformed component.
        /// </summary>
        public static string Malformed => "Malformed";
        /// <summary>
        /// Gets the key for the User component.
        /// </summary>
        public static string User => "User";
        /// <summary>
        /// Gets the key for the Argumentexception component.
        /// </summary>
        public static string Argumentexception => "Argumentexception";
        /// <summary>
        /// Gets the key for the Audit component.
        /// </summary>
        public static string Audit => "Audit";
        /// <summary>
        /// Gets the key for the Accesscontrol component.
        /// </summary>
        public static string Accesscontrol => "Accesscontrol";
        /// <summary>
        /// Gets the key for the Validation component.
        /// </summary>
        public static string Validation => "Validation";
        /// <summary>
        /// Gets the key for the Backup component.
        /// </summary>
        public static string Backup => "Backup";
        /// <summary>
        /// Gets the key for the Rabbitmq component.
        /// </summary>
        public static string Rabbitmq => "Rabbitmq";
        /// <summary>
        /// Gets the key for the Program component.
        /// </summary>
        public static string Program => "Program";
        /// <summary>
        /// Gets the key for the Finish component.
        /// </summary>
        public static string Finish => "Finish";
        /// <summary>
        /// Gets the key for the Start component.
        /// </summary>
        public static string Start => "Start";
        /// <summary>
        /// Gets the key for the Unsupported component.
        /// </summary>
        public static string Unsupported => "Unsupported";
        /// <summary>
        /// Gets the key for the Report component.
        /// </summary>
        public static string Report => "Report";
        /// <summary>
        /// Gets the key for the Failed component.
        /// </summary>
        public static string Failed => "Failed";
        /// <summary>
        /// Gets the key for the Savedreport component.
        /// </summary>
        public static string Savedreport => "Savedreport";
        /// <summary>
        /// Gets the key for the Data component.
        /// </summary>
        public static string Data => "Data";
        /// <summary>
        /// Gets the key for the Folder component.
        /// </summary>
        public static string Folder => "Folder";
        /// <summary>
        /// Gets the key for the Acs component.
        /// </summary>
        public static string Acs => "Acs";
        /// <summary>
        /// Gets the key for the Profile component.
        /// </summary>
        public static string Profile => "Profile";
        /// <summary>
        /// Gets the key for the Customer component.
        /// </summary>
        public static string Customer => "Customer";
        /// <summary>
        /// Gets the key for the Removed component.
        /// </summary>
        public static string Removed => "Removed";
        /// <summary>
        /// Gets the key for the Remove component.
        /// </summary>
        public static string Remove => "Remove";
        /// <summary>
        /// Gets the key for the Request component.
        /// </summary>
        public static string Request => "Request";
        /// <summary>
        /// Gets the key for the Dbservice component.
        /// </summary>
        public static string Dbservice => "Dbservice";
        /// <summary>
        /// Gets the key for the Management component.
        /// </summary>
        public static string Management => "Management";
        /// <summary>
        /// Gets the key for the Webstorage component.
        /// </summary>
        public static string Webstorage => "Webstorage";
        /// <summary>
        /// Gets the key for the Export component.
        /// </summary>
        public static string Export => "Export";
        /// <summary>
        /// Gets the key for the Create component.
        /// </summary>
        public static string Create => "Create";
        /// <summary>
        /// Gets the key for the Chart component.
        /// </summary>
        public static string Chart => "Chart";
        /// <summary>
        /// Gets the key for the Legacy component.
        /// </summary>
        public static string Legacy => "Legacy";
        /// <summary>
        /// Gets the key for the Resource component.
        /// </summary>
        public static string Resource => "Resource";
        /// <summary>
        /// Gets the key for the Authentication component.
        /// </summary>
        public static string Authentication => "Authentication";
        /// <summary>
        /// Gets the key for the Cache component.
        /// </summary>
        public static string Cache => "Cache";
        /// <summary>
        /// Gets the key for the Identity component.
        /// </summary>
        public static string Identity => "Identity";
        /// <summary>
        /// Gets the key for the Rmq component.
        /// </summary>
        public static string Rmq => "Rmq";
        /// <summary>
        /// Gets the key for the Metadata component.
        /// </summary>
        public static string Metadata => "Metadata";
        /// <summary>
        /// Gets the key for the Set component.
        /// </summary>
        public static string Set => "Set";
        /// <summary>
        /// Gets the key for the Migration component.
        /// </summary>
        public static string Migration => "Migration";
        /// <summary>
        /// Gets the key for the Api component.
        /// </summary>
        public static string Api => "Api";
        /// <summary>
        /// Gets the key for the Unhandled component.
        /// </summary>
        public static string Unhandled => "Unhandled";
        /// <summary>
        /// Gets the key for the Auditlog component.
        /// </summary>
        public static string Auditlog => "Auditlog";
        /// <summary>
        /// Gets the key for the Investigation component.
        /// </summary>
        public static string Investigation => "Investigation";
        /// <summary>
        /// Gets the key for the Upgrade component.
        /// </summary>
        public static string Upgrade => "Upgrade";
        /// <summary>
        /// Gets the key for the Errorpage component.
        /// </summary>
        public static string Errorpage => "Errorpage";
        /// <summary>
        /// Gets the key for the Uac component.
        /// </summary>
        public static string Uac => "Uac";
        /// <summary>
        /// Gets the key for the Importing component.
        /// </summary>
        public static string Importing => "Importing";
        /// <summary>
        /// Gets the key for the Shcema component.
        /// </summary>
        public static string Shcema => "Shcema";
        /// <summary>
        /// Gets the key for the Migrate component.
        /// </summary>
        public static string Migrate => "Migrate";
        /// <summary>
        /// Gets the key for the Schedule component.
        /// </summary>
        public static string Schedule => "Schedule";
        /// <summary>
        /// Gets the key for the Exporting component.
        /// </summary>
        public static string Exporting => "Exporting";
        /// <summary>
        /// Gets the key for the Pub component.
        /// </summary>
        public static string Pub => "Pub";
        /// <summary>
        /// Gets the key for the Illegal component.
        /// </summary>
        public static string Illegal => "Illegal";
        #endregion
    }
}
