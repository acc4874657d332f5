namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Threading;
  using Obnevio.AuditAnalytics.I18n.Properties;

  public static class FrameworkHelper
  {
    /// <summary>
    /// Control characters that may not appear raw in JSON, plus U+FFFF, all replaced with a space
    /// by EscapeInvalidJsonChar. Tab, line feed and carriage return are left out of the list, so
    /// they pass through unchanged.
    /// </summary>
    private static readonly char[] InvalidJsonChars = new char[]
    {
      '\u0000', '\u0001', '\u0002', '\u0003', '\u0004', '\u0005', '\u0006', '\u0007', '\u0008', '\u000b',
      '\u000c', '\u000e', '\u000f', '\u0010', '\u0011', '\u0012', '\u0013', '\u0014', '\u0015', '\u0016',
      '\u0017', '\u0018', '\u0019', '\u001A', '\u001B', '\u001C', '\u001D', '\u001E', '\u001F', '\uFFFF',
    };

    /// <summary>
    /// float.Epsilon is the smallest positive float, so this is true only when the difference is
    /// exactly zero; for example 0.1f + 0.2f compared with 0.3f gives false.
    /// </summary>
    public static bool IsCloseTo(this float source, float target)
    {
      var distance = Math.Abs(source - target);
      return distance < float.Epsilon;
    }

    /// <summary>
    /// Same rule as the float overload: double.Epsilon is the smallest positive double, so only an
    /// exact match returns true.
    /// </summary>
    public static bool IsCloseTo(this double source, double target)
    {
      var distance = Math.Abs(source - target);
      return distance < double.Epsilon;
    }

    public static T SafeClone<T>(this T source)
      where T : class, ICloneable
    {
      return source != null ? source.Clone() as T : null;
    }

    public static void SafeDispose<T>(this T obj)
      where T : class, IDisposable
    {
      obj?.Dispose();
    }

    /// <summary>
    /// Mixes another value into a running hash with XOR; a null or default value leaves the code
    /// unchanged. Because XOR is symmetric, adding the same value twice cancels it out.
    /// </summary>
    public static int GetHashCode<T>(this int originalCode, T another)
    {
      if (EqualityComparer<T>.Default.Equals(another, default(T)))
      {
        return originalCode;
      }

      return originalCode ^ another.GetHashCode();
    }

    /// <summary>
    /// Order-independent dictionary comparison: equal counts plus every key in another found in
    /// source with an equal value. A null value in another throws on Equals, and a null source or
    /// another throws on Count.
    /// </summary>
    public static bool SequenceEqual<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> another)
    {
      if (source.Count != another.Count)
      {
        return false;
      }

      foreach (var pair in another)
      {
        TValue valueOfMe;
        if (!source.TryGetValue(pair.Key, out valueOfMe))
        {
          return false;
        }

        if (!pair.Value.Equals(valueOfMe))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Same as the overload above, but values are compared with the given comparer, so null values
    /// are passed to the comparer instead of throwing.
    /// </summary>
    public static bool SequenceEqual<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> another, IEqualityComparer<TValue> comparer)
    {
      if (source.Count != another.Count)
      {
        return false;
      }

      foreach (var pair in another)
      {
        TValue valueOfMe;
        if (!source.TryGetValue(pair.Key, out valueOfMe))
        {
          return false;
        }

        if (!comparer.Equals(pair.Value, valueOfMe))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Two null dictionaries count as equal; exactly one null counts as unequal.
    /// </summary>
    public static bool SafeSequenceEqual<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> another)
    {
      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another));
    }

    public static bool SafeSequenceEqual<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> another, IEqualityComparer<TValue> comparer)
    {
      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another, comparer));
    }

    public static bool SafeSequenceEqual<T>(this IEnumerable<T> source, IEnumerable<T> another)
    {
      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another));
    }

    /// <summary>
    /// A null sequence and an empty sequence count as equal here; the plain SafeSequenceEqual
    /// treats that pair as unequal. Count() enumerates the non-null side once more before the
    /// comparison runs.
    /// </summary>
    public static bool SafeSequenceEqualNullEqualEmpty<T>(this IEnumerable<T> source, IEnumerable<T> another)
    {
      if (source == null && another != null && another.Count() == 0)
      {
        return true;
      }

      if (another == null && source != null && source.Count() == 0)
      {
        return true;
      }

      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another));
    }

    public static bool SafeSequenceEqual<T>(this IEnumerable<T> source, IEnumerable<T> another, IEqualityComparer<T> comparer)
    {
      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another, comparer));
    }

    public static bool SafeSequenceEqualNullEqualEmpty<T>(this IEnumerable<T> source, IEnumerable<T> another, IEqualityComparer<T> comparer)
    {
      if (source == null && another != null && another.Count() == 0)
      {
        return true;
      }

      if (another == null && source != null && source.Count() == 0)
      {
        return true;
      }

      return (source == null && another == null) || (source != null && another != null && source.SequenceEqual(another, comparer));
    }

    /// <summary>
    /// A null or default value hashes to 0, so for value types default(T), such as 0 or false, also
    /// gives 0.
    /// </summary>
    public static int SafeGetHashCode<T>(this T source)
    {
      if (EqualityComparer<T>.Default.Equals(source, default(T)))
      {
        return 0;
      }
      else
      {
        return source.GetHashCode();
      }
    }

    /// <summary>
    /// The default check uses EqualityComparer&lt;T&gt;.Default, not the comparer passed in, so
    /// default values always hash to 0 whatever the comparer does.
    /// </summary>
    public static int SafeGetHashCode<T>(this T source, IEqualityComparer<T> comparer)
    {
      if (EqualityComparer<T>.Default.Equals(source, default(T)))
      {
        return 0;
      }
      else
      {
        return comparer.GetHashCode(source);
      }
    }

    /// <summary>
    /// XOR of the element hashes, so order does not matter and pairs of equal elements cancel: [a,
    /// a] and [] both give 0.
    /// </summary>
    public static int SafeGetSequenceHashCode<T>(this IEnumerable<T> source)
    {
      if (source == null)
      {
        return 0;
      }

      int result = 0;
      foreach (var one in source)
      {
        result ^= one.SafeGetHashCode();
      }

      return result;
    }

    public static int SafeGetSequenceHashCode<T>(this IEnumerable<T> source, IEqualityComparer<T> comparer)
    {
      if (source == null)
      {
        return 0;
      }

      int result = 0;
      foreach (var one in source)
      {
        result ^= SafeGetHashCode(one, comparer);
      }

      return result;
    }

    /// <summary>
    /// Prefers AssemblyFileVersionAttribute and falls back to the assembly version when the
    /// attribute is absent.
    /// </summary>
    public static string GetBinaryVersion(this Type type)
    {
      var objectAssembly = Assembly.GetAssembly(type);
      var assemblyInfoVersions = objectAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
      var assemblyName = objectAssembly.GetName();
      return (assemblyInfoVersions != null && assemblyInfoVersions.Length > 0) ?
        ((AssemblyFileVersionAttribute)assemblyInfoVersions[0]).Version :
        assemblyName.Version.ToString();
    }

    public static SlimLockHolder EnterReadLockHolder(this ReaderWriterLockSlim locker)
    {
      return SlimLockHolder.EnterReadLock(locker);
    }

    public static SlimLockHolder EnterWriteLockHolder(this ReaderWriterLockSlim locker)
    {
      return SlimLockHolder.EnterWriteLock(locker);
    }

    /// <summary>
    /// Runs the action on every element through a TaskGroup with the context attached, then blocks
    /// until all of them have finished.
    /// </summary>
    public static void RunTasksInContext<T>(this IEnumerable<T> sources, Action<T> action)
    {
      using (var container = new TaskGroup())
      {
        container.AddRange(sources, source =>
        {
          action(source);
        }, supportContext: true);

        container.Start();

        container.WaitAll();
      }
    }

    /// <summary>
    /// Each element is cloned through SafeClone, so null elements stay null and a null array gives
    /// null.
    /// </summary>
    public static T[] DeepCopy<T>(this T[] source)
      where T : class, ICloneable
    {
      return source?.Select(it => it.SafeClone()).ToArray();
    }

    public static List<T> DeepCopy<T>(this List<T> source)
      where T : class, ICloneable
    {
      return source?.Select(it => it.SafeClone()).ToList();
    }

    /// <summary>
    /// Copying the struct values gives an independent array, but reference fields inside each
    /// struct are still shared.
    /// </summary>
    public static T[] DeepValueCopy<T>(this T[] source)
      where T : struct
    {
      return source?.Select(it => it).ToArray();
    }

    public static List<T> DeepValueCopy<T>(this List<T> source)
      where T : struct
    {
      return source?.Select(it => it).ToList();
    }

    public static string GetIso8601String(this DateTime date)
    {
      // Formats the DateTime as it is and appends a literal Z without converting to UTC, so the
      // caller must pass a UTC value.
      return date.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
    }

    public static string GetIso8601String(this DateTimeOffset date)
    {
      return date.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns a json string where any invalid characters are escaped
    /// </summary>
    /// <param name="jsonString">An input json string</param>
    /// <returns>An escaped version of the json string where invalid characters are replaced by space</returns>
    public static string EscapeInvalidJsonChar(this string jsonString)
    {
      // A null input throws on Replace.
      string result = jsonString;
      foreach (var invalidChar in InvalidJsonChars)
      {
        result = result.Replace(new string(invalidChar, 1), " ");
      }

      return result;
    }

    /// <summary>
    /// Checks if file exists by refreshing the <see cref="FileInfo" />'s state.
    /// </summary>
    /// <param name="fileInfo">The <see cref="FileInfo" /> object.</param>
    /// <returns>True if the file exists.</returns>
    /// <exception cref="System.ArgumentNullException">Throws if argument is null</exception>
    /// <remarks>
    /// Use this method instead of <see cref="System.IO.FileInfo.Exists"/> if there is a chance
    /// that the file is deleted after the<see cref="FileInfo" /> is created, and IsExist is checked on the same instance.
    /// </remarks>
    public static bool IsExist(this FileInfo fileInfo)
    {
      if (fileInfo == null)
      {
        throw new ArgumentNullException("fileInfo");
      }

      // make sure that we're checking if the file actually exists by refreshing the FileInfo
      fileInfo.Refresh();
      return fileInfo.Exists;
    }

    /// <summary>
    /// Adds a <paramref name="value"/> with the specified <paramref name="key"/> in the provided <paramref name="dic"/>.
    /// If the <paramref name="dic"/> is null, a new Dictionary will be created.
    /// This method will override any previous entry in the dictionary with the same key.
    /// </summary>
    /// <param name="dic">The Dictionary</param>
    /// <param name="key">The key to add</param>
    /// <param name="value">The value to add </param>
    /// <returns>The modified Dictionary object</returns>
    public static IDictionary<string, object> With(this IDictionary<string, object> dic, string key, object value)
    {
      // Always returns a new case-insensitive dictionary and leaves the input untouched. A null or
      // empty key, or a null value, produces only the copy.
      var newDic = dic == null ? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) : new Dictionary<string, object>(dic, StringComparer.OrdinalIgnoreCase);
      if (!string.IsNullOrEmpty(key) && value != null)
      {
        newDic[key] = value;
      }

      return newDic;
    }

    /// <summary>
    /// Appends a <paramref name="value"/> at the given <paramref name="key"/>
    /// If the key exists it will be overridden. If the
    /// provided <paramref name="dic"/> is null it will be created.
    /// </summary>
    /// <param name="dic">The IDictionary that supports Add(string, object) method</param>
    /// <param name="key">The string key</param>
    /// <param name="value">The object value</param>
    /// <returns>The next object to be used to pass to subsequent Append to continue as fluent api</returns>
    public static IDictionary<string, object> Append(this IDictionary<string, object> dic, string key, object value)
    {
      // Unlike With, this changes the given dictionary in place. A null or empty key, or a null
      // value, returns dic unchanged, even when dic is null.
      if (string.IsNullOrEmpty(key) || value == null)
      {
        return dic;
      }
      else if (dic == null)
      {
        return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { key, value } };
      }

      dic[key] = value;
      return dic;
    }

    /// <summary>
    /// Throws on a null file.
    /// </summary>
    public static string NameWithoutExtension(this FileInfo file) => file.Name.Substring(0, file.Name.Length - file.Extension.Length);
  }
}
