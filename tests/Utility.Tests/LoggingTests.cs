/*
 * Checks that a resource logged through NLog reaches AuditEventSource with its formatted message
 * and payload. NLog sends every logger to NLogEtwTarget, and an in-process EventListener collects
 * what the source writes.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using NLog;
using Obnevio.AuditAnalytics.I18n;
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Xunit;

namespace Utility.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Enables every level and keyword for AuditEventSource only. The queue is concurrent
        /// because events may be written from other threads.
        /// </summary>
        private sealed class AuditListener : EventListener
        {
            public readonly ConcurrentQueue<EventWrittenEventArgs> Events = new();

            protected override void OnEventSourceCreated(EventSource eventSource)
            {
                if (eventSource is AuditEventSource)
                {
                    EnableEvents(eventSource, EventLevel.Verbose, EventKeywords.All);
                }
            }

            protected override void OnEventWritten(EventWrittenEventArgs eventData) => Events.Enqueue(eventData);
        }

        [Fact]
        public void LoggedResourceReachesAuditEventSourceWithItsMessage()
        {
            LogManager.Setup().LoadConfiguration(c => c.ForLogger().WriteTo(new NLogEtwTarget()));
            using var listener = new AuditListener();

            var logged = ResourceWrapper.InfoTrackingTrack.Log(new Dictionary<string, object> { ["module"] = "tests" }, "tracked-42");

            // Matches on both event id and the "tracked-42" argument, since other logging in the
            // process can write the same event id. Single fails on zero or several matches.
            var written = listener.Events.Single(e => e.EventId == logged.EventID && e.Payload.Contains("tracked-42"));
            // The event's message template, formatted with its payload, must equal the logged
            // resource's text.
            Assert.Equal(logged.ToString(), string.Format(written.Message, written.Payload.ToArray()));
            // The last payload item holds the properties dictionary as JSON.
            Assert.Contains("\"module\":\"tests\"", (string)written.Payload.Last());
        }
    }
}
