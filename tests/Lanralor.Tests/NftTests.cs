/*
 * Tests of the NFT export steps, each building its file paths with GenartFilePathProvider for a
 * genart named "Blue Wave.flc" and checking what lands on disk or in the returned text. One test
 * saves the image set through ImageSaver and compares the file names in the exportable content
 * folder. Another fills the descriptor and gallery HTML block from the templates embedded in the
 * main assembly. A third checks the argument line of the packer batch, and the last checks that an
 * empty packer path is refused.
 */
using System.Text.RegularExpressions;
using Got.Libraries;
using Lanralor.Dependz.Color;
using Lanralor.Processing;
using Lanralor.Processing.ImageProcessing;
using Lanralor.Processing.NftTools;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Lanralor.Tests;

public class NftTests
{
    /// <summary>
    /// Read as the main window reads it for the engine.
    /// </summary>
    private static string Template(string fileName) => ResourceUtil.GetString(typeof(MainForm).Assembly, "Lanralor.Resources.Templates." + fileName);

    /// <summary>
    /// Collects each distinct brace-wrapped run of ASCII letters and sorts them, so "{PCH} a {PCH}
    /// {APH}" gives "{APH}", "{PCH}", and the result can be compared with a fixed list.
    /// </summary>
    private static string[] Placeholders(string text) => Regex.Matches(text, "{[A-Za-z]+}").Cast<Match>().Select(x => x.Value).Distinct().OrderBy(x => x).ToArray();

