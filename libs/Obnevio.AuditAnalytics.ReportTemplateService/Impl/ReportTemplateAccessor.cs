/*
 * Applies per-user read and write rules on top of the ReportTemplateManager. Reads go through
 * Visible, which keeps reports of the requested data source that the user may read. Each change
 * runs inside a Manager.Update callback on the metadata list of one store, drafts or saved
 * reports. There, FindWritable checks permission and ClaimName checks the name before the list and
 * content change. Content is kept apart from metadata by report id, and results come back already
 * finished through Task.FromResult.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.ReportTemplateService.Utilities;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ReportTemplateService.Impl
{
    /// <summary>
    /// The local store as the user userId sees it. A user reads the reports they own, the shared
    /// ones and the predefined ones (no owner); they change only their own writable reports.
    /// </summary>
    public sealed class ReportTemplateAccessor : IReportTemplateService
    {
        private ReportTemplateManager Manager { get; }

        private string UserId { get; }

        public ReportTemplateAccessor(ReportTemplateManager manager, string userId)
        {
            Manager = manager;
            UserId = userId;
        }

        /// <summary>
        /// Owners and names compare ignoring case, so "Alice" matches "alice"; ids and data sources
        /// compare with == and must match exactly.
        /// </summary>
        private static bool Same(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A report with no owner is predefined and readable by all; IsPublic counts only when it
        /// is true, so null means not shared.
        /// </summary>
        private bool CanRead(ReportMetadata metadata) => string.IsNullOrEmpty(metadata.Owner) || metadata.IsPublic == true || Same(metadata.Owner, UserId);

        private bool CanWrite(ReportMetadata metadata) => metadata.Writable && Same(metadata.Owner, UserId);

        private IEnumerable<ReportMetadata> Visible(string dataSource, bool isDraft = false) =>
            Manager.ReadMetadata(isDraft).Where(m => m.DataSource == dataSource && CanRead(m));

        private ReportMetadata FindWritable(List<ReportMetadata> list, string dataSource, string reportId)
        {
            // A missing report and one the user may not change raise the same permission warning,
            // so callers cannot tell them apart.
            var metadata = list.Find(m => m.Id == reportId && m.DataSource == dataSource);
            if (metadata == null || !CanWrite(metadata))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnAccesscontrolNoPermissionsForReport));
            }
            return metadata;
        }

        /// <summary>
        /// Throws when name is blank or reserved, or when another report of the data source that
        /// the user sees has it and force may not replace that report; a replaced report is deleted.
        /// </summary>
        private void ClaimName(List<ReportMetadata> list, string dataSource, string reportId, string name, bool force)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnValidationReportNameInvalid, name));
            }
            if (ReportNameHelper.IsReservedNames(name))
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnValidationReportNameReserved, name));
            }
            // The report itself is excluded by id, so keeping its name or changing only its case
            // passes; only reports the user can read count, so another user's private report with
            // that name does not block.
            var clash = list.Find(m => m.DataSource == dataSource && m.Id != reportId && Same(m.Name, name) && CanRead(m));
            if (clash != null)
            {
                // force replaces only a report the user could write; a shared report of another
                // user with that name still throws.
                if (!force || !CanWrite(clash))
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.WarnValidationReportNameExist, name));
                }
                // The clashing entry and its content are gone before the caller adds or renames
                // its own entry, so the name is not held twice.
                list.Remove(clash);
                Manager.DeleteContent(false, clash.Id);
            }
        }

        public Task<IEnumerable<ReportMetadata>> GetReports(string dataSource, bool writable = false, CancellationToken cancellationToken = default)
        {
            return Task.FromResult<IEnumerable<ReportMetadata>>(Visible(dataSource).Where(m => !writable || CanWrite(m)).ToArray());
        }

        public Task<IEnumerable<ReportMetadata>> GetReportsByName(string dataSource, string name, CancellationToken cancellationToken = default)
        {
            return Task.FromResult<IEnumerable<ReportMetadata>>(Visible(dataSource).Where(m => Same(m.Name, name)).ToArray());
        }

        public Task<ReportTemplate> LoadReport(string dataSource, string reportId, bool isDraft = false, CancellationToken cancellationToken = default)
        {
            // isDraft picks draft metadata and content; an id the user cannot read gives null,
            // just as an unknown id does.
            var metadata = Visible(dataSource, isDraft).FirstOrDefault(m => m.Id == reportId);
            return Task.FromResult(metadata == null ? null : new ReportTemplate
            {
                Metadata = metadata,
                Content = Manager.ReadContent(isDraft, metadata.Id),
                IsDraft = isDraft,
            });
        }

        public Task<ReportMetadata> SaveReport(string dataSource, ReportTemplate template, bool force = false, CancellationToken cancellationToken = default)
        {
            var isDraft = template.IsDraft;
            return Task.FromResult(Manager.Update(isDraft, list =>
            {
                // No id means a new report; an id must name a report in this same store that the
                // user may write, else the call throws.
                var existing = template.Metadata.Id == null ? null : FindWritable(list, dataSource, template.Metadata.Id);
                // Drafts skip the name rules, so draft names may be blank or repeat.
                if (!isDraft)
                {
                    ClaimName(list, dataSource, existing?.Id, template.Metadata.Name, force);
                }
                // The entry is rebuilt rather than edited: the caller becomes owner, a draft is
                // never public, and fields of the old entry not set here are not kept.
                var metadata = new ReportMetadata
                {
                    Id = existing?.Id ?? Guid.NewGuid().ToString(),
                    Name = template.Metadata.Name,
                    DataSource = dataSource,
                    Owner = UserId,
                    IsPublic = !isDraft && template.Metadata.IsPublic == true,
                    Writable = true,
                    LastModifiedTime = DateTime.UtcNow,
                };
                // Content is written before the list changes; for a new report existing is null
                // and List.Remove(null) simply returns false.
                Manager.WriteContent(isDraft, metadata.Id, template.Content);
                list.Remove(existing);
                list.Add(metadata);
                return metadata;
            }));
        }

        public Task<string> RenameReport(string dataSource, string reportId, string newName, bool force = false, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Manager.Update(false, list =>
            {
                // Permission is checked before the name, so a report the user may not change fails
                // with the permission warning even when the name is also taken.
                var metadata = FindWritable(list, dataSource, reportId);
                ClaimName(list, dataSource, reportId, newName, force);
                metadata.Name = newName;
                metadata.LastModifiedTime = DateTime.UtcNow;
                return metadata.ShortId;
            }));
        }

        public Task ShareReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
        {
            // Only the owner of a writable report may share it; anyone else gets the permission
            // warning.
            return Task.FromResult(Manager.Update(false, list => FindWritable(list, dataSource, reportId).IsPublic = true));
        }

        public Task<bool> DeleteReport(string dataSource, string reportId, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Manager.Update(false, list =>
            {
                var metadata = list.Find(m => m.Id == reportId && m.DataSource == dataSource);
                // Unlike the other changes, a missing or locked report gives false instead of
                // throwing.
                if (metadata == null || !CanWrite(metadata))
                {
                    return false;
                }
                list.Remove(metadata);
                Manager.DeleteContent(false, reportId);
                return true;
            }));
        }
    }
}
