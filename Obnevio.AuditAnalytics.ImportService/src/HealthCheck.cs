/*
 * Builds a health report from the shared ServiceStatus counters and the configured HealthOptions
 * limits. Checks run in a fixed order: two warning checks first, then three failure checks that
 * only ever raise the status. A later check therefore never lowers a failure to a warning. Each
 * check that fires adds an error and a follow-up action. Output ends up holding the last failure
 * message, or the joined warning text if no failure check fired.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Obnevio.AuditAnalytics.ImportService.Models;
using Obnevio.AuditAnalytics.Utility;
using HealthCheckResult = Obnevio.AuditAnalytics.ImportService.Models.HealthCheckResult;

namespace Obnevio.AuditAnalytics.ImportService
{
    internal sealed class HealthCheck : IHealthCheck
    {
        public HealthCheck(Configuration config, ServiceStatus progress)
        {
            Progress = progress;
            Health = config.Health;
        }

        private ServiceStatus Progress { get; }

        private HealthOptions Health { get; }

        public async Task<HealthCheckResult> GetHealth(CancellationToken cancellationToken = default)
        {
            HealthCheckResult result = new HealthCheckResult { Status = CheckStatus.Normal, Output = "Ok", PendingSize = Progress.PendingSize
            , FailedRepositoryRatio = Progress.FailedRepositoryRatio , MetadataServiceFailure = Progress.MetadataServiceFailed};
            var actions = new List<string>();
            var errors = new List<string>();
            // Example: with MaxPendingSize 100 and 150 pending, the status becomes Warning and
            // Output is replaced by Overload(>100).
            if (result.PendingSize > this.Health.MaxPendingSize)
            {
                result.Status = CheckStatus.Warning;
                result.Output = $"Overload(>{this.Health.MaxPendingSize}).";

                actions.Add("Two many repository there, trying to add more instance to handle those repositories.");
                errors.Add(result.Output);
            }

            if (!string.IsNullOrEmpty(Progress.OutdateRepository))
            {
                result.Status = CheckStatus.Warning;
                // The outdated message is added to the current Output on a new line, so the error
                // recorded below includes any earlier Output text.
                result.Output = string.IsNullOrEmpty(result.Output) ? Progress.OutdateRepository + " are not processed for a long time."
                : $"{result.Output}{Environment.NewLine}{Progress.OutdateRepository} are not processed for a long time.";

                actions.Add($"First checking if there are reposisories with large amount of audit logs, as such repository might blocking the processing of other repositories."
                    + $" Then checking which repositories are not available. And checking if only Import service suffering such problem.");
                errors.Add(result.Output);
            }

            if(result.MetadataServiceFailure > Health.MaxMetadataServiceFailure)
            {
                // CheckStatus is compared by order, so the status is raised to Failure but never
                // lowered from a higher value.
                if(result.Status < CheckStatus.Failure)
                {
                    result.Status = CheckStatus.Failure;
                }
                // Failure checks replace Output instead of appending to it. With several failures
                // only the last message stays in Output, while errors keeps every message.
                result.Output = "Connection issues with metadata service.";

                actions.Add($"Checking with Cloud Infrastructure if the instance is suffering network issues.");
                errors.Add(result.Output);
            }

            if (!string.IsNullOrEmpty(Progress.UnavailableRepository))
            {
                if (result.Status < CheckStatus.Failure)
                {
                    result.Status = CheckStatus.Failure;
                }
                result.Output = Progress.UnavailableRepository + " are not available for a long time.";

                actions.Add($"First checking which repositories are not available. Then check if only Import service suffering such problem.");
                errors.Add(result.Output);
            }


            if (result.FailedRepositoryRatio > Health.MaxFailedRepoRatio)
            {
                if (result.Status < CheckStatus.Failure)
                {
                    result.Status = CheckStatus.Failure;
                }
                result.Output = $"Too many failed repositories.";

                actions.Add($"If server team changed audit log related codes, please make sure Audit Analytics akonwledging the changes and making changes accordingly.");
                errors.Add(result.Output);
            }

            // Error codes and follow-up actions are attached only when some check fired; a Normal
            // result leaves them unset.
            if(result.Status != CheckStatus.Normal)
            {
                result.ErrorCodes = errors.ToArray();
                result.FollowUpActions = actions.ToArray();
            }
            // All the work is synchronous; the returned task is already complete.
            return await Task.FromResult(result).ConfigureAwait(false);
        }
    }
}