    [Fact]
    public void NftImagesAreWrittenAtTheirWidthsCappedAtTheRenderWidth()
    {
        var autoSaveFolder = Fake.TempFolder();
        // The last argument is the animation flag; false here, so the image paths are the ones
        // filled in.
        var provider = new GenartFilePathProvider(autoSaveFolder, "Blue Wave.flc", null, true, false, false);
        provider.ClearAndCreateFolders();
        var paths = provider.Image!;
        // The 200 by 120 source is the render width that caps the requested widths below.
        using var image = new Image<Rgb48>(200, 120);
        var swc = new SignatureWriterConfiguration { FontFilePath = CoverAndMosaicTests.FontFilePath };

        // The print copies and the sRGB cover go through the ICC conversion of WPF: their empty
        // paths skip them, as the code allows.
        ImageSaver.SaveNftImages(image, new List<int> { 150, 400 }, new List<int> { 100 }, 160, 120, 60, 90, new List<int> { 180 }, "", "Waves", "Jane Doe", paths.MasterImageFilePath, paths.SecondaryImageFilePathTemplate,
            paths.NoColorProfileImageFilePathTemplate, paths.MasterImageCoverFilePath, "", paths.MasterImageGalleryFilePath, paths.MasterImageThumbnailFilePath, true, paths.MainMosaicFilePathTemplate, paths.SecondaryMosaicsFilePathTemplate,
            paths.NoColorProfileMosaicFilePathTemplate, paths.MosaicCoverFilePath, paths.MosaicGalleryFilePath, paths.MosaicThumbnailFilePath, paths.MosaicConfigurationFilePathTemplate, "", new List<int> { 5 }, new List<int> { 0 }, 2,
            new AreaAverageColor(null), swc, SignatureWriter.GetColors(image, null, swc, 0, null, "Jane Doe", false), null);

        // The widths 150 and 400 give "Image 150" and "Image 200", since 400 is capped at the 200
        // pixel render. The list {100} gives the single "NCP 100" file. The ordinal order puts the
        // upper-case names before the lower-case cover, gallery and thumbnail files.
        Assert.Equal(new[]
        {
            "Image 150 - Blue Wave.jpg", "Image 150 - Blue Wave.png", "Image 200 - Blue Wave.jpg", "Image 200 - Blue Wave.png", "Image NCP 100 - Blue Wave.jpg", "Master - Blue Wave.jpg", "Master - Blue Wave.png",
            "Mosaic 01 - Blue Wave.jpg", "Mosaic 01 - Blue Wave.png", "Mosaic 02 - Blue Wave.jpg", "Mosaic NCP 01 - Blue Wave.jpg", "image_cover_blue_wave.jpg", "image_cover_blue_wave.png", "image_gallery_blue_wave.jpg",
            "image_thumbnail_blue_wave.jpg", "mosaic_cover_blue_wave.jpg", "mosaic_cover_blue_wave.png", "mosaic_gallery_blue_wave.jpg", "mosaic_thumbnail_blue_wave.jpg",
        }, Directory.GetFiles(paths.ExportableContentFolder).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
        // The cover takes the 160 passed after the width lists, not the 200 of the source.
        Assert.Equal(160, Image.Identify(paths.MasterImageCoverFilePath).Width);
        Directory.Delete(autoSaveFolder, true);
    }

    /// <summary>
    /// The image descriptor keeps {MIH} and the animation descriptor keeps {APH}. Both keep the
    /// hash and size tokens that the post-packing filler replaces once the content is packed.
    /// </summary>
    [Theory]
    [InlineData(false, "{MIH},{PCH},{PrivateContentSize},{RCH},{URCH}")]
    [InlineData(true, "{APH},{PCH},{PrivateContentSize},{RCH},{URCH}")]
    public void DescriptorAndGalleryBlockHoldTheConfigurationValues(bool animation, string placeholdersLeftForTheFiller)
    {
        var autoSaveFolder = Fake.TempFolder();
        var provider = new GenartFilePathProvider(autoSaveFolder, "Blue Wave.flc", null, true, false, animation);
        provider.ClearAndCreateFolders();
        // Pure red is what makes the descriptor read "Red, Medium".
        var averageColor = RoughNamedColor.Get(PixelRgbColor.FromRgbScalar(1.0, 0.0, 0.0));

        var key = animation
            ? NftDescriptorFileGenerator.CreateForAnimation(provider.Animation!, Template("AnimationNftDescriptorTemplate.txt"), provider.GenartName, "Waves", "Jane Doe", "Jd-Key", "CC BY 4.0", "J. D.", 3, true, 120, averageColor)
            : NftDescriptorFileGenerator.CreateForImage(provider.Image!, Template("ImageNftDescriptorTemplate.txt"), provider.GenartName, "Waves", "Jane Doe", "Jd-Key", "CC BY 4.0", "J. D.", 3, true, true, averageColor);
        if (animation)
            GalleryHtmlBlockGenerator.GenerateForAnimation(provider.GenartName, "CC BY 4.0", provider.Animation!, Template("AnimationGalleryHtmlBlockTemplate.htm"), 300, 169, 3);
        else
            GalleryHtmlBlockGenerator.GenerateForImage(provider.GenartName, "CC BY 4.0", true, provider.Image!, Template("ImageGalleryHtmlBlockTemplate.htm"), 300, 169, 120, 68, 3);

        // Both path sets share ContentFilePaths, which holds the descriptor and gallery block
        // files read below.
        ContentFilePaths paths = animation ? provider.Animation! : provider.Image!;
        var descriptor = File.ReadAllText(paths.NftDescriptorFilePath);
        var galleryBlock = File.ReadAllText(paths.NftGalleryHtmlBlockFilePath);
        Assert.StartsWith("jdkey", key);
        foreach (var value in new[] { "Blue Wave", "Project: Waves", "Author: Jane Doe", "License: CC BY 4.0", "Red, Medium", "MDN degree 3", key, animation ? "animation_poster_blue_wave.jpg" : "image_cover_blue_wave.png" })
            Assert.Contains(value, descriptor);
        // The expected list is split in the same sorted order that Placeholders returns.
        Assert.Equal(placeholdersLeftForTheFiller.Split(','), Placeholders(descriptor));
        foreach (var value in new[] { "Blue Wave (3D)", "License: CC BY 4.0", "width=\"300\" height=\"169\"" })
            Assert.Contains(value, galleryBlock);
        // Unlike the descriptor, the gallery block must have every token filled.
        Assert.Empty(Placeholders(galleryBlock));
        Directory.Delete(autoSaveFolder, true);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PackerBatchNamesTheFillerAndTheContentFilesOfItsKind(bool animation)
    {
        // No folder is created, because only the returned batch text is inspected.
        var provider = new GenartFilePathProvider(Path.GetTempPath(), "Blue Wave.flc", null, true, false, animation);

        var batch = animation
            ? NftPackerGenerator.GetAnimationPackingBatch(true, provider.Animation!, "7z.exe", Template("NftPackerBatchTemplate.bat"), "key")
            : NftPackerGenerator.GetImagePackingBatch(false, provider.Image!, "7z.exe", Template("NftPackerBatchTemplate.bat"), "key", true);

        // Images hash the mosaic cover as mi, animations their poster as ap; the cover of an
        // animation is the video the animation packer wrote under the cover path.
        ContentFilePaths paths = animation ? provider.Animation! : provider.Image!;
        var mi = animation ? "" : provider.Image!.MosaicCoverFilePath;
        var ap = animation ? provider.Animation!.AnimationPosterFilePath : "";
        var pc = animation ? paths.NftCoverFilePath + ".mp4" : paths.NftCoverFilePath;
        // The filler gets the descriptor, then the private content, mosaic cover, poster,
        // unencrypted and encrypted content paths. The slot of the kind that doesn't apply is
        // passed as an empty quoted string.
        Assert.Contains($"\"{paths.NftDescriptorPostPackingFillerFilePath}\" \"{paths.NftDescriptorFilePath}\" \"{pc}\" \"{mi}\" \"{ap}\" \"{paths.NftUnencryptedContentFilePath}\" \"{paths.NftEncryptedContentFilePath}\"", batch);
        Assert.EndsWith(ContentFilePaths.NftDescriptorPostPackingFillerFileName, paths.NftDescriptorPostPackingFillerFilePath);
        // The key "key" is passed to 7z as "-pkey" for an AES-256 zip of the unencrypted content.
        Assert.Contains($"\"7z.exe\" a -tzip -mem=AES256 -pkey \"{paths.NftEncryptedContentFilePath}\" \"{paths.NftUnencryptedContentFilePath}\"", batch);
        Assert.Empty(Placeholders(batch));
    }

    [Fact]
    public void EmptyNftPackerPathIsRefused()
    {
        var autoSaveFolder = Fake.TempFolder();
        var provider = new GenartFilePathProvider(autoSaveFolder, "Blue Wave.flc", null, true, false, false);
        var host = new NoEngineHost();
        using var engine = new FluonEngine(host, Fake.Context(new FluonConfiguration()), 8, new List<int>(), new List<int>(), 0, 0, 0, 0, new List<int>(), true, false, false, false, false, false,
            new Processing.ImageProcessing.SignatureWriterConfiguration(), "Blue Wave.flc", autoSaveFolder, "", "", false, "", "", "", "", true, true, "descriptor", "", "gallery", "", "", "", "packer batch", new ProcessingProgress(null), new FluonGenerationLog(), null);

        // Generation runs in the background and reports back through the host, so the test waits
        // on Completed for up to 30 seconds.
        engine.StartFluonGeneration();

        // The engine refuses before rendering; the packer batch generator refuses on its own.
        Assert.True(host.Completed.WaitOne(30000));
        Assert.Equal("Application or fluon configuration property \"NftPackerFilePath\" is missing.", host.Exception!.Message);
        // Called directly with an empty packer path, the generator throws with the parameter name
        // as its whole message.
        Assert.Equal("nftPackerFilePath", Assert.Throws<InvalidOperationException>(() => NftPackerGenerator.GetImagePackingBatch(true, provider.Image!, "", "packer batch", "key", false)).Message);
        Directory.Delete(autoSaveFolder, true);
    }
}
