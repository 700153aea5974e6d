/*
 * A singleton that creates one TemplateCache when it is constructed and forwards id lookups to it,
 * so callers get the cache's null and empty id checks.
 */
namespace com.garrarel.snowstorm.template
{
  using allalor.common.patterns;

  public sealed class TemplateManager : Singleton<TemplateManager>
  {
    private TemplateCache m_templateCache;

    private TemplateManager()
    {
      // The cache is set here and the setter is private, so TemplateCache stays non-null
      // afterwards.
      InstanciateCaches();
    }

    // ***** Caches *****

    public TemplateCache TemplateCache {
      get { return m_templateCache; }
      private set { m_templateCache = value; }
    }

    private void InstanciateCaches()
    {
      TemplateCache = new TemplateCache();
    }

    public Template GetTemplate(string id)
    {
      return TemplateCache.Get(id);
    }

    public T GetTemplate<T>(string id)
    where T : Template
    {
      return TemplateCache.Get<T>(id);
    }
  }
}
