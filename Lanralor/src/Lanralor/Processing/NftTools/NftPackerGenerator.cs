namespace Lanralor.Processing.NftTools;

/// <summary>
/// Builds packing script text by filling placeholders in a batch template with content paths and
/// the private-content key.
/// </summary>
public static class NftPackerGenerator
{
  public const string LightNftPlaceholder                       = "{LightNft}";

  public const string NftPackerFilePathPlaceholder              = "{NftPackerFilePath}";

  public const string NftExportableContentFolderPlaceholder     = "{NftExportableContentFolder}";

  public const string NftUnencryptedContentFilePathPlaceholder  = "{NftUnencryptedContentFilePath}";
  public const string NftEncryptedContentFilePathPlaceholder    = "{NftEncryptedContentFilePath}";
  public const string NftUnencryptedContentCopyFilePathPlaceholder = "{NftUnencryptedContentCopyFilePath}";
  public const string NftEncryptedContentCopyFilePathPlaceholder   = "{NftEncryptedContentCopyFilePath}";

  public const string NftPrivateContentKeyPlaceholder           = "{NftPrivateContentKey}";

  public const string NftDescriptorPostPackingFillerFilePath    = "{NftDescriptorPostPackingFillerFilePath}";
  public const string NftDescriptorFilePath                     = "{NftDescriptorFilePath}";
  public const string NftDescriptorCopyFilePath                 = "{NftDescriptorCopyFilePath}";

  public const string PcFilePath                                = "{PcFilePath}";
  public const string MiFilePath                                = "{MiFilePath}";
  public const string ApFilePath                                = "{ApFilePath}";

  public const string UrcFilePath                               = "{UrcFilePath}";
  public const string RcFilePath                                = "{RcFilePath}";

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
    string? apFilePath = null;

    string imgPackingBatch = GetPackingBatch(lightNft, contentFilePaths, nftPackerFilePath, nftPackerBatchTemplate, privateContentKey,
                                             miFilePath, apFilePath);

    return imgPackingBatch;
  }

  public static string GetAnimationPackingBatch(bool lightNft, 
                                                AnimationContentFilePaths contentFilePaths,
                                                string nftPackerFilePath,
                                                string nftPackerBatchTemplate,
                                                string privateContentKey)
  {
    string? miFilePath = null;
    string? apFilePath = contentFilePaths.AnimationPosterFilePath;

    string imgPackingBatch = GetPackingBatch(lightNft, contentFilePaths, nftPackerFilePath, nftPackerBatchTemplate, privateContentKey,
                                             miFilePath, apFilePath);

    return imgPackingBatch;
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
      throw new InvalidOperationException(nameof(nftPackerFilePath));
    }

    if (global::Got.Libraries.TextUtil.IsEmpty(nftPackerBatchTemplate))
    {
      throw new InvalidOperationException(nameof(nftPackerBatchTemplate));
    }

    if (global::Got.Libraries.TextUtil.IsEmpty(privateContentKey))
    {
      throw new InvalidOperationException(nameof(privateContentKey));
    }

    // A bool fills the light flag through ToString, so the script sees "True" or "False" with a
    // capital first letter.
    string result = nftPackerBatchTemplate.Replace(LightNftPlaceholder, lightNft.ToString())
                                          .Replace(NftPackerFilePathPlaceholder, nftPackerFilePath)
                                          .Replace(NftExportableContentFolderPlaceholder, contentFilePaths.ExportableContentFolder)
                                          .Replace(NftUnencryptedContentFilePathPlaceholder, contentFilePaths.NftUnencryptedContentFilePath)
                                          .Replace(NftEncryptedContentFilePathPlaceholder, contentFilePaths.NftEncryptedContentFilePath)
                                          .Replace(NftUnencryptedContentCopyFilePathPlaceholder, contentFilePaths.NftUnencryptedContentCopyFilePath)
                                          .Replace(NftEncryptedContentCopyFilePathPlaceholder, contentFilePaths.NftEncryptedContentCopyFilePath)
                                          .Replace(NftPrivateContentKeyPlaceholder, privateContentKey)
                                          .Replace(NftDescriptorPostPackingFillerFilePath, contentFilePaths.NftDescriptorPostPackingFillerFilePath)
                                          .Replace(NftDescriptorFilePath, contentFilePaths.NftDescriptorFilePath)
                                          .Replace(NftDescriptorCopyFilePath, contentFilePaths.NftDescriptorCopyFilePath)
                                          .Replace(PcFilePath, contentFilePaths.NftCoverFilePath)
                                          .Replace(MiFilePath, miFilePath)
                                          .Replace(ApFilePath, apFilePath)
                                          .Replace(UrcFilePath, contentFilePaths.NftUnencryptedContentFilePath)
                                          .Replace(RcFilePath, contentFilePaths.NftEncryptedContentFilePath);

    return result;
  }
}
