namespace Lanralor.Dependz.Configuration
{
    /// <summary>
    /// The configuration type of scripts that have no settings; ScriptBase loads and stores
    /// nothing for it.
    /// </summary>
    public sealed class DummyScriptConfiguration : ScriptConfiguration
    {
    }
}
