/*
 * Logs the versioning assembly's name and version once per process. Only the first Initialize call
 * logs; later calls return at once.
 */
using System;
using System.Reflection;

using allalor.common.atomic;
using allalor.common.log;

namespace com.garrarel.snowstorm.versioning
{
  public static class VersioningAssembly
  {
    // ***** Properties *****

    public static readonly Assembly     AssemblyReference = typeof(VersioningAssembly).Assembly;
    public static readonly AssemblyName AssemblyName      = AssemblyReference.GetNameSafe();
    public static readonly Version      AssemblyVersion   = AssemblyName.Version;

    private static readonly AtomicBoolean IsInitialized = new AtomicBoolean(false);

    // ***** Methods *****

    public static void Initialize()
    {
      // CompareAndSet flips false to true atomically, so only one of several concurrent callers
      // gets past this check.
      if (IsInitialized.CompareAndSet(false, true) == false)
        return;

      Log.Info("'{0}' initialized at version {1}.", AssemblyName.Name, AssemblyVersion);
    }
  }
}
