using System;
using System.Xml.Serialization;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Wrapper type for a repository that can have service sync to
  /// </summary>
  [Serializable]
  [XmlRoot("Repository")]
  public sealed class RepositoryNode
  {
    [XmlAttribute]
    public string? Name { get; set; }

    [XmlAttribute]
    public string? Server { get; set; }

    [XmlAttribute]
    public string? Guid { get; set; }

    /// <summary>
    /// The XML attribute is spelled UseSSL; renaming it breaks reading existing files.
    /// </summary>
    [XmlAttribute(AttributeName = "UseSSL")]
    public bool UseSsl { get; set; }

    [XmlAttribute]
    public string? FtsServer { get; set; }

    /// <summary>
    /// The credentials to connect to this repository
    /// </summary>
    [XmlElement]
    public Credential? Credentials { get; set; }

    /// <summary>
    /// Serialized as a SearchableData element holding DateRange children; a null array writes no
    /// element.
    /// </summary>
    [XmlArray("SearchableData")]
    [XmlArrayItem("DateRange")]
    public DateRangeNode[]? DateRanges { get; set; }

    /// <summary>
    /// Defaults to false when the attribute is absent.
    /// </summary>
    [XmlAttribute]
    public bool Default { get; set; }
  }

  /// <summary>
  /// Wrapper type for data's date range
  /// </summary>
  [Serializable]
  public sealed class DateRangeNode
  {
    [XmlAttribute]
    public string? Id { get; set; }

    public DateNode? StartDate { get; set; }

    public DateNode? EndDate { get; set; }

    [Serializable]
    public sealed class DateNode
    {
      [XmlAttribute]
      public string? Type { get; set; }

      [XmlAttribute]
      public string? Value { get; set; }
    }
  }
}
#nullable restore
