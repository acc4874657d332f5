using Obnevio.AuditAnalytics.ImportService.Utilities;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Impl;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json;
using System;
using Obnevio.AuditAnalytics.I18n.Properties;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /* Sample
     * "Health":{
		    "MaxRepoContinueFailure":5
	    },
    */
    /// <summary>
    /// Details for thresholds
    /// </summary>
    public sealed class HealthOptions
    {
        /// <summary>
        /// Max number of repository access failure before concluding the repository to be invalid.
        /// </summary>
        [JsonProperty("MaxRepoContinueFailure")]
        private int maxRepoContinueFailure;
        /// <summary>
        /// Max number of repository access failure before concluding the repository to be invalid.
        /// </summary>
        [JsonIgnore]
        public int MaxRepoContinueFailure
        {
            get
            {
                // Zero, negative or missing values become 3 consecutive failures.
                if (maxRepoContinueFailure <= 0) maxRepoContinueFailure = 3;
                return maxRepoContinueFailure;
            }
            set
            {
                maxRepoContinueFailure = value;
            }
        }

        /// <summary>
        /// Max time for which repository access fail is retried.
        /// </summary>
        [JsonProperty("MaxRepoFailureTime")]
        internal double maxRepoFailureTime;
        /// <summary>
        /// Max time (in hours) for which repository access fail is retried.
        /// </summary>
        [JsonIgnore]
        public TimeSpan MaxRepoFailureTime
        {
            get
            {
                // Missing or non-positive hours default to 4; values up to 0.5 hours are kept but
                // log a warning on every read.
                if (maxRepoFailureTime <= 0) maxRepoFailureTime = 4;
                if (maxRepoFailureTime <= 0.5/*30 minutes*/)
                {
                    // too frequent repository failure interval setting at %1 hour(s) can cause your audit data to fall out of sync.
                    LogHelper.Log(ResourceWrapper.WarnConfigurationRepositoryFailureIntervalTooSmall, string.Format("{0}", maxRepoFailureTime));
                }
                return TimeSpan.FromHours(maxRepoFailureTime);
            }
            set
            {
                // Stored as fractional hours, so 90 minutes is stored as 1.5.
                maxRepoFailureTime = value.TotalHours;
            }
        }

        /// <summary>
        /// Max size of the queue containing pending files.
        /// </summary>
        [JsonProperty("MaxPendingSize")]
        internal int maxPendingSize;
        /// <summary>
        /// Max size of the queue containing pending files.
        /// </summary>
        [JsonIgnore]
        public int MaxPendingSize
        {
            get
            {
                // A non-positive queue size becomes 100.
                if (maxPendingSize <= 0) maxPendingSize = 100;
                return maxPendingSize;
            }
            set
            {
                maxPendingSize = value;
            }
        }

        /// <summary>
        /// Max percentage of entries allowed to fail validation before the import operation is stopped.
        /// </summary>
        [JsonProperty("MaxFailureRatio")]
        internal double maxFailureRatio;
        /// <summary>
        /// Max percentage of entries allowed to fail validation before the import operation is stopped.
        /// </summary>
        [JsonIgnore]
        public double MaxFailureRatio
        {
            get
            {
                // Expressed as a fraction, not a percent: .25 means a quarter of entries may fail.
                if (maxFailureRatio <= 0) maxFailureRatio = .25;
                return maxFailureRatio;
            }
            set
            {
                maxFailureRatio = value;
            }
        }

        /// <summary>
        /// Max percentage of repositories allowed to continuously fail before the service is stopped.
        /// </summary>
        [JsonProperty("MaxFailedRepoRatio")]
        internal double maxFailedRepoRatio;
        /// <summary>
        /// Max percentage of repositories allowed to continuously fail before the service is stopped.
        /// </summary>
        [JsonIgnore]
        public double MaxFailedRepoRatio
        {
            get
            {
                // Also a fraction: .1 means 10 percent of repositories.
                if (maxFailedRepoRatio <= 0) maxFailedRepoRatio = .1;
                return maxFailedRepoRatio;
            }
            set
            {
                maxFailedRepoRatio = value;
            }
        }

        /// <summary>
        /// When community mode is on, limits number of times to retry connecting to the metadata service before the service will be stopped.
        /// </summary>
        [JsonProperty("MaxMetadataServiceFailure")]
        internal int maxMetadataServiceFailure;
        /// <summary>
        /// When community mode is on, limits number of times to retry connecting to the metadata service before the service will be stopped.
        /// </summary>
        [JsonIgnore]
        public int MaxMetadataServiceFailure
        {
            get
            {
                // A non-positive limit becomes 3 retries.
                if (maxMetadataServiceFailure <= 0) maxMetadataServiceFailure = 3;
                return maxMetadataServiceFailure;
            }
            set
            {
                maxMetadataServiceFailure = value;
            }
        }
    }
}
