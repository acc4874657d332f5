/*
 * Reads and writes values under HKEY_LOCAL_MACHINE, always through the 64-bit registry view, so a
 * 32-bit process sees the same keys as a 64-bit one.
 */
namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using Microsoft.Win32;

  public static class RegistryHelper
  {
    public static string GetValueFromHKLM(string registryPath, string registryKey)
    {
      using (RegistryKey baseKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      {
        using (RegistryKey registrySubKey = baseKeyLocalMachine.OpenSubKey(registryPath))
        {
          // A missing subkey or value gives null, and any other value comes back as its ToString
          // text.
          return registrySubKey?.GetValue(registryKey)?.ToString();
        }
      }
    }

    public static void SetValueToHKLM(string registryPath, string registryKey, object value)
    {
      using (RegistryKey baseKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      {
        // CreateSubKey opens the path for writing and creates any keys that are missing.
        using (RegistryKey registrySubKey = baseKeyLocalMachine.CreateSubKey(registryPath))
        {
          registrySubKey.SetValue(registryKey, value);
        }
      }
    }

    public static string[] GetKeysFromHKLM(string registryPath)
    {
      using (RegistryKey baseKeyLocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
      {
        using (RegistryKey registrySubKey = baseKeyLocalMachine.OpenSubKey(registryPath))
        {
          // Returns the value names under the key, not its subkeys, and an empty array when the
          // key is absent.
          return registrySubKey?.GetValueNames() ?? new string[0];
        }
      }
    }
  }
}
