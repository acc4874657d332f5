/*
 * Gives typed access to the JSON helper. Each closed type T keeps its own per-thread serializer
 * field, filled from the shared per-thread cache, and the Deserialize methods cast the result to
 * T.
 */
namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;
  using System.Runtime.Serialization.Json;

  public static class JsonDataContractSerializationHelper<T>
    where T : class
  {
    /// <summary>
    /// Serializer can't be reused across different threads.
    /// </summary>
    [ThreadStatic]
    private static DataContractJsonSerializer serializer;

    public static DataContractJsonSerializer GetSerializer()
    {
      // The field is null on each new thread. The first call on a thread takes the instance from
      // the shared cache, so both helpers use the same serializer on that thread.
      if (JsonDataContractSerializationHelper<T>.serializer == null)
      {
        JsonDataContractSerializationHelper<T>.serializer = JsonDataContractSerializationHelper.GetSerializer(typeof(T));
      }

      return JsonDataContractSerializationHelper<T>.serializer;
    }

    public static T Deserialize(Stream stream)
    {
      var serializer = JsonDataContractSerializationHelper<T>.GetSerializer();
      // The 'as' cast turns a result of another type into null instead of throwing.
      return JsonDataContractSerializationHelper.Deserialize(serializer, stream) as T;
    }

    public static T Deserialize(string str)
    {
      var serializer = JsonDataContractSerializationHelper<T>.GetSerializer();
      return JsonDataContractSerializationHelper.Deserialize(serializer, str) as T;
    }

    public static string Serialize(T obj)
    {
      var serializer = JsonDataContractSerializationHelper<T>.GetSerializer();
      return JsonDataContractSerializationHelper.Serialize(serializer, obj);
    }
  }
}
