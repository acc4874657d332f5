using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Obnevio.AuditAnalytics.Utility;

public static class Common
{
    /// <summary>
    /// A directory that vanishes during deletion counts as success; other errors get one more
    /// attempt, whose exception propagates.
    /// </summary>
    public static void SafeDeleteDirectory(string directory)
    {
        if (Directory.Exists(directory))
        {
            try
            {
                Directory.Delete(directory, true);
                return;
            }
            catch (DirectoryNotFoundException)
            {
                // This may happen if the backup directory is "rm -rf". There may still have files in the process of being deleted.
                return;
            }
            catch (Exception ex)
            {
                LogHelper.DebugLevelLog(ex);
            }
            Directory.Delete(directory, true);
        }
    }

    /// <summary>
    /// Deletes only top-level files; subdirectories are left in place.
    /// </summary>
    public static void SafeCleanDirectory(string directory)
    {
        if (!Directory.Exists(directory))
        {
            return;
        }
        foreach (var f in Directory.EnumerateFiles(directory))
        {
            File.Delete(f);
        }
    }
    /// <summary>
    /// Determines the index of a specific item in an IEnumerable&lt;T&gt;
    /// </summary>
    /// <typeparam name="T">Sequence Type</typeparam>
    /// <param name="array">Sequence</param>
    /// <param name="item">Item to search</param>
    /// <param name="comparer">The Equalize Method</param>
    /// <returns>Index of item it inside the sequence</returns>
    public static int IndexOf<T>(this IEnumerable<T> array, T item, IEqualityComparer<T> comparer)
    {
        if (array == null)
        {
            return -1;
        }
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }
        // Count and ElementAt re-walk non-list sequences on every step, so lazy sequences are
        // enumerated repeatedly.
        for (var i = 0; i < array.Count(); i++)
        {
            if (comparer.Equals(array.ElementAt(i), item))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Unspecified is taken as already UTC and is relabelled, not shifted; Local is converted.
    /// </summary>
    public static DateTime GetUtcDateTime(DateTime dt)
    {
        switch (dt.Kind)
        {
            case DateTimeKind.Unspecified:
                return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
            case DateTimeKind.Local:
                return dt.ToUniversalTime();
        }
        return dt;
    }
}
