/*
 * Stores one value per key derived from an object. A property-descriptor context is keyed by its
 * instance's type plus the property's display name, and any other object by its own type's full
 * name, so all objects of one type share a slot.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanralor.Processing.Libraries;

public class KeyedSingletons<TSingleton>
{
  private readonly IDictionary<string, TSingleton> Singletons = new Dictionary<string, TSingleton>();

  public string GetKey(object forObject)
  {
    if (forObject is ITypeDescriptorContext context)
    {
      return context.Instance.GetType().FullName + "." + context.PropertyDescriptor.DisplayName;
    }

    return forObject.GetType().FullName!;
  }

  public TSingleton? Get(object forObject)
  {
    string key = GetKey(forObject);

    // A missing key leaves singleton at its default instead of throwing.
    Singletons.TryGetValue(key, out TSingleton? singleton);

    return singleton;
  }

  public void Set(object forObject, TSingleton singleton)
  {
    string key = GetKey(forObject);

    Singletons[key] = singleton;
  }

  public void Remove(object forObject)
  {
    string key = GetKey(forObject);

    Singletons.Remove(key);
  }
}
