using System;
using System.IO;
using System.Reflection;

using FullSerializer;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace com.garrarel.snowstorm.versioning.loaders
{
  using allalor.common.log;

  public class JSONLoader
  {
    private readonly string m_root;
    // "$type" picks the concrete class of an abstract T.
    private readonly JsonSerializerSettings m_settings = new JsonSerializerSettings {
      TypeNameHandling = TypeNameHandling.Auto,
      ContractResolver = new FsPropertyContractResolver()
    };

    // ***** JSONLoader *****

    public JSONLoader(string root)
    {
      m_root = root;
    }

    // ***** Methods *****

    /// <summary>
    /// Null, and logged, when the file is missing or does not hold a T.
    /// </summary>
    public T Load<T>(string path)
    {
      try {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(m_root, path)), m_settings);
      }
      catch (Exception exception) when (exception is IOException || exception is JsonException) {
        Log.Error("'{0}' not loaded: {1}", path, exception.Message);
        return default(T);
      }
    }

    // ***** FsPropertyContractResolver *****

    /// <summary>
    /// A member marked [fsProperty] reads its key, through a non-public setter where it has one.
    /// </summary>
    private class FsPropertyContractResolver : DefaultContractResolver
    {
      protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
      {
        JsonProperty property = base.CreateProperty(member, memberSerialization);
        var attribute = member.GetCustomAttribute<fsPropertyAttribute>();
        if (attribute != null) {
          property.PropertyName = attribute.Name;
          property.Writable = true;
        }

        return property;
      }
    }
  }
}
