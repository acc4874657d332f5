namespace Obnevio.AuditAnalytics.Utility
{
    /// <summary>
    /// How a managed endpoint is reached: in process, over WCF, both or not at all.
    /// </summary>
    public enum ManagedServiceType
    {
        None,
        InProcess,
        Wcf,
        Mixed,
    }
}
