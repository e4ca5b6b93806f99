// #pal CaramelTurquoise
namespace Lanralor.DeployedScripts.Palettes;

/// <summary>
/// Inherits everything from CaramelTurquoise and adds no behavior of its own.
/// </summary>
public class RotationLesson : CaramelTurquoise
{ }
