using FullSerializer;

namespace com.garrarel.snowstorm.versioning.census
{
  /// <summary>
  /// One catalogue entry: the type of loader that takes it, where its JSON lies, and whether it is archived.
  /// </summary>
  public class CensusItem
  {
    private string m_type;
    private string m_path;
    private bool m_archived;

    // ***** Properties *****

    [fsProperty("type")]
    public string Type {
      get { return m_type; }
      internal set { m_type = value; }
    }

    [fsProperty("path")]
    public string Path {
      get { return m_path; }
      internal set { m_path = value; }
    }

    [fsProperty("archived")]
    public bool Archived {
      get { return m_archived; }
      internal set { m_archived = value; }
    }
  }
}
