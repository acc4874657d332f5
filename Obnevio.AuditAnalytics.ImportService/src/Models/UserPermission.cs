using System;
using System.Xml.Serialization;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Wrapper type for Allowed Trustee and Denied Trustee of a repository used in legecy configuration
  /// </summary>
  [Serializable]
  [XmlRoot("Repository")]
  public sealed class UserPermission
  {
    /// <summary>
    /// Gets or sets repository name or the display name
    /// </summary>
    [XmlAttribute]
    public string? Name { get; set; }

    [XmlAttribute]
    public string? Server { get; set; }

    /// <summary>
    /// Returns all allowed trustee in this repository
    /// </summary>
    [XmlArray("Allow")]
    [XmlArrayItem("Trustee")]
    public TrusteeNode[]? Allowed { get; set; }

    /// <summary>
    /// Returns all denied trustee in this repository
    /// </summary>
    [XmlArray("Deny")]
    [XmlArrayItem("Trustee")]
    public TrusteeNode[]? Denied { get; set; }

    /// <summary>
    /// Wrapper type for a trustee used in legecy configuration
    /// </summary>
    [Serializable]
    [XmlRoot("Trustee")]
    public sealed class TrusteeNode
    {
      private string? displayName;

      /// <summary>
      /// Gets or sets trustee's display name
      /// </summary>
      [XmlIgnore]
      public string DisplayName
      {
        get
        {
          if (displayName == null)
          {
            // Without a SID the name is built from domain and trustee name, for example
            // "CORP\alice"; null parts leave "\" with empty sides.
            if (string.IsNullOrEmpty(TrusteeSid))
            {
              displayName = $"{DomainName}\\{TrusteeName}";
            }
            else
            {
              // With a SID the name comes only from the DisplayName attribute, which can be null
              // despite the non-nullable type.
              displayName = DisplayNameAttr;
            }
          }

          // Computed once and cached; later changes to the source attributes are not seen unless
          // DisplayName is set.
          return displayName;
        }
        set
        {
          displayName = value;
          // Kept in step so the value set here is what gets written to XML.
          DisplayNameAttr = value;
        }
      }

      [XmlAttribute("DisplayName")]
      public string? DisplayNameAttr { get; set; }

      [XmlIgnore]
      public bool IsUser
      {
        get
        {
          // Only the text "true", in any case, counts; a missing, "1" or other value is false.
          return bool.TrueString.Equals(IsUserStr, StringComparison.InvariantCultureIgnoreCase);
        }
      }

      [XmlAttribute("IsUser")]
      public string? IsUserStr { get; set; }

      /// <summary>
      /// Gets trustee's SID
      /// </summary>
      [XmlAttribute]
      public string? TrusteeSid { get; set; }

      /// <summary>
      /// Gets trustee's domain name
      /// </summary>
      [XmlAttribute]
      public string? DomainName { get; set; }

      /// <summary>
      /// Gets trustee's name
      /// </summary>
      [XmlAttribute]
      public string? TrusteeName { get; set; }
    }
  }

  [Serializable]
  [XmlRoot("Drive")]
  public sealed class AuditDataLocation
  {
    /// <summary>
    /// Each Drive element of the legacy configuration carries one audit data folder path.
    /// </summary>
    [XmlAttribute]
    public string? Path { get; set; }
  }
}
#nullable restore
