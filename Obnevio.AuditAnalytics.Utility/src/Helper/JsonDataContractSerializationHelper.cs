/*
 * Builds and caches DataContractJsonSerializer instances per thread and per type, and converts
 * between objects and JSON through in-memory streams. The string overloads feed into the stream
 * overloads, and each Type-based overload fetches its serializer from GetSerializer first.
 */
namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.IO;

  using System.Runtime.Serialization.Json;

  internal static class JsonDataContractSerializationHelper
  {
     /// <summary>
     /// This is a per-thread cache, and a ThreadStatic field starts out null on each new thread, so
     /// GetSerializer creates the dictionary lazily instead of using an initializer.
     /// </summary>
     [ThreadStatic]
    private static Dictionary<Type, DataContractJsonSerializer> serializers;

     public static DataContractJsonSerializer GetSerializer(Type type)
     {
      if (serializers == null)
      {
         serializers = new Dictionary<Type, DataContractJsonSerializer>();
      }
      
      DataContractJsonSerializer serializer;
      if (!serializers.TryGetValue(type, out serializer))
      {
        serializer = new DataContractJsonSerializer(type);
        serializers[type] = serializer;
      }

      return serializer;
     }

    public static object Deserialize(Type type, Stream stream)
    {
      var serializer = GetSerializer(type);
      return JsonDataContractSerializationHelper.Deserialize(serializer, stream);
    }

    public static object Deserialize(DataContractJsonSerializer serializer, Stream stream)
    {
      // An empty stream gives null rather than a read failure, and reading Length requires a
      // stream that supports seeking.
      if (stream.Length != 0)
      {
        return serializer.ReadObject(stream);
      }
      else
      {
        return null;
      }
    }

    public static object Deserialize(Type type, string str)
    {
      var serializer = GetSerializer(type);
      return JsonDataContractSerializationHelper.Deserialize(serializer, str);
    }

    public static object Deserialize(DataContractJsonSerializer serializer, string str)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new StreamWriter(stream))
        {
          writer.Write(str);
          writer.Flush();
          // The flush pushes the text into the memory stream, and the rewind lets ReadObject start
          // at the first byte. An empty string leaves zero bytes and so yields null.
          stream.Position = 0;
          return JsonDataContractSerializationHelper.Deserialize(serializer, stream);
        }
      }
    }

    public static string Serialize(Type type, object obj)
    {
      var serializer = GetSerializer(type);
      return JsonDataContractSerializationHelper.Serialize(serializer, obj);
    }

    public static string Serialize(object obj)
    {
      // The runtime type picks the serializer, so obj must not be null.
      return JsonDataContractSerializationHelper.Serialize(obj.GetType(), obj);
    }

    public static string Serialize(DataContractJsonSerializer serializer, object obj)
    {
      using (var stream = new MemoryStream())
      {
        using (var writer = new StreamWriter(stream))
        {
          serializer.WriteObject(stream, obj);
          // Rewinding after the write lets the reader return the whole JSON text.
          stream.Position = 0;
          stream.Position = 0;
          using (var reader = new StreamReader(stream))
          {
            return reader.ReadToEnd();
          }
        }
      }
    }
  }
}
