/*
 * Holds data service connection settings read from XML attributes and turns the URL strings into
 * Uri values on demand, caching the audit URL and the decoded signing key.
 */
using System;
using System.Xml.Serialization;

#nullable enable
namespace Obnevio.AuditAnalytics.ImportService.Models
{
  /// <summary>
  /// Wrapper type for configuration of Obnevio DataService
  /// </summary>
  [Serializable]
  public sealed class LfdsSettingsNode : PasswordNode
  {
    [XmlAttribute(AttributeName = "StsUrl")]
    public string? StsUrl { get; set; }

    [XmlIgnore]
    public Uri? WebSts
    {
      get
      {
        // A new Uri is built on each read; an invalid string throws UriFormatException here.
        return string.IsNullOrEmpty(this.StsUrl) ? null : new Uri(this.StsUrl);
      }
    }

    public bool UseSSL
    {
      get
      {
        return AuditUrl?.Scheme == "https";
      }
    }

    [XmlAttribute]
    public string? Database { get; set; }

    [XmlAttribute(AttributeName = "AuditUrl")]
    public string? AuditTrailUrl { get; set; }

    [XmlIgnore]
    public Uri? AuditUrl
    {
      get
      {
        // Built once and cached, so later changes to AuditTrailUrl do not affect the returned Uri.
        if (auditUrl == null)
        {
          if (string.IsNullOrEmpty(AuditTrailUrl))
          {
            return null;
          }

          if (!AuditTrailUrl.EndsWith("/"))
          {
            AuditTrailUrl += "/";
          }

          auditUrl = new Uri(AuditTrailUrl);
        }
        return auditUrl;
      }
    }

    [XmlAttribute]
    public string? Organization { get; set; }

    [XmlAttribute(AttributeName = "Username")]
    public string? UserName { get; set; }

    [XmlElement("TokenSigningKey")]
    public TokenSigningKeySettings[]? TokenSigningKey { get; set; }

    private Uri? auditUrl;

    public sealed class TokenSigningKeySettings
    {
      [XmlAttribute]
      public string? Key { get; set; }

      /// <summary>
      /// Keeps 1 when the XML has no Mode attribute.
      /// </summary>
      [XmlAttribute]
      public int Mode { get; set; } = 1;

      private byte[]? keyBytes;
      public byte[] KeyBytes
      {
        get
        {
          if (keyBytes == null)
          {
            // Decoded once and cached; later changes to Key do not refresh the cached bytes.
            keyBytes = Convert.FromBase64String(Key);
          }
          return keyBytes;
        }
        set
        {
          // Setting null clears the cache but leaves Key unchanged, so the next read decodes Key
          // again.
          keyBytes = value;
          if (value != null)
          {
            Key = Convert.ToBase64String(value);
          }
        }
      }
    }
  }
#nullable restore
}
