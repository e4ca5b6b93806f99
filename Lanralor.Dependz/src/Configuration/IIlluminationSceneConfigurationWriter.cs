namespace Lanralor.Dependz.Configuration
{
    /// <summary>
    /// The illumination settings that animation drivers write by name into a generator's script
    /// configuration.
    /// </summary>
    public interface IIlluminationSceneConfigurationWriter
    {
        double HorizontalAngleOfLight { set; }

        double VerticalAngleOfLight { set; }

        double PerturbationInnerAnchor { set; }
    }
}
