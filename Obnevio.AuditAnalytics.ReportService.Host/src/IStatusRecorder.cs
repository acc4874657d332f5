/*
 * Internal contract with one member, which records that a customer's data source was searched.
 */
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.ReportService.Models;
using System.Collections.Concurrent;

namespace Obnevio.AuditAnalytics.ReportService
{
    interface IStatusRecorder
    {
        void AddSearchedDataSource(string customerId, string dataSource);
    }
}
