/*
 * Editable script configuration tagged with its type name and validated against a fluon
 * configuration.
 */
using Got.Libraries;

namespace Lanralor.Dependz;

public interface IScriptConfiguration : IEditableConfiguration {
    string ScriptConfigurationTypeName { get; set; }
    void Validate(IFluonConfiguration fc);
}
