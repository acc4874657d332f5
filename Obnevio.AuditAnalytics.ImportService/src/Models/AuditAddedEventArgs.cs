using System;

namespace Obnevio.AuditAnalytics.ImportService.Models
{
    /// <summary>
    /// Event data raised when audit events have been added.
    /// </summary>
    internal sealed class AuditAddedEventArgs : EventArgs
    {
        /// <summary>
        /// The number of added events.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// The id of the first added event.
        /// </summary>
        public long FirstAddedEventId { get; set; }

        /// <summary>
        /// The time of the first added event.
        /// </summary>
        public DateTime FirstAddedEventTime { get; set; }

        /// <summary>
        /// The id of the last added event.
        /// </summary>
        public long LastAddedEventId { get; set; }

        /// <summary>
        /// The time of the last added event.
        /// </summary>
        public DateTime LastAddedEventTime { get; set; }

        /// <summary>
        /// The largest id of the added events.
        /// </summary>
        public long MaxAddedEventId { get; set; }

        /// <summary>
        /// The time of the event with the largest id.
        /// </summary>
        public DateTime MaxAddedEventTime { get; set; }
    }
}
