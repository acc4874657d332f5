/*
 * Plain settings for an S3 bucket location, VPC and environment; only the key prefix setter adds
 * logic.
 */
namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    public class AWSS3Profile
    {
        private string s3KeyPrefix = string.Empty;

        public string S3BucketName { get; set; }

        public string S3BucketRegion { get; set; }

        public string S3KeyPrefix
        {
            get
            {
                return s3KeyPrefix;
            }
            set
            {
                // Null or empty stays empty; otherwise all trailing slashes are trimmed and one is
                // appended, so "logs//" and "logs" both store "logs/".
                s3KeyPrefix = string.IsNullOrEmpty(value) ? string.Empty : value.TrimEnd('/') + "/";
            }
        }

        public string VpcId { get; set; }

        public string Environment { get; set; }
    }
}
