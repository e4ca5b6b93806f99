/*
 * Fills a descriptor template for an image NFT or an animation NFT by replacing brace-delimited
 * placeholders with project data, output file names and a newly generated private-content key. It
 * then writes the result to the descriptor path and returns that key. The two Create methods share
 * most substitutions, but each fills its own media-specific placeholders; any placeholder a method
 * does not handle stays in the text unchanged. Both methods get the key from
 * GetPrivateContentDecryptionKey, so each call produces a fresh key.
 */
using System.Linq;

namespace Lanralor.Processing.NftTools;

public static class NftDescriptorFileGenerator
{
  /// <summary>
  /// Passed to CryptoRandom.GetHexText as the length for the random part of each key; the resulting
  /// character count depends on that call.
  /// </summary>
  public const int PrivateContentKeyLength = 20;

  /// <summary>
  /// string.Replace matches these tokens exactly and case-sensitively, so a template must spell
  /// them with braces included.
  /// </summary>
  public const string NftNamePlaceholder = "{NftName}";
  public const string ProjectPlaceholder = "{Project}";
  public const string AuthorPlaceholder = "{Author}";
  public const string LicensePlaceholder = "{License}";
  public const string AutographPlaceholder = "{Autograph}";
  public const string MdnDegreePlaceholder = "{MdnDegree}";
  public const string HasEncryptedPrivateContentPlaceholder = "{HasEncryptedPrivateContent}";
  public const string HasMosaicsPlaceholder = "{HasMosaics}";
  public const string ImageAverageHuePlaceholder = "{ImageAverageHue}";
  public const string ImageAverageLightnessPlaceholder = "{ImageAverageLightness}";
  public const string ImageAverageTypeableColorPlaceholder = "{ImageAverageTypeableColor}";
  public const string AnimationFrameCountPlaceholder = "{FrameCount}";
  public const string ImageCoverFileNamePlaceholder = "{ImageCoverFileName}";
  public const string MosaicCoverFileNamePlaceholder = "{MosaicCoverFileName}";
  public const string AnimationCoverFileNamePlaceholder = "{AnimationCoverFileName}";
  public const string AnimationPosterFileNamePlaceholder = "{AnimationPosterFileName}";
  public const string AssetsFolderPrefixPlaceholder = "{AssetsFolderPrefix}";
  public const string NftUnencryptedContentFileNamePlaceholder = "{NftUnencryptedContentFileName}";
  public const string NftEncryptedContentFileNamePlaceholder = "{NftEncryptedContentFileName}";
  public const string NftPrivateContentKeyPlaceholder = "{NftPrivateContentKey}";

  /// <summary>
  /// Substituted for {AssetsFolderPrefix}, so one template can point image and animation
  /// descriptors at different asset folders.
  /// </summary>
  public const string AssetsFolderPrefixForImages = "assets_img_";
  public const string AssetsFolderPrefixForAnimations = "assets_ani_";

  /// <summary>
  /// Handles images: the mosaic and image-cover placeholders are filled here, while {FrameCount}
  /// and the animation cover and poster placeholders are left as written. Returns the key that was
  /// embedded in the file.
  /// </summary>
  public static string CreateForImage(ImageContentFilePaths         contentFilePaths, 
                                      string                        nftDescriptorTemplate,
                                      string                        nftName,
                                      string                        project,
                                      string                        author,
                                      string                        nftDecryptionKeyPrefix,
                                      string                        license,
                                      string                        autograph,
                                      int                           mdnDegree,
                                      bool                          hasEncryptedPrivateContent, 
                                      bool                          hasMosaics,
                                      RoughNamedColor               imageAverageColor)
  {
    // "Yes" and "No" are the only texts written for these flags.
    string stringHasEncryptedPrivateContent = hasEncryptedPrivateContent ? "Yes" : "No";
    string stringHasMosaics                 = hasMosaics ? "Yes" : "No";

    // The key is generated once, before the substitutions, so the key written into the descriptor
    // is the same one that is returned.
    string privateContentDecryptionKey = GetPrivateContentDecryptionKey(nftDecryptionKeyPrefix);

    // Replacements run in chain order on the growing result, so a value such as an author name
    // that itself contains a later placeholder's text gets replaced too. Path.GetFileName keeps
    // bare names, for example C:\out\cover.png becomes cover.png. Without mosaics, the mosaic
    // cover placeholder becomes an empty string and the mosaic path is not read.
    string fileContents = nftDescriptorTemplate.Replace(NftNamePlaceholder, nftName)
                                               .Replace(ProjectPlaceholder, project)
                                               .Replace(AuthorPlaceholder, author)
                                               .Replace(LicensePlaceholder, license)
                                               .Replace(AutographPlaceholder, autograph)
                                               .Replace(MdnDegreePlaceholder, GetMdnDegreeText(mdnDegree))
                                               .Replace(HasEncryptedPrivateContentPlaceholder, stringHasEncryptedPrivateContent)
                                               .Replace(HasMosaicsPlaceholder, stringHasMosaics)
                                               .Replace(ImageAverageHuePlaceholder, imageAverageColor.Hue)
                                               .Replace(ImageAverageLightnessPlaceholder, imageAverageColor.Lightness)
                                               .Replace(ImageAverageTypeableColorPlaceholder, imageAverageColor.TypeableColor)
                                               .Replace(ImageCoverFileNamePlaceholder, Path.GetFileName(contentFilePaths.MasterImageCoverFilePath))
                                               .Replace(MosaicCoverFileNamePlaceholder, hasMosaics ? Path.GetFileName(contentFilePaths.MosaicCoverFilePath) : "")
                                               .Replace(AssetsFolderPrefixPlaceholder, AssetsFolderPrefixForImages)
                                               .Replace(NftUnencryptedContentFileNamePlaceholder, Path.GetFileName(contentFilePaths.NftUnencryptedContentFilePath))
                                               .Replace(NftEncryptedContentFileNamePlaceholder, Path.GetFileName(contentFilePaths.NftEncryptedContentFilePath))
                                               .Replace(NftPrivateContentKeyPlaceholder, privateContentDecryptionKey);

    // Overwrites any existing descriptor at this path; a failed write throws before the key is
    // returned.
    File.WriteAllText(contentFilePaths.NftDescriptorFilePath, fileContents);

    return privateContentDecryptionKey;
  }

