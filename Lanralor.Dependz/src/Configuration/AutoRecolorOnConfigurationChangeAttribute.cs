using System;

namespace Lanralor.Dependz.Configuration
{
    /// <summary>
    /// Marks a setting whose change only requires the generated fluon to be coloured again.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property, Inherited = true )]
    public sealed class AutoRecolorOnConfigurationChangeAttribute : Attribute
    {
    }
}
