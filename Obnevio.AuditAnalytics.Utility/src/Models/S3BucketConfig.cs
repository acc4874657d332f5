/*
 * Plain settings holder for an S3 bucket's name and region, together with a VPC id and a cloud-dev
 * flag.
 */
namespace Obnevio.AuditAnalytics.Utility.Models
{
    public sealed class S3BucketConfig
    {
        public bool IsCloudDev { get; set; }
        public string VpcId { get; set; }

        public string BucketName { get; set; }

        public string BucketRegion { get; set; }
    }
}
