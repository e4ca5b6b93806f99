/*
 * Runs the descriptor post-packing filler as a separate dotnet process on files in a temporary
 * folder and checks the descriptor it rewrites. Each hash token becomes the uppercase hex SHA-256
 * of its file, and {PrivateContentSize} becomes the size of the encrypted content with apostrophe
 * grouping. xUnit makes a new instance for each test, so each test gets its own folder, which
 * Dispose deletes.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace NftTools.Tests;

public class NftDescriptorPostPackingFillerTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "NftTools.Tests." + Guid.NewGuid().ToString("N"));

    public NftDescriptorPostPackingFillerTests() => Directory.CreateDirectory(folder);

    public void Dispose() => Directory.Delete(folder, true);

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FillsHashesAndRcSize(bool withMiAndAp)
    {
        // {PCH} appears twice to show that every occurrence is replaced.
        string descriptor = Write("descriptor.txt", "size={PrivateContentSize};pc={PCH};mi={MIH};ap={APH};urc={URCH};rc={RCH};again={PCH}");
        string pc = Write("pc", "private"), mi = Write("mi", "mosaic"), ap = Write("ap", "poster"), urc = Write("urc", "unencrypted");
        // 1234 bytes of content give "1'234" in the descriptor.
        string rc = Write("rc", new string('r', 1234));

        // The argument order matches the batch line: descriptor, pc, mi, ap, urc, rc. Empty mi and
        // ap paths turn their tokens into empty text.
        var (exitCode, error) = Run(descriptor, pc, withMiAndAp ? mi : "", withMiAndAp ? ap : "", urc, rc);

        Assert.True(exitCode == 0, error);
        string expected = "size=1'234;pc=" + Sha(pc) + ";mi=" + (withMiAndAp ? Sha(mi) : "") + ";ap=" + (withMiAndAp ? Sha(ap) : "")
            + ";urc=" + Sha(urc) + ";rc=" + Sha(rc) + ";again=" + Sha(pc);
        Assert.Equal(expected, File.ReadAllText(descriptor));
    }

    [Fact]
    public void EmptyFileToHashFailsAndLeavesDescriptorUntouched()
    {
        string descriptor = Write("descriptor.txt", "{PCH}{RCH}");
        string pc = Write("pc", "private"), rc = Write("rc", "");

        // The empty rc file triggers the failure; pc doubles as urc.
        var (exitCode, error) = Run(descriptor, pc, "", "", pc, rc);

        Assert.NotEqual(0, exitCode);
        Assert.Contains("Empty file to hash", error);
        // On failure the descriptor is left exactly as written.
        Assert.Equal("{PCH}{RCH}", File.ReadAllText(descriptor));
    }

    private string Write(string name, string content)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, content);
        return path;
    }

    private static string Sha(string path)
    {
        using (var sha = SHA256.Create())
        {
            // BitConverter gives dash-separated uppercase pairs; dropping the dashes gives the
            // plain hex form the filler writes.
            return BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(path))).Replace("-", "");
        }
    }

    /// <summary>
    /// Runs the filler copied beside Lanralor.exe, where ContentFilePaths looks for it.
    /// </summary>
    private static (int, string) Run(params string[] args)
    {
        // The test output folder sits under the build configuration folder, so its parent's name
        // is that configuration.
        var testFolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        string configuration = testFolder.Parent.Name;
        var root = testFolder;
        // Climbs parent folders until the one holding Lanralor.sln is found.
        while (!File.Exists(Path.Combine(root.FullName, "Lanralor.sln")))
        {
            root = root.Parent;
        }
        string filler = Path.Combine(root.FullName, "Lanralor", "bin", configuration, "net48", "Lanralor.NftDescriptorPostPackingFiller.dll");

        var startInfo = new ProcessStartInfo("dotnet", "\"" + filler + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using (var process = Process.Start(startInfo))
        {
            // Standard output is read asynchronously while standard error is read to the end, so
            // neither pipe can fill up and stall the child process.
            var output = process.StandardOutput.ReadToEndAsync();
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            // The error text comes first, followed by the standard output, and the combined text
            // is what the assertions search.
            return (process.ExitCode, error + output.Result);
        }
    }
}
