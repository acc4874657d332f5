/*
 * Holds settings for a DynamoDB table: table and key names, key prefix, mode flags and a VPC id.
 */
namespace Obnevio.AuditAnalytics.Utility
{
    public sealed class DynamoDbConfig
    {
        public string TableName { get; set; }
        public string PrimaryKeyPrefix { get; set; }
        public string PrimaryKeyName { get; set; }
        public string RangeKeyName { get; set; }
        public bool CloudMode { get; set; }
        public bool IsCloudDev { get; set; }
        public string VpcId { get; set; }

        /// <summary>
        /// True exactly when IsCloudDev is false; it has no setter of its own.
        /// </summary>
        public bool NoVpcIdInKey => !IsCloudDev;
    }
}
