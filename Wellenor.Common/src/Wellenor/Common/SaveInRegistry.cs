/*
 * Attribute that marks a property with an always-save flag and a default value; at most one may be
 * applied to a property, and it is not inherited by overriding properties.
 */
using System;

namespace Wellenor.Common
{
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
  public class SaveInRegistry : Attribute
  {
    public SaveInRegistry(bool AlwaysSave, object DefaultValue)
    {
      _alwaysSave = AlwaysSave;
      _defaultValue = DefaultValue;
    }

    private bool _alwaysSave;
    public bool AlwaysSave { get { return _alwaysSave; } }


    private object _defaultValue;
    public object DefaultValue { get { return _defaultValue; } }
  }
}
