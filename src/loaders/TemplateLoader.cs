/*
 * Loads census items of type TEMPLATE through the base census loader, sets each template's
 * Archived flag from its census item, stores the template in the singleton manager's cache, and
 * then hands it to the caller's callback.
 */
using System;

namespace com.garrarel.snowstorm.template.loaders
{

  using allalor.common.patterns;
  using com.garrarel.snowstorm.versioning.census;
  using com.garrarel.snowstorm.versioning.loaders;

  public class TemplateLoader : CensusItemLoader<Template>
  {
    public const string CensusItemTemplateType = "TEMPLATE";

    // ****************************************************** TemplateLoader *****************************************************

    public TemplateLoader(ushort parallelism, bool loadArchivedItems) :
      base(parallelism, CensusItemTemplateType, loadArchivedItems)
    {}

    // **************************************************** CensusItemLoader *****************************************************

    protected override void LoadImpl(JSONLoader jsonLoader, CensusItem item, Action<Template> itemLoadComplete)
    {
      base.LoadImpl(jsonLoader, item, _template =>
      {
        // A null result is not cached, but it is still passed to the callback below.
        if (_template != null) {
          // This is set before Upsert, so the cached entry already carries the archive state.
          _template.Archived = item.Archived;
          Singleton<TemplateManager>.Instance.TemplateCache.Upsert(_template);
        }

        if (itemLoadComplete != null)
          itemLoadComplete(_template);
      });
    }
  }
}
