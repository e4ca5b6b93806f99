/*
 * Checks where GenartFilePathProvider places image and animation files, and how the packers fill
 * their command templates from it. Expected paths are built with Path.Combine from the temp path,
 * so they hold on any platform. Only the folder-clearing test writes to disk, and it does so in
 * its own temporary folder. The folder name comes from the configuration file name without its
 * extension, or from an overriding name when one is given.
 */
using Lanralor.Processing;
using Lanralor.Processing.NftTools;

namespace Lanralor.Tests;

public class GenartFilePathProviderTests
{
    private static readonly string AutoSaveFolder = Path.Combine(Path.GetTempPath(), "AutoSave");
    /// <summary>
    /// Expected genart folder for a configuration named "Blue Wave": AutoSave/Genarts/Blue Wave.
    /// </summary>
    private static readonly string GenartFolder = Path.Combine(AutoSaveFolder, "Genarts", "Blue Wave");

    [Theory]
    [InlineData(false, false, "Master - Blue Wave.png")]
    [InlineData(false, true, "Master - Blue Wave.jpg")]
    [InlineData(true, true, "Master - Blue Wave.png")]
    public void ImageFilesGoInTheImageFolderNamedAfterTheConfiguration(bool createNft, bool lossy, string expectedMasterFileName)
    {
        // The third case shows that with createNft set the master stays .png even when lossy is
        // requested; only the plain lossy case gives .jpg.
        var provider = new GenartFilePathProvider(AutoSaveFolder, Path.Combine("configs", "Blue Wave.flc"), null, createNft, lossy, false);

        Assert.Equal(GenartFolder, provider.GenartFolder);
        Assert.Null(provider.Animation);
        Assert.Equal(Path.Combine(GenartFolder, "Image", "Blue Wave", expectedMasterFileName), provider.Image!.MasterImageFilePath);
        // The duplicate sits in a Duplicates folder directly under the autosave folder and keeps
        // the master's extension.
        Assert.Equal(Path.Combine(AutoSaveFolder, "Duplicates", "Blue Wave" + Path.GetExtension(expectedMasterFileName)), provider.Image.DuplicateImageFilePath);
    }

    [Fact]
    public void AnimationFilesGoInTheAnimationFolderUnderTheOverridingName()
    {
        // The overriding name "Blue Wave" replaces "Other" from the file path. The final true
        // selects animation, so Image is null.
        var provider = new GenartFilePathProvider(AutoSaveFolder, "Other.flc", "Blue Wave", true, false, true);

        Assert.Null(provider.Image);
        Assert.Equal(Path.Combine(GenartFolder, "Animation"), provider.AnimationFolder);
        // Frame numbers are zero-padded to five digits: frame 12 becomes Frame00012.png.
        Assert.Equal(Path.Combine(GenartFolder, "Animation", "Frames", "Frame00012.png"), provider.Animation!.GetAnimationFrameFilePath(12));
        Assert.Equal(Path.Combine(GenartFolder, "Animation", "Blue Wave", "Blue Wave.ani.txt"), provider.Animation.NftDescriptorFilePath);
    }

    [Theory]
    [InlineData("", "Blue Wave.flc")]
    [InlineData("AutoSave", "")]
    public void WithoutAutoSaveFolderOrConfigurationFileNothingIsSaved(string autoSaveFolder, string fluonConfigurationFilePath)
    {
        // Either an empty autosave folder or an empty configuration path disables saving.
        var provider = new GenartFilePathProvider(autoSaveFolder, fluonConfigurationFilePath, null, false, false, false);

        Assert.Equal("", provider.GenartFolder);
        Assert.Null(provider.Image);
        // With no image paths, ImagePacker yields no batch at all rather than an empty one.
        Assert.Null(ImagePacker.GetPackingBatch(provider, "{GenartName}", "", "", false));
    }

    [Fact]
    public void ClearAndCreateFoldersEmptiesOldFramesAndCreatesTheFolders()
    {
        // A real folder is needed because ClearAndCreateFolders deletes and creates folders on
        // disk.
        var autoSaveFolder = Fake.TempFolder();
        var provider = new GenartFilePathProvider(autoSaveFolder, "Blue Wave.flc", null, false, false, true);
        Directory.CreateDirectory(provider.Animation!.AnimationFramesFolder);
        // Seeds a stale frame so the test can show that clearing removes existing files.
        File.WriteAllText(provider.Animation.GetAnimationFrameFilePath(0), "old");

        provider.ClearAndCreateFolders();

        Assert.Empty(Directory.GetFiles(provider.Animation.AnimationFramesFolder));
        Assert.True(Directory.Exists(provider.Animation.HighlightFramesFolder));
        Assert.True(Directory.Exists(provider.Animation.AnimationPosterCopyFolder));
        Directory.Delete(autoSaveFolder, true);
    }

    [Fact]
    public void AnimationPackingBatchFillsThePlaceholders()
    {
        var provider = new GenartFilePathProvider(AutoSaveFolder, "Blue Wave.flc", null, false, false, true);

        // The expected string shows each placeholder replaced. "ffmpeg" fills the packer path,
        // 1920 fills the frame width and the XQ flag prints as True. The signature color comes out
        // empty, which leaves the trailing space.
        var batch = AnimationPacker.GetPackingBatch(provider, "{AnimationPackerFilePath} -i \"{AnimationFramesFolder}\" -w {AnimationFrameWidth} {PackXQAnimation} {SignatureBackgroundColor}", "ffmpeg", "", "", "", "", 1920, null, true);

        Assert.Equal($"ffmpeg -i \"{provider.Animation!.AnimationFramesFolder}\" -w 1920 True ", batch);
    }
}
