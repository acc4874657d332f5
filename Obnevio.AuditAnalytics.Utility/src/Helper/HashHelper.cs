namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Security.Cryptography;
  using System.Text;

  public static class HashHelper
  {
    /// <summary>
    /// Base64 of the SHA-256 hash of the UTF-8 text.
    /// </summary>
    public static string ToSha256(this string source)
    {
      using (var sha = SHA256.Create())
      {
        return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(source)));
      }
    }
  }
}
