/*
 * Holds loaded templates in one cache keyed by Id, with two secondary indexes built from each
 * template: its exact runtime type, and the class that derives directly from Template. Id lookups
 * cast to the requested type, type lookups copy the matching entries into a new list, and only
 * code in this assembly can insert through Upsert.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.garrarel.snowstorm.template
{
  using allalor.common.caching;

  public class TemplateCache
  {
    public readonly Cache<Template, string> Cache;

    protected readonly Cache<Template, string>.SecondaryKey<System.Type> TemplatesByTypeSecondaryKey;
    protected readonly Cache<Template, string>.SecondaryKey<System.Type> TemplatesByBaseTypeSecondaryKey;

    // ********************************************************** TemplateCache **********************************************************

    public TemplateCache()
    {
      Cache = new Cache<Template, string>(t => t.Id);
      TemplatesByTypeSecondaryKey = Cache.AddSecondaryKey(t => t.GetType());
      // For example, a template of class C that derives from B, which derives from Template, gets
      // C as the first key and B as this one.
      TemplatesByBaseTypeSecondaryKey = Cache.AddSecondaryKey<System.Type>(TemplateUtils.GetBaseTemplateType<Template>);
    }

    // *********************************************************** Properties ************************************************************

    public int Count {
      get { return Cache.Count; }
    }

    // ************************************************************ Methods ***************************************************************

    public Template Get(string id)
    {
      // Null and empty ids are both rejected with ArgumentNullException.
      if (string.IsNullOrEmpty(id))
        throw new System.ArgumentNullException("id");

      return Cache[id];
    }

    public T Get<T>(string id)
    where T : Template
    {
      // An entry of some other type makes this explicit cast throw InvalidCastException.
      return (T)Get(id);
    }

    public List<T> GetByType<T>()
    where T : Template
    {
      return TemplatesByTypeSecondaryKey[typeof(T)].Cast<T>().ToList();
    }

    public List<T> GetByBaseType<T>()
    where T : Template
    {
      // Only templates whose direct Template subclass is exactly T match, so a T further down the
      // hierarchy never equals this key.
      return TemplatesByBaseTypeSecondaryKey[typeof(T)].Cast<T>().ToList();
    }

    internal void Upsert(Template template)
    {
      if (template == null)
        throw new System.ArgumentNullException("template");

      // Wraps the single template in an array so the batch upsert can be reused.
      Cache.Upsert(new Template[] { template });
    }

    internal void Upsert(IEnumerable<Template> templates)
    {
      if (templates == null)
        throw new System.ArgumentNullException("templates");

      Cache.Upsert(templates);
    }

    public void Clear()
    {
      Cache.Clear();
    }
  }
}
