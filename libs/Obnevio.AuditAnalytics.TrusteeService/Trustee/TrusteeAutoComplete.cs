namespace Obnevio.AuditAnalytics.TrusteeService.Trustee
{
    public sealed class TrusteeAutoCompleteInput
    {
        /// <summary>
        /// isLfsSchema: the data source uses repository accounts, whose names carry no domain.
        /// </summary>
        public TrusteeAutoCompleteInput(string name, bool isLfsSchema)
        {
            Name = name;
            IsLfsSchema = isLfsSchema;
        }

        public string Name { get; }

        public bool IsLfsSchema { get; }
    }

    public sealed class TrusteeAutoCompleteSuggestion
    {
        /// <summary>
        /// The name a report filters on: "DOMAIN\name" for directory accounts, the bare name for
        /// repository accounts.
        /// </summary>
        public string Name { get; set; }

        public string DisplayName { get; set; }
    }
}
