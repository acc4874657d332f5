namespace Obnevio.AuditAnalytics.Utility.Helper.Encryption
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Security.Cryptography;
  using System.Text;

  /// <summary>
  /// AES under a key kept in a file on this machine, so the services and sites here decrypt what
  /// any of them stored. The key file is created on first use.
  /// </summary>
  public static class DataProtectionEncryptionHelper
  {
    private const int IvLength = 16;

    private static readonly string KeyFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Obnevio", "AuditAnalytics", "DataProtection.key");

    private static readonly Lazy<byte[]> Key = new Lazy<byte[]>(LoadKey);

    /// <summary>
    /// Gives Base64 of the random IV followed by the cipher text.
    /// </summary>
    public static string Encrypt(string plainText)
    {
      using (var aes = Aes.Create())
      {
        aes.Key = Key.Value;
        using (var encryptor = aes.CreateEncryptor())
        {
          var plain = Encoding.UTF8.GetBytes(plainText);
          return Convert.ToBase64String(aes.IV.Concat(encryptor.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
        }
      }
    }

    public static string Decrypt(string encryptedText)
    {
      var data = Convert.FromBase64String(encryptedText);
      using (var aes = Aes.Create())
      {
        aes.Key = Key.Value;
        aes.IV = data.Take(IvLength).ToArray();
        using (var decryptor = aes.CreateDecryptor())
        {
          return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, IvLength, data.Length - IvLength));
        }
      }
    }

    /// <summary>
    /// A new key is written aside and moved into place, so when two processes start at once the
    /// first key stays and both read it.
    /// </summary>
    private static byte[] LoadKey()
    {
      if (!File.Exists(KeyFile))
      {
        Directory.CreateDirectory(Path.GetDirectoryName(KeyFile));
        var newKeyFile = KeyFile + "." + Guid.NewGuid().ToString("N");
        using (var aes = Aes.Create())
        {
          File.WriteAllBytes(newKeyFile, aes.Key);
        }
        try
        {
          File.Move(newKeyFile, KeyFile);
        }
        catch (IOException)
        {
          File.Delete(newKeyFile);
        }
      }

      return File.ReadAllBytes(KeyFile);
    }
  }
}
