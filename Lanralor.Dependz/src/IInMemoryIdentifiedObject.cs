/*
 * Object with a settable Guid identity and a method to force one.
 */
namespace Lanralor.Dependz;

public interface IInMemoryIdentifiedObject {

   Guid Guid { get; set; }
    
    void ForceGuid();
}
