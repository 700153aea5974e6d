/*
 * Class-level marker placed on Template. Inherited is true, so every template subclass carries it
 * as well, and it derives from RemoteClassAttribute.
 */
using System;

using allalor.common.typeregistry;

namespace com.garrarel.snowstorm.template.attribute
{
  [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
  public sealed class TemplateComponentAttribute : RemoteClassAttribute
  {
    public TemplateComponentAttribute() :
      base()
    {}
  }
}
