/*
 * Byte-backed calculation states with four distinct values (0, 1, 2, 7); Init, InProgress, Running
 * and OK are aliases of those values.
 */
namespace Obnevio.AuditAnalytics.ProfileManager.Models
{
    /// <summary>
    /// Status in ProfileManager #UAT0613
    /// </summary>
    public enum CalculatedStatus : byte
    {
        Pending = 0,
        Calculating = 1,
        Finished = 2,
        Paused = 7,
        Init = Pending,
        InProgress = Calculating,
        Running = Calculating,
        OK = Finished,
    }
}
