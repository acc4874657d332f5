// Stand-in for the full-text search engine client library (Obnevio.FTSClient): catalog, indexing and result data the callers exchange with the engine.
using System;
using System.IO;

namespace Obnevio.FTSClient
{
    public enum CatalogStatus
    {
        Stopped,
        Running,
        PendingStop,
    }

    public enum EngineStatus
    {
        Running,
    }

    public sealed class CatalogConfig
    {
        public Guid? ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Language { get; set; }
        public bool IsAutoArchiving { get; set; }
    }

    public sealed class CatalogInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public CatalogStatus Status { get; set; }
    }

    /// <summary>Ages in seconds; a null AgeLimit means retention is off.</summary>
    public sealed class AutoArchivingOption
    {
        public int? AgeLimit { get; set; }
        public int? Postponement { get; set; }
    }

    public sealed class AutoArchivingIndexState
    {
        public int ArchiveID { get; set; }
        public DateTime? EndDate { get; set; }
        public long DocumentCount { get; set; }
    }

    public sealed class FtsVersion
    {
        public int[] ApiVersion { get; set; }
        public string BinaryVersion { get; set; }
    }

    public sealed class HighAvailabilityCatalogConfig
    {
        public CatalogNode[] Nodes { get; set; }
    }

    public sealed class CatalogNode
    {
        public NodeConnectionInfo ConnectionInfo { get; set; }
    }

    public sealed class NodeConnectionInfo
    {
        public string Host { get; set; }
    }

    /// <summary>One record to index: a UTF-16 JSON object read by the named high-level indexing template.</summary>
    public sealed class PropertyRecord
    {
        public PropertyRecord(Stream content, string templateName)
        {
            Content = content;
            TemplateName = templateName;
        }

        public PropertyRecord(int id, Stream content, string templateName) : this(content, templateName)
        {
            Id = id;
        }

        public int? Id { get; }
        public Stream Content { get; }
        public string TemplateName { get; }
    }

    public sealed class HighlevelIndexingTemplateWrapperForSet
    {
        public HighlevelIndexingTemplate HighlevelIndexingTemplate { get; set; }
        public HighlevelIndexingFieldMetadataUpdate[] HighlevelIndexingMetadataFields { get; set; }
    }

    public sealed class HighlevelIndexingTemplate
    {
        public string Name { get; set; }
        public HighlevelIndexingDocumentType Type { get; set; }
        public HighlevelIndexingDocumentRules DocumentRules { get; set; }
    }

    public enum HighlevelIndexingDocumentType
    {
        Record,
    }

    public sealed class HighlevelIndexingDocumentRules
    {
        public HighlevelIndexingContentRule[] ContentRules { get; set; }
        public string KeyPath { get; set; }
        public string TimestampPath { get; set; }
    }

    /// <summary>XPath selects nodes of the record; Index keeps their values, Record and IncludeDescendants keep the whole subtree.</summary>
    public sealed class HighlevelIndexingContentRule
    {
        public string XPath { get; set; }
        public string FriendlyName { get; set; }
        public HighlevelIndexingFieldOperation FieldOperation { get; set; }
    }

    public enum HighlevelIndexingFieldOperation
    {
        Index,
        Record,
        IncludeDescendants,
    }

    public sealed class HighlevelIndexingFieldMetadataUpdate
    {
        public HighlevelIndexingFieldMetadata Field { get; set; }
        public string OldFriendlyName { get; set; }
    }

    public sealed class HighlevelIndexingFieldMetadata
    {
        public string FriendlyName { get; set; }
        public bool IsUniqueOnFriendlyName { get; set; }
        public HighlevelIndexingFieldIndexOperation FieldOperation { get; set; }
        public IndexOperationGroup CustomizedIndexOption { get; set; }
        public UnionIndexType? FieldType { get; set; }
    }

    public enum HighlevelIndexingFieldIndexOperation
    {
        Default,
        Custom,
    }

    public sealed class IndexOperationGroup
    {
        public bool RawIndex { get; set; }
        public bool RawStore { get; set; }
    }

    /// <summary>
    /// Field types. The Digital* names, used in indexing templates, are the same values as the
    /// runtime types the catalog metadata reports for them.
    /// </summary>
    public enum UnionIndexType
    {
        Fulltext,
        String,
        Int64,
        Double,
        Single,
        Boolean,
        DateTime,
        DateTimeOffset,
        Date,
        TimeSpan,
        Guid,
        Uri,
        ItemId,
        Blob,
        Pages,
        List,
        DigitalString = String,
        DigitalLong = Int64,
        DigitalShort = Int64,
        DigitalDouble = Double,
        DigitalCurrency = Double,
        DigitalDateTime = DateTime,
        DigitalBlob = Blob,
    }

    public sealed class HighlevelIndexingTemplateResult
    {
        public HighlevelIndexingSetConfigResult HighlevelIndexingSetConfigResult { get; set; }
    }

    public sealed class HighlevelIndexingSetConfigResult
    {
        public bool Applied { get; set; }
    }

    public sealed class GetSearchResultOptions
    {
        public GetSearchResultDetailedOptions DetailedOptions { get; set; }
        public int? StartPos { get; set; }
        public int? MaxCount { get; set; }
        public bool IsDetailed { get; set; }
        public bool IsHighlevel { get; set; }
        public bool IsRawHighlight { get; set; }
        public bool IsFlat { get; set; }
        public bool IsOData { get; set; }
        public int PaginationNumber { get; set; }
    }

    public sealed class GetSearchResultDetailedOptions
    {
        /// <summary>The fields returned for each hit; all fields when empty.</summary>
        public ResultPayloadOption[] ResultPayloadOptions { get; set; }
    }

    public sealed class ResultPayloadOption
    {
        public string FriendlyName { get; set; }
    }

    public sealed class HighlevelSearchResult
    {
        public long TotalDocumentNum { get; set; }
        public HighlevelSearchResultOfDocument[] DocumentsOrDefault { get; set; }
    }

    public sealed class HighlevelSearchResultOfDocument
    {
        public HighlevelSearchResultOfContent[] ContentsOrDefault { get; set; }
    }

    public sealed class HighlevelSearchResultOfContent
    {
        public string FriendlyName { get; set; }
        public string TextContent { get; set; }
    }
}
