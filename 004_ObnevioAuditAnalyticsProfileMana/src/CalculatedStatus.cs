namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Status in ProfileManager #UAT0613
    /// </summary>
    public enum CalculatedStatus : byte
    {
        /// <summary>
        /// Pending is 0, so an unset value reads as Pending.
        /// </summary>
        Pending = 0,
        Calculating = 1,
        Finished = 2,
        OK = 3,
        Init = 4,
        InProgress = 5,
        Running = 6,
        Paused = 7,
    }
}
