using Got.Libraries;

namespace Lanralor.Processing
{
    /// <summary>
    /// Lays out the folders and files of one genart inside the auto-save folder:
    /// "Genarts\{name}\Image" holds an image and "Genarts\{name}\Animation" an animation, each
    /// with its content file paths. The name is the override when it has text, else the name of
    /// the configuration file. Without an auto-save folder or a configuration file there is
    /// nothing to save to: the folders are empty and both content path sets are null.
    /// </summary>
    public class GenartFilePathProvider
    {
        public const string AllGenartFolderName = "Genarts";
        public const string ImageFolderName = "Image";
        public const string AnimationFolderName = "Animation";

        public string GenartAutoSaveFolder { get; }
        public string AllGenartFolder { get; } = "";
        public string GenartName { get; } = "";
        public string GenartFolder { get; } = "";
        public string AnimationFolder { get; } = "";
        public ImageContentFilePaths? Image { get; }
        public AnimationContentFilePaths? Animation { get; }

        /// <summary>
        /// A lossy master image is only made for images that are not NFTs.
        /// </summary>
        public GenartFilePathProvider(string genartAutoSaveFolder, string fluonConfigurationFilePath, string? genartNameOverride, bool createNft, bool lossyNonNftMasterImage, bool isAnimation)
        {
            GenartAutoSaveFolder = genartAutoSaveFolder;
            if (TextUtil.IsEmpty(genartAutoSaveFolder) || TextUtil.IsEmpty(fluonConfigurationFilePath))
            {
                return;
            }

            GenartName = TextUtil.HasText(genartNameOverride) ? genartNameOverride! : Path.GetFileNameWithoutExtension(fluonConfigurationFilePath);
            AllGenartFolder = GetFolder(GenartAutoSaveFolder, AllGenartFolderName);
            GenartFolder = GetFolder(AllGenartFolder, GenartName);
            if (isAnimation)
            {
                AnimationFolder = GetFolder(GenartFolder, AnimationFolderName);
                Animation = new AnimationContentFilePaths(GenartAutoSaveFolder, AllGenartFolder, GenartName, GenartFolder, AnimationFolder);
            }
            else
            {
                Image = new ImageContentFilePaths(GenartAutoSaveFolder, AllGenartFolder, GenartName, GenartFolder, GetFolder(GenartFolder, ImageFolderName), lossyNonNftMasterImage && !createNft);
            }
        }

        public static string GetFolder(string parentFolder, string folderName)
        {
            return Path.Combine(parentFolder, folderName);
        }

        public static string GetFilePath(string folder, string fileName)
        {
            return Path.Combine(folder, fileName);
        }

        public static string GetFilePath(string folder, string fileNameWithoutExtension, string fileExtension)
        {
            return Path.Combine(folder, fileNameWithoutExtension + fileExtension);
        }

        /// <summary>
        /// Empties the generated content of a previous run (the exportable content and, for an
        /// animation, the frames and their configurations), then creates every folder the
        /// generation writes to. The shared duplicate and NFT copy folders are only created.
        /// </summary>
        public void ClearAndCreateFolders()
        {
            if (Image != null)
            {
                ClearFolder(Image.ExportableContentFolder);
                CreateFolders(Image.ExportableContentFolder, Image.DuplicateImagesFolder, Image.MosaicConfigurationFolder, Image.NftExtraPrivateContentFolder,
                              Image.NftDescriptorCopyFolder, Image.NftCoverCopyFolder, Image.NftGalleryCopyFolder, Image.NftThumbnailCopyFolder, Image.NftGalleryHtmlBlockCopyFolder,
                              Image.NftUnencryptedContentCopyFolder, Image.NftEncryptedContentCopyFolder);
            }

            if (Animation != null)
            {
                ClearFolder(Animation.ExportableContentFolder);
                ClearFolder(Animation.AnimationFramesFolder);
                ClearFolder(Animation.AnimationFrameConfigurationsFolder);
                CreateFolders(Animation.ExportableContentFolder, Animation.AnimationFramesFolder, Animation.AnimationFrameConfigurationsFolder, Animation.HighlightFramesFolder,
                              Animation.LossyHighlightFramesFolder, Animation.NftExtraPrivateContentFolder, Animation.AnimationPosterCopyFolder, Animation.AnimationSocialCopyFolder,
                              Animation.NftDescriptorCopyFolder, Animation.NftCoverCopyFolder, Animation.NftGalleryCopyFolder, Animation.NftThumbnailCopyFolder, Animation.NftGalleryHtmlBlockCopyFolder,
                              Animation.NftUnencryptedContentCopyFolder, Animation.NftEncryptedContentCopyFolder);
            }
        }

        private static void ClearFolder(string folder)
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static void CreateFolders(params string[] folders)
        {
            foreach (var folder in folders)
            {
                Directory.CreateDirectory(folder);
            }
        }
    }
}