  /// <summary>
  /// Mirrors CreateForImage for animations: the frame count, poster and animation cover are filled,
  /// while {HasMosaics} and the image and mosaic cover placeholders stay untouched.
  /// </summary>
  public static string CreateForAnimation(AnimationContentFilePaths contentFilePaths, 
                                          string                    nftDescriptorTemplate,
                                          string                    nftName,
                                          string                    project,
                                          string                    author,
                                          string                    nftDecryptionKeyPrefix,
                                          string                    license,
                                          string                    autograph,
                                          int                       mdnDegree,
                                          bool                      hasEncryptedPrivateContent, 
                                          int                       animationFrameCount,
                                          RoughNamedColor           imageAverageColor)
  {
    string stringHasEncryptedPrivateContent = hasEncryptedPrivateContent ? "Yes" : "No";

    string privateContentDecryptionKey      = GetPrivateContentDecryptionKey(nftDecryptionKeyPrefix);

    // The frame count and the degree are both rendered with the current culture's integer
    // formatting.
    string fileContents = nftDescriptorTemplate.Replace(NftNamePlaceholder, nftName)
                                               .Replace(ProjectPlaceholder, project)
                                               .Replace(AuthorPlaceholder, author)
                                               .Replace(LicensePlaceholder, license)
                                               .Replace(AutographPlaceholder, autograph)
                                               .Replace(MdnDegreePlaceholder, GetMdnDegreeText(mdnDegree))
                                               .Replace(HasEncryptedPrivateContentPlaceholder, stringHasEncryptedPrivateContent)
                                               .Replace(AnimationFrameCountPlaceholder, animationFrameCount.ToString())
                                               .Replace(ImageAverageHuePlaceholder, imageAverageColor.Hue)
                                               .Replace(ImageAverageLightnessPlaceholder, imageAverageColor.Lightness)
                                               .Replace(ImageAverageTypeableColorPlaceholder, imageAverageColor.TypeableColor)
                                               .Replace(AnimationPosterFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationPosterFilePath))
                                               .Replace(AnimationCoverFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationCoverFilePath))
                                               .Replace(AssetsFolderPrefixPlaceholder, AssetsFolderPrefixForAnimations)
                                               .Replace(NftUnencryptedContentFileNamePlaceholder, Path.GetFileName(contentFilePaths.NftUnencryptedContentFilePath))
                                               .Replace(NftEncryptedContentFileNamePlaceholder, Path.GetFileName(contentFilePaths.NftEncryptedContentFilePath))
                                               .Replace(NftPrivateContentKeyPlaceholder, privateContentDecryptionKey);

    // As in the image case, this overwrites an existing descriptor file.
    File.WriteAllText(contentFilePaths.NftDescriptorFilePath, fileContents);

    return privateContentDecryptionKey;
  }

  /// <summary>
  /// Plain integer text, for example 3 becomes "3"; both Create methods use it, so they render the
  /// degree identically.
  /// </summary>
  private static string GetMdnDegreeText(int mdnDegree)
  {
    return $"{mdnDegree}";
  }

  /// <summary>
  /// For example, the prefix "My-Art 01" is filtered to "MyArt01", so the returned key starts with
  /// "myart01" followed by the random part.
  /// </summary>
  private static string GetPrivateContentDecryptionKey(string nftDecryptionKeyPrefix)
  {
    // char.IsLetterOrDigit also accepts non-ASCII letters and digits; an empty or fully filtered
    // prefix leaves only the random part.
    string prefix        = new string(nftDecryptionKeyPrefix.Where(x => char.IsLetterOrDigit(x) || (x == '_')).ToArray());
    string keyHexPostfix = global::Got.Libraries.CryptoRandom.GetHexText(PrivateContentKeyLength);

    // Lowercasing applies to the prefix as well as the random text, so a mixed-case prefix loses
    // its case.
    return (prefix + keyHexPostfix).ToLowerInvariant();
  }
}
