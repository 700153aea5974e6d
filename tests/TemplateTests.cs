/*
 * Tests against one temporary folder, written once through a static field and shared by every
 * test. Its census lists three loadable templates, one archived template, one entry of another
 * type, one missing file and one file whose $type names no class. Each test starts with a cleared
 * cache, and runs serially because the cache is shared. The Load helper runs a TemplateLoader and
 * returns the sorted ids, writing a null result as "null".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using FullSerializer;
using Xunit;

using com.garrarel.snowstorm.template;
using com.garrarel.snowstorm.template.attribute;
using com.garrarel.snowstorm.template.loaders;
using com.garrarel.snowstorm.versioning.census;
using com.garrarel.snowstorm.versioning.loaders;

// TemplateManager is one shared instance.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
  /// <summary>
  /// This is concrete here, so GetByType&lt;ItemTemplate&gt; finds ring alone while
  /// GetByBaseType&lt;ItemTemplate&gt; also finds sword.
  /// </summary>
  public class ItemTemplate : Template
  {
    [fsProperty("price")]
    public int Price { get; private set; }
  }

  public class WeaponTemplate : ItemTemplate
  {}

  public class CreatureTemplate : Template
  {}

  public class TemplateTests
  {
    private static readonly JSONLoader JsonLoader = new JSONLoader(WriteFolder());

    public TemplateTests()
    {
      // xUnit makes a new instance for each test, so this clear runs before every test.
      TemplateManager.Instance.TemplateCache.Clear();
    }

    private static string WriteFolder()
    {
      string folder = Directory.CreateTempSubdirectory().FullName;
      // The JSON uses single quotes, which Newtonsoft accepts. bow is skipped for its OTHER type,
      // missing.json does not exist, and ghost's $type cannot be resolved, so these last two give
      // null results.
      File.WriteAllText(Path.Combine(folder, "census.json"), "[{'type':'TEMPLATE','path':'sword.json'}," +
        "{'type':'TEMPLATE','path':'ring.json'},{'type':'TEMPLATE','path':'wolf.json'}," +
        "{'type':'TEMPLATE','path':'axe.json','archived':true},{'type':'OTHER','path':'bow.json'}," +
        "{'type':'TEMPLATE','path':'missing.json'},{'type':'TEMPLATE','path':'ghost.json'}]");
      // This reuses the id sword, but as a CreatureTemplate, to test replacement in the cache.
      File.WriteAllText(Path.Combine(folder, "replace.json"), "[{'type':'TEMPLATE','path':'sword2.json'}]");
      Write(folder, "sword", "sword", "WeaponTemplate");
      Write(folder, "ring", "ring", "ItemTemplate");
      Write(folder, "wolf", "wolf", "CreatureTemplate");
      Write(folder, "axe", "axe", "WeaponTemplate");
      Write(folder, "bow", "bow", "WeaponTemplate");
      Write(folder, "ghost", "ghost", "NoTemplate");
      Write(folder, "sword2", "sword", "CreatureTemplate");
      return folder;
    }

    private static void Write(string folder, string file, string id, string kind)
    {
      // Every file has price 5 and its file name in upper case as its name, so sword2.json is
      // named "SWORD2" even though its id is sword.
      File.WriteAllText(Path.Combine(folder, file + ".json"),
        "{'$type':'tests." + kind + ", Tests','id':'" + id + "','name':'" + file.ToUpper() + "','price':5}");
    }

    private static string Load(string census, bool loadArchivedItems)
    {
      var results = new ConcurrentBag<Template>();
      // A ConcurrentBag accepts adds from any thread the loader calls back on.
      new TemplateLoader(2, loadArchivedItems).Load(JsonLoader, JsonLoader.Load<List<CensusItem>>(census), results.Add);
      return Ids(results);
    }

    private static string Ids(IEnumerable<Template> templates)
    {
      // Sorting makes the string independent of the order in which results finish.
      return string.Join(",", templates.Select(_template => _template == null ? "null" : _template.Id).OrderBy(_id => _id));
    }

    [Fact]
    public void InitializeLogsVersioningFirstAndOnce()
    {
      TextWriter console = Console.Out;
      var output = new StringWriter();
      Console.SetOut(output);
      TemplateAssembly.Initialize();
      // The second call must add no output lines.
      TemplateAssembly.Initialize();
      Console.SetOut(console);

      string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
      Assert.Equal(2, lines.Length);
      Assert.StartsWith("'Versioning' initialized at version ", lines[0]);
      Assert.StartsWith("'Template' initialized at version ", lines[1]);
    }

    [Fact]
    public void LoadsOnlyItsTypeAndArchivedWhenAsked()
    {
      TemplateCache cache = TemplateManager.Instance.TemplateCache;
      // The five results are ring, sword, wolf and two nulls; axe and bow are skipped. Only the
      // three real templates are cached.
      Assert.Equal("null,null,ring,sword,wolf", Load("census.json", false));
      Assert.Equal(3, cache.Count);

      cache.Clear();
      // With archived items allowed, axe is added: six results and four cached.
      Assert.Equal("axe,null,null,ring,sword,wolf", Load("census.json", true));
      Assert.Equal(4, cache.Count);
      Assert.True(cache.Get("axe").Archived);
      Assert.False(cache.Get("sword").Archived);
      var sword = cache.Get<WeaponTemplate>("sword");
      Assert.Equal("SWORD", sword.Name);
      Assert.Equal(5, sword.Price);
      // Attribute.IsDefined also searches base classes by default.
      Assert.True(Attribute.IsDefined(typeof(WeaponTemplate), typeof(TemplateComponentAttribute)));
    }

    [Fact]
    public void LooksUpByIdAndKind()
    {
      Load("census.json", false);
      TemplateManager manager = TemplateManager.Instance;
      TemplateCache cache = manager.TemplateCache;

      Assert.Equal("WOLF", manager.GetTemplate("wolf").Name);
      Assert.Equal(5, manager.GetTemplate<ItemTemplate>("sword").Price);
      Assert.Throws<ArgumentNullException>(() => manager.GetTemplate(""));
      Assert.Throws<InvalidCastException>(() => manager.GetTemplate<WeaponTemplate>("wolf"));
      // axe is absent because this test loaded without archived items.
      Assert.Throws<KeyNotFoundException>(() => manager.GetTemplate("axe"));
      Assert.Equal("ring", Ids(cache.GetByType<ItemTemplate>()));
      Assert.Equal("ring,sword", Ids(cache.GetByBaseType<ItemTemplate>()));
      Assert.Equal("wolf", Ids(cache.GetByBaseType<CreatureTemplate>()));

      // sword is replaced in place, so the count stays 3 and the type lookups follow the new
      // class.
      Load("replace.json", false);
      Assert.Equal(3, cache.Count);
      Assert.Empty(cache.GetByType<WeaponTemplate>());
      Assert.Equal("ring", Ids(cache.GetByBaseType<ItemTemplate>()));
      Assert.Equal("sword,wolf", Ids(cache.GetByType<CreatureTemplate>()));

      cache.Clear();
      Assert.Equal(0, cache.Count);
    }

    [Fact]
    public void EqualOnIdNameAndArchived()
    {
      Load("census.json", true);
      var axe = JsonLoader.Load<Template>("axe.json");

      Assert.Equal(axe, JsonLoader.Load<Template>("axe.json"));
      Assert.Equal(axe.GetHashCode(), JsonLoader.Load<Template>("axe.json").GetHashCode());
      // The cached axe has Archived true from its census entry, but the file alone leaves it
      // false, so the two differ.
      Assert.NotEqual(axe, TemplateManager.Instance.GetTemplate("axe"));
    }
  }
}
