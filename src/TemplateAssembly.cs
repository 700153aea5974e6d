/*
 * Exposes this assembly's reference, name and version, and runs one-time startup that first
 * initializes the versioning assembly and then logs the name and version.
 */
using System;
using System.Reflection;

using allalor.common.atomic;
using allalor.common.log;
using com.garrarel.snowstorm.versioning;

namespace com.garrarel.snowstorm.template
{
  public static class TemplateAssembly
  {
    // *********************************************************** Properties ************************************************************

    public static readonly Assembly     AssemblyReference = typeof(TemplateAssembly).Assembly;
    public static readonly AssemblyName AssemblyName      = AssemblyReference.GetNameSafe();
    public static readonly Version      AssemblyVersion   = AssemblyName.Version;

    private static readonly AtomicBoolean IsInitialized = new AtomicBoolean(false);

    // ************************************************************ Methods **************************************************************

    public static void Initialize()
    {
      // CompareAndSet flips the flag only for the first caller, so later or concurrent calls
      // return at once and the setup below runs at most once.
      if (IsInitialized.CompareAndSet(false, true) == false)
        return;

      VersioningAssembly.Initialize();
      Log.Info("'{0}' initialized at version {1}.", AssemblyName.Name, AssemblyVersion);
    }
  }
}
