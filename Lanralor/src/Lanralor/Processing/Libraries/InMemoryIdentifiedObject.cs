/*
 * Supplies a Guid that is created on first need: reading Guid or calling ForceGuid replaces an
 * empty value with a new one, so setting Guid.Empty only delays generation.
 */
using System.ComponentModel;
using Newtonsoft.Json;
using Lanralor.Dependz;
using System;

namespace Lanralor.Processing.Libraries;

public class InMemoryIdentifiedObject: IInMemoryIdentifiedObject
{
  private Guid _Guid;
  [JsonIgnore]
  [Browsable(false)]
  public Guid Guid 
  {
    get
    {
      ForceGuid();
      return _Guid;
    }

    set
    {
      _Guid = value;
    }
  }

  public void ForceGuid()
  {
    if (_Guid == Guid.Empty) 
    {
      _Guid = Guid.NewGuid();
    }
  }
}
