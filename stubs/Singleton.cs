// Stand-in for the common library's Singleton (outside code no registry serves).
using System;

namespace allalor.common.patterns
{
  public abstract class Singleton<T>
  where T : Singleton<T>
  {
    // Lazy is thread-safe, so T is created once, through its private constructor.
    private static readonly Lazy<T> s_instance = new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

    public static T Instance {
      get { return s_instance.Value; }
    }
  }
}
