// Stand-in for FullSerializer's fsProperty (not served by NuGet): names a member's JSON key.
using System;

namespace FullSerializer
{
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
  public sealed class fsPropertyAttribute : Attribute
  {
    public readonly string Name;

    public fsPropertyAttribute(string name)
    {
      Name = name;
    }
  }
}
