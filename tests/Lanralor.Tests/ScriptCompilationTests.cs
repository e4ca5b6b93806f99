using Lanralor.Dependz;
using Lanralor.Processing;

namespace Lanralor.Tests;

/// <summary>
/// ScriptManager keeps its compiled scripts in a cache that is not safe across threads, so these
/// tests run apart from the others that reach it (the main window's generation).
/// </summary>
[CollectionDefinition(nameof(ScriptManager), DisableParallelization = true)]
public class ScriptManagerCollection
{
}

/// <summary>
/// The deployed scripts (Lanralor.DeployedScripts), copied by the build into the DeployedScripts
/// folder, compiled at run time through ScriptManager as FluonContextManager asks for them.
/// </summary>
[Collection(nameof(ScriptManager))]
public class ScriptCompilationTests
{
    private static readonly (string Folder, Func<string, IScript> Get)[] Categories =
    {
        (DeployedScriptsLib.AnimationDriversFolderName, f => ScriptManager.Get<IAnimationDriver>(f)),
        (DeployedScriptsLib.ColorExtractorsFolderName, f => ScriptManager.Get<IColorExtractor>(f)),
        (DeployedScriptsLib.ColorReducersFolderName, f => ScriptManager.Get<IColorReducer>(f)),
        (DeployedScriptsLib.DomainProjectorsFolderName, f => ScriptManager.Get<IDomainProjector>(f)),
        (DeployedScriptsLib.FluonGeneratorsFolderName, f => ScriptManager.Get<IFluonGenerator>(f)),
        (DeployedScriptsLib.MdnEscapersFolderName, f => ScriptManager.Get<IMdnEscaper>(f)),
        (DeployedScriptsLib.MdnPerturbatorsFolderName, f => ScriptManager.Get<IMdnPerturbator>(f)),
        (DeployedScriptsLib.MdnReducersFolderName, f => ScriptManager.Get<IMdnReducer>(f)),
        (DeployedScriptsLib.PalettesFolderName, f => ScriptManager.Get<IPalette>(f)),
        (DeployedScriptsLib.ScalarReducersFolderName, f => ScriptManager.Get<IScalarReducer>(f)),
    };

    [Fact]
    public void EveryDeployedScriptCompilesIntoTheClassOfItsName()
    {
        var failures = new List<string>();

        foreach (var (folder, get) in Categories)
        {
            var filePaths = Directory.GetFiles(DeployedScriptsLib.GetDeployedScriptsFilePath(folder, null, false), "*.cs");
            if (filePaths.Length == 0) failures.Add($"{folder}: no script");

            foreach (var filePath in filePaths)
            {
                var name = Path.GetFileNameWithoutExtension(filePath);

                try
                {
                    // FluonContextManager finds a script by its name, so the file must hold the
                    // class of that name.
                    var script = get(filePath);
                    if (script.GetType().Name != name) failures.Add($"{folder}/{name}: {script.GetType().Name}");
                }
                catch (Exception e)
                {
                    failures.Add($"{folder}/{name}: {e.Message}");
                }
            }
        }

        Assert.Empty(failures);
    }

    [Fact]
    public void AScriptThatDoesNotCompileRaisesItsDiagnostics()
    {
        var filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cs");
        File.WriteAllText(filePath, "public class Broken : Lanralor.Dependz.Palette<MissingConfiguration> { }\n");

        try
        {
            var e = Assert.Throws<ApplicationException>(() => ScriptManager.Get<IPalette>(filePath));

            Assert.Contains("CS0246", e.Message);
            Assert.Contains("MissingConfiguration", e.Message);
        }
        finally
        {
            File.Delete(filePath);
        }
    }

    [Theory]
    // #pal then, from the included palette, #lib.
    [InlineData(DeployedScriptsLib.PalettesFolderName, "RotationLesson", "class CaramelTurquoise :", "class PaletteToneExtensions")]
    // #abs into a subfolder of Abstracts, then, from there, #cfg into a subfolder of Configuration.
    [InlineData(DeployedScriptsLib.FluonGeneratorsFolderName, "JuliaIlluminated", "namespace Lanralor.DeployedScripts.DeployedScripts.Abstracts.FluonGenerators", "class Illumination :")]
    public void IncludeDirectivesBringTheIncludedFilesIn(string folder, string name, string included, string includedByIncluded)
    {
        var scripts = ScriptLoader.Load(DeployedScriptsLib.GetDeployedScriptsFilePath(folder, name, false)).ToList();

        Assert.Equal(3, scripts.Count);
        Assert.Contains(scripts, x => x.Contains(included));
        Assert.Contains(scripts, x => x.Contains(includedByIncluded));
    }
}
