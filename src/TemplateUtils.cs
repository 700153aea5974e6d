/*
 * Finds the class directly below Template that a template descends from, used as a cache index
 * key.
 */
using System;

namespace com.garrarel.snowstorm.template
{
  public static class TemplateUtils
  {
    public static Type GetBaseTemplateType<T>(T template)
    where T : Template
    {
      Type type = template.GetType();
      // Walks up the base types, so a direct subclass of Template gets its own type back. The
      // template must not be null.
      while (type.BaseType != typeof(Template))
        type = type.BaseType;

      return type;
    }
  }
}
