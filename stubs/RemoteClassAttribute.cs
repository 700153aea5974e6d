// Stand-in for the common library's RemoteClassAttribute (outside code no registry serves).
using System;

namespace allalor.common.typeregistry
{
  public class RemoteClassAttribute : Attribute
  {}
}
