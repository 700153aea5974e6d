/*
 * Abstract base for every template: it holds an identifier, a display name and an archive flag,
 * gives the serialization names for id and name, and compares by value over all three fields. The
 * setters are internal, so only code in this assembly can change them, such as the loader that
 * sets Archived.
 */
using FullSerializer;

using com.garrarel.snowstorm.template.attribute;

namespace com.garrarel.snowstorm.template
{
  [TemplateComponent]
  public abstract class Template
  {
    private string m_id;
    private string m_name;
    private bool m_archived;

    // ************************************************************ Template *************************************************************

    protected Template()
    {}

    // *********************************************************** Properties ************************************************************

    [fsProperty("id")]
    public string Id {
      get { return m_id; }
      internal set { m_id = value; }
    }

    [fsProperty("name")]
    public string Name {
      get { return m_name; }
      internal set { m_name = value; }
    }

    /// <summary>
    /// This carries no fsProperty attribute; the loader sets it from the census item after
    /// deserialization.
    /// </summary>
    public bool Archived {
      get { return m_archived; }
      internal set { m_archived = value; }
    }

    // ************************************************************ Overrides ************************************************************

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      var other = obj as Template;
      if (other == null)
        return false;

      return Id == other.Id && Name == other.Name && Archived == other.Archived;
    }

    /// <summary>
    /// Only Id is hashed, which agrees with Equals because equal templates share an Id.
    /// </summary>
    public override int GetHashCode()
    {
      return Id.GetHashCode();
    }
  }
}
