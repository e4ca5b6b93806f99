using System;

namespace Lanralor.Dependz.Configuration
{
    /// <summary>
    /// Marks a setting whose change requires the fluon to be generated again.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property, Inherited = true )]
    public sealed class AutoRenderOnConfigurationChangeAttribute : Attribute
    {
    }
}
