/*
 * Contracts for pluggable scripts and for where their settings are stored. A container holds a
 * description and a script configuration string. Each script reports its category type, loads or
 * stores its typed configuration through a fluon configuration and a container, creates a new
 * configuration, and sets single configuration properties by name. The optional validate flags on
 * loading and context initialization let callers skip validation.
 */
using Newtonsoft.Json;

using Got.Libraries;
using System;
using System.ComponentModel;

namespace Lanralor.Dependz;

public interface IScriptConfigurationContainer {
    string Description { get; set; }
    string ScriptConfiguration { get; set; }
}

public interface IScript {
    string Description { get; }
    
    Type GetScriptCategory();
    
    void InitializeFluonGenerationContext(IFluonConfiguration fc, IScriptConfigurationContainer container, bool validateScriptConfiguration);

    IScriptConfiguration LoadScriptConfigurationFromFluonConfiguration(IFluonConfiguration fc, IScriptConfigurationContainer container, bool validate);
    IScriptConfiguration SetScriptConfigurationInFluonConfiguration(IFluonConfiguration fc, IScriptConfigurationContainer container, IScriptConfiguration configuration);
    IScriptConfiguration SetNewScriptConfigurationInFluonConfiguration(IFluonConfiguration fc, IScriptConfigurationContainer container);
    void SetScriptConfiguration(string propertyName, object propertyValue);
}
