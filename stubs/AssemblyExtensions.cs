// Stand-in for the common library's Assembly extension (outside code no registry serves).
namespace System.Reflection
{
  public static class AssemblyExtensions
  {
    public static AssemblyName GetNameSafe(this Assembly assembly)
    {
      return assembly.GetName();
    }
  }
}
