/*
 * Loads templates from the data folder named by the first argument, using the catalogue in its
 * census.json, then prints what the shared TemplateManager cache holds, first by base type and
 * then by exact type. After that it looks up each id given as a further argument.
 * TemplateAssembly.Initialize runs before any loading. Each finished entry is reported through the
 * loader's callback, which gets null for an entry that failed to load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FullSerializer;

using com.garrarel.snowstorm.template;
using com.garrarel.snowstorm.template.loaders;
using com.garrarel.snowstorm.versioning.census;
using com.garrarel.snowstorm.versioning.loaders;

namespace example
{
  /// <summary>
  /// The "price" key fills Price despite its private setter, because JSONLoader's resolver marks
  /// [fsProperty] members writable.
  /// </summary>
  public abstract class ItemTemplate : Template
  {
    [fsProperty("price")]
    public int Price { get; private set; }
  }

  public class WeaponTemplate : ItemTemplate
  {
    [fsProperty("damage")]
    public int Damage { get; private set; }
  }

  public class CreatureTemplate : Template
  {}

  public static class Program
  {
    public static int Main(string[] args)
    {
      // The data folder argument is required; without it the program exits with code 1.
      if (args.Length == 0) {
        Console.Error.WriteLine("Usage: Example DATA_FOLDER [--archived] [ID...]");
        return 1;
      }

      TemplateAssembly.Initialize();
      var jsonLoader = new JSONLoader(args[0]);
      List<CensusItem> census = jsonLoader.Load<List<CensusItem>>("census.json");
      // "--archived" may appear anywhere in args; without it, census entries marked archived are
      // skipped.
      new TemplateLoader(2, args.Contains("--archived")).Load(jsonLoader, census, _template =>
        Console.WriteLine(_template != null ? "Loaded '" + _template.Id + "'." : "An item did not load."));

      TemplateCache cache = TemplateManager.Instance.TemplateCache;
      Console.WriteLine("{0} templates cached.", cache.Count);
      // GetByBaseType also yields subclasses, so weapons are listed here as well as below.
      foreach (ItemTemplate item in cache.GetByBaseType<ItemTemplate>())
        Console.WriteLine("Item '{0}': {1}, price {2}{3}", item.Id, item.Name, item.Price, item.Archived ? " (archived)" : "");
      // GetByType matches the exact runtime type only.
      foreach (WeaponTemplate weapon in cache.GetByType<WeaponTemplate>())
        Console.WriteLine("Weapon '{0}': damage {1}", weapon.Id, weapon.Damage);
      foreach (CreatureTemplate creature in cache.GetByType<CreatureTemplate>())
        Console.WriteLine("Creature '{0}': {1}", creature.Id, creature.Name);

      // Arguments after the folder are ids to look up, with the archived flag filtered out.
      foreach (string id in args.Skip(1).Where(_arg => _arg != "--archived")) {
        try {
          Console.WriteLine("'{0}' is {1}", id, TemplateManager.Instance.GetTemplate(id).Name);
        }
        catch (Exception exception) {
          // An unknown id throws KeyNotFoundException and an empty one throws
          // ArgumentNullException; both are printed rather than ending the run.
          Console.WriteLine("'{0}': {1}", id, exception.Message);
        }
      }

      return 0;
    }
  }
}
