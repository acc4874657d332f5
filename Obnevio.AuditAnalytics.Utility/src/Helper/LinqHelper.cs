/*
 * Adds a key-based distinct filter and a params form of Concat.
 */
namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.CompilerServices;

  public static class LinqHelper
  {
    public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
      HashSet<TKey> seenKeys = new HashSet<TKey>();
      foreach (TSource element in source)
      {
        // This is lazy, and the first element for each key wins under the key type's default
        // equality.
        if (seenKeys.Add(keySelector(element)))
        {
          yield return element;
        }
      }
    }

    public static IEnumerable<TSource> Concat<TSource>(this IEnumerable<TSource> source, params TSource[] items)
    {
      // The cast binds this to Enumerable.Concat; the bare array would pick this overload again
      // and recurse.
      return source.Concat((IEnumerable<TSource>)items);
    }
  }
}
