/*
 * Marker for fields, allowed once per field, with no data of its own. Inherited is true.
 */
using System;

namespace com.garrarel.snowstorm.template.attribute
{
  [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
  public sealed class TemplateComponentPartAttribute : Attribute
  {
    public TemplateComponentPartAttribute() : base()
    {}
  }
}
