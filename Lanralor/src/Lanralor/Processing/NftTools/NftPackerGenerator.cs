/*
 * Builds the text of a packing batch script by replacing named placeholders in a template with the
 * packer path, a light flag, the private-content key and paths read from a content-paths object.
 * The image and animation entry points differ only in which optional path they forward, the mosaic
 * cover or the animation poster. Both pass through GetPackingBatch, which checks the packer path,
 * template and key before any substitution. Nothing is written to disk here; the caller receives
 * the finished script text.
 */
namespace Lanralor.Processing.NftTools;

/// <summary>
/// Builds packing script text by filling placeholders in a batch template with content paths and
/// the private-content key.
/// </summary>
public static class NftPackerGenerator
{
  /// <summary>
  /// Several placeholders share the "{Nft" prefix, but each ends with its closing brace, so
  /// replacing one never alters another no matter the order of replacement.
  /// </summary>
  public const string LightNftPlaceholder                       = "{LightNft}";

  public const string NftPackerFilePathPlaceholder              = "{NftPackerFilePath}";

  public const string NftExportableContentFolderPlaceholder     = "{NftExportableContentFolder}";

  public const string NftUnencryptedContentFilePathPlaceholder  = "{NftUnencryptedContentFilePath}";
  public const string NftEncryptedContentFilePathPlaceholder    = "{NftEncryptedContentFilePath}";
  public const string NftUnencryptedContentCopyFilePathPlaceholder = "{NftUnencryptedContentCopyFilePath}";
  public const string NftEncryptedContentCopyFilePathPlaceholder   = "{NftEncryptedContentCopyFilePath}";

  public const string NftPrivateContentKeyPlaceholder           = "{NftPrivateContentKey}";

  public const string NftDescriptorPostPackingFillerFilePathPlaceholder = "{NftDescriptorPostPackingFillerFilePath}";
  public const string NftDescriptorFilePathPlaceholder          = "{NftDescriptorFilePath}";
  public const string NftDescriptorCopyFilePathPlaceholder      = "{NftDescriptorCopyFilePath}";

  /// <summary>
  /// Filled with the cover file path from the content paths, the same property for images and
  /// animations.
  /// </summary>
  public const string PcFilePathPlaceholder                     = "{PcFilePath}";
  public const string MiFilePathPlaceholder                     = "{MiFilePath}";
  public const string ApFilePathPlaceholder                     = "{ApFilePath}";

  /// <summary>
  /// These two receive the same unencrypted and encrypted content paths as the longer placeholders
  /// above, so a template may use either spelling and get identical text.
  /// </summary>
  public const string UrcFilePathPlaceholder                    = "{UrcFilePath}";
  public const string RcFilePathPlaceholder                     = "{RcFilePath}";

  /// <summary>
  /// When hasMosaics is false, the mosaic cover path is dropped even if one is set, and its
  /// placeholder ends up empty in the script.
  /// </summary>
  public static string GetImagePackingBatch(bool lightNft, 
                                            ImageContentFilePaths contentFilePaths,
                                            string nftPackerFilePath,
                                            string nftPackerBatchTemplate,
                                            string privateContentKey,
                                            bool hasMosaics)
  {
    // Images pass a mosaic cover only when mosaics exist; animations pass the poster instead, so
    // each kind leaves the other's path null.
    string? miFilePath = hasMosaics ? contentFilePaths.MosaicCoverFilePath : null;
    // Passing null makes string.Replace delete the placeholder, so the script gets an empty spot
    // rather than the literal token.
    string? apFilePath = null;

    return GetPackingBatch(lightNft, contentFilePaths, nftPackerFilePath, nftPackerBatchTemplate, privateContentKey,
                           miFilePath, apFilePath);
  }

  /// <summary>
  /// Always forwards the poster path and never a mosaic path; unlike the image variant, no flag
  /// decides this.
  /// </summary>
  public static string GetAnimationPackingBatch(bool lightNft, 
                                                AnimationContentFilePaths contentFilePaths,
                                                string nftPackerFilePath,
                                                string nftPackerBatchTemplate,
                                                string privateContentKey)
  {
    string? miFilePath = null;
    string? apFilePath = contentFilePaths.AnimationPosterFilePath;

    return GetPackingBatch(lightNft, contentFilePaths, nftPackerFilePath, nftPackerBatchTemplate, privateContentKey,
                           miFilePath, apFilePath);
  }

  /// <summary>
  /// Empty packer path, template or key throws before any substitution, so an unusable script is
  /// never produced.
  /// </summary>
  public static string GetPackingBatch(bool lightNft, 
                                       ContentFilePaths contentFilePaths,
                                       string nftPackerFilePath,
                                       string nftPackerBatchTemplate,
                                       string privateContentKey,
                                       string? miFilePath,
                                       string? apFilePath)
  {
    if (global::Got.Libraries.TextUtil.IsEmpty(nftPackerFilePath))
    {
      // The exception message is only the parameter's name, for example "nftPackerFilePath", so it
      // tells which input failed but not its value.
      throw new InvalidOperationException(nameof(nftPackerFilePath));
    }

    if (global::Got.Libraries.TextUtil.IsEmpty(nftPackerBatchTemplate))
    {
      throw new InvalidOperationException(nameof(nftPackerBatchTemplate));
    }

    // The key is checked only for emptiness; its format is not checked here, so a key from a
    // different descriptor would pass without notice.
    if (global::Got.Libraries.TextUtil.IsEmpty(privateContentKey))
    {
      throw new InvalidOperationException(nameof(privateContentKey));
    }

    // A bool fills the light flag through ToString, so the script sees "True" or "False" with a
    // capital first letter.
    return nftPackerBatchTemplate.Replace(LightNftPlaceholder, lightNft.ToString())
                                 .Replace(NftPackerFilePathPlaceholder, nftPackerFilePath)
                                 .Replace(NftExportableContentFolderPlaceholder, contentFilePaths.ExportableContentFolder)
                                 .Replace(NftUnencryptedContentFilePathPlaceholder, contentFilePaths.NftUnencryptedContentFilePath)
                                 .Replace(NftEncryptedContentFilePathPlaceholder, contentFilePaths.NftEncryptedContentFilePath)
                                 .Replace(NftUnencryptedContentCopyFilePathPlaceholder, contentFilePaths.NftUnencryptedContentCopyFilePath)
                                 .Replace(NftEncryptedContentCopyFilePathPlaceholder, contentFilePaths.NftEncryptedContentCopyFilePath)
                                 .Replace(NftPrivateContentKeyPlaceholder, privateContentKey)
                                 .Replace(NftDescriptorPostPackingFillerFilePathPlaceholder, contentFilePaths.NftDescriptorPostPackingFillerFilePath)
                                 .Replace(NftDescriptorFilePathPlaceholder, contentFilePaths.NftDescriptorFilePath)
                                 .Replace(NftDescriptorCopyFilePathPlaceholder, contentFilePaths.NftDescriptorCopyFilePath)
                                 .Replace(PcFilePathPlaceholder, contentFilePaths.NftCoverFilePath)
                                 .Replace(MiFilePathPlaceholder, miFilePath)
                                 .Replace(ApFilePathPlaceholder, apFilePath)
                                 .Replace(UrcFilePathPlaceholder, contentFilePaths.NftUnencryptedContentFilePath)
                                 .Replace(RcFilePathPlaceholder, contentFilePaths.NftEncryptedContentFilePath);
  }
}
