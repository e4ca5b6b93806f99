/*
 * Builds the file and folder paths for one generative artwork, in one class for still images and
 * one for animations. Each class passes its own copy-folder names to the ContentFilePaths base
 * constructor. Its own constructor then derives paths under the base's ExportableContentFolder,
 * ContentFolder and copy folders, and finally fills the shared Nft* paths the base exposes.
 * Because the base constructor runs first, base members such as GenartName and NftCoverCopyFolder
 * are already set when these constructors read them. Copy paths reuse the source path's file name,
 * so a copy in an asset-copies folder keeps its original's name. The animation class also builds
 * per-frame file names from a zero-padded global index, including the mirrored frame used for
 * reverse playback.
 */
using Got.Libraries;
using System.Data.SqlTypes;
using System.Drawing;
using System.IO;
using System.Net.Http;

namespace Lanralor.Processing
{
    /// <summary>
    /// Paths for a still-image artwork: the master image and its variants, web cover, gallery and
    /// thumbnail renditions, mosaics with their configurations, and a print image.
    /// </summary>
    public class ImageContentFilePaths : ContentFilePaths
    {
        /// <summary>
        /// Subfolder of the auto-save folder that holds duplicate master images.
        /// </summary>
        public const string DuplicateImagesFolderName = "Duplicates";

        /// <summary>
        /// Copy-folder names for the image set, which are passed to the base constructor (the HTML
        /// block name is used in this constructor instead); the _img suffixes keep them separate
        /// from the animation class's _ani folders.
        /// </summary>
        public const string NftDescriptorCopyFolderName = "descriptors_img";
        public const string NftCoverCopyFolderName = "assets_img_pc";
        public const string NftGalleryCopyFolderName = "gallery_img";
        public const string NftThumbnailCopyFolderName = "thumbnail_img";
        public const string NftGalleryHtmlBlockCopyFolderName = "gallery_img_htm";
        public const string NftUnencryptedContentCopyFolderName = "assets_img_urc";
        public const string NftEncryptedContentCopyFolderName = "assets_img_rc";

        public string MasterImageFilePath { get; }
        public string DuplicateImagesFolder { get; }
        public string DuplicateImageFilePath { get; }
        public string SecondaryImageFilePathTemplate { get; }
        public string NoColorProfileImageFilePathTemplate { get; }
        public string MasterImageCoverFilePath { get; }
        public string MasterImageSrgbCoverFilePath { get; }
        public string MasterImageGalleryFilePath { get; }
        public string MasterImageThumbnailFilePath { get; }
        public string MainMosaicFilePathTemplate { get; }
        public string SecondaryMosaicsFilePathTemplate { get; }
        public string NoColorProfileMosaicFilePathTemplate { get; }
        public string MosaicCoverFilePath { get; }
        public string MosaicGalleryFilePath { get; }
        public string MosaicThumbnailFilePath { get; }
        public string MosaicConfigurationFolder { get; }
        public string MosaicConfigurationFilePathTemplate { get; }
        public string PrintImageFilePathTemplate { get; }

        public ImageContentFilePaths(
            string genartAutoSaveFolder,
            string allGenartFolder,
            string genartName,
            string genartFolder,
            string contentFolder,
            bool lossyMasterImage)
            : base(
                  genartAutoSaveFolder,
                  allGenartFolder,
                  genartName,
                  false, //isAnimation
                  genartFolder,
                  contentFolder,
                  NftDescriptorCopyFolderName,
                  NftCoverCopyFolderName,
                  NftGalleryCopyFolderName,
                  NftThumbnailCopyFolderName,
                  NftUnencryptedContentCopyFolderName,
                  NftEncryptedContentCopyFolderName)
        {
            // lossyMasterImage only changes the master image and its duplicate; every other
            // rendition below fixes its own extension.
            string masterImageFileExtension = lossyMasterImage ? LossyImageFileExtension : LosslessImageFileExtension;
            MasterImageFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, MasterImageFileNamePrefix + GenartName, masterImageFileExtension);
            // The duplicate sits under the auto-save folder rather than ExportableContentFolder,
            // and its name is the bare GenartName without the master prefix.
            DuplicateImagesFolder = Path.Combine(GenartAutoSaveFolder, DuplicateImagesFolderName);
            DuplicateImageFilePath = GenartFilePathProvider.GetFilePath(DuplicateImagesFolder, GenartName, masterImageFileExtension);
            SecondaryImageFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, SecondaryImageFileNamePrefix + GenartName, LosslessImageFileExtension);
            NoColorProfileImageFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, NoColorProfileImageFileNamePrefix + GenartName, LossyImageFileExtension);
            // ForWeb is applied to the web-facing renditions; the cover is lossless, while the
            // sRGB cover, gallery and thumbnail are lossy.
            MasterImageCoverFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(ImageCoverFileNamePrefix + GenartName), LosslessImageFileExtension);
            MasterImageSrgbCoverFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(ImageSrgbCoverFileNamePrefix + GenartName), LossyImageFileExtension);
            MasterImageGalleryFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(ImageGalleryFileNamePrefix + GenartName), LossyImageFileExtension);
            MasterImageThumbnailFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(ImageThumbnailFileNamePrefix + GenartName), LossyImageFileExtension);

            // The main and secondary mosaic paths share MosaicFileNamePrefix + GenartName and
            // differ only in extension, lossless versus lossy.
            MainMosaicFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, MosaicFileNamePrefix + GenartName, LosslessImageFileExtension);
            SecondaryMosaicsFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, MosaicFileNamePrefix + GenartName, LossyImageFileExtension);
            NoColorProfileMosaicFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, NoColorProfileMosaicFileNamePrefix + GenartName, LossyImageFileExtension);
            MosaicCoverFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(MosaicCoverFileNamePrefix + GenartName), LosslessImageFileExtension);
            MosaicGalleryFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(MosaicGalleryFileNamePrefix + GenartName), LossyImageFileExtension);
            MosaicThumbnailFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(MosaicThumbnailFileNamePrefix + GenartName), LossyImageFileExtension);
            // Mosaic configurations get their own subfolder and reuse the mosaic base name with
            // the configuration extension, so a configuration and its mosaic match by name.
            MosaicConfigurationFolder = GenartFilePathProvider.GetFolder(ExportableContentFolder, MosaicConfigurationFolderName);
            MosaicConfigurationFilePathTemplate = GenartFilePathProvider.GetFilePath(MosaicConfigurationFolder, MosaicFileNamePrefix + GenartName, MosaicConfigurationFileExtension);

            PrintImageFilePathTemplate = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(PrintImageFileNamePrefix + GenartName), LosslessImageFileExtension);


            // Points the base's Nft* paths at the master-image renditions; the copy paths below
            // read these, so these assignments must come first.
            NftCoverFilePath = MasterImageCoverFilePath;
            NftGalleryFilePath = MasterImageGalleryFilePath;
            NftThumbnailFilePath = MasterImageThumbnailFilePath;
            NftMosaicThumbnailFilePath = MosaicThumbnailFilePath;

            // Each copy keeps its source's file name but sits in the matching copy folder, e.g. a
            // cover named C in ExportableContentFolder becomes NftCoverCopyFolder/C.
            NftCoverCopyFilePath = GenartFilePathProvider.GetFilePath(NftCoverCopyFolder, Path.GetFileName(NftCoverFilePath));
            NftGalleryCopyFilePath = GenartFilePathProvider.GetFilePath(NftGalleryCopyFolder, Path.GetFileName(NftGalleryFilePath));
            NftThumbnailCopyFilePath = GenartFilePathProvider.GetFilePath(NftThumbnailCopyFolder, Path.GetFileName(NftThumbnailFilePath));
            // The mosaic thumbnail copy shares the thumbnail copy folder with the image thumbnail
            // copy.
            NftMosaicThumbnailCopyFilePath = GenartFilePathProvider.GetFilePath(NftThumbnailCopyFolder, Path.GetFileName(NftMosaicThumbnailFilePath));

            // The gallery HTML block lives in ContentFolder, not ExportableContentFolder, and its
            // copy folder is resolved here under NftAssetCopiesFolder rather than by the base.
            NftGalleryHtmlBlockFilePath = GenartFilePathProvider.GetFilePath(ContentFolder, ImageGalleryHtmlBlockFileNamePrefix + GenartName, GalleryHtmlBlockFileExtension);
            NftGalleryHtmlBlockCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, NftGalleryHtmlBlockCopyFolderName);
            NftGalleryHtmlBlockCopyFilePath = GenartFilePathProvider.GetFilePath(NftGalleryHtmlBlockCopyFolder, Path.GetFileName(NftGalleryHtmlBlockFilePath));
        }
    }

    /// <summary>
    /// Paths for an animated artwork: rendered frames and their per-frame configurations, highlight
    /// frames, and poster, cover, gallery and social renditions together with copies of them.
    /// </summary>
    public class AnimationContentFilePaths : ContentFilePaths
    {
        public const string NftDescriptorCopyFolderName = "descriptors_ani";
        /// <summary>
        /// The poster and social copy folders appear only in the animation set and are resolved in
        /// this constructor, not passed to the base.
        /// </summary>
        public const string AnimationPosterCopyFolderName = "posters_ani";
        public const string AnimationSocialCopyFolderName = "social_ani";
        public const string NftCoverCopyFolderName = "assets_ani_pc";
        public const string NftGalleryCopyFolderName = "gallery_ani";
        public const string NftThumbnailCopyFolderName = "thumbnail_ani";
        public const string NftGalleryHtmlBlockCopyFolderName = "gallery_ani_htm";
        public const string NftUnencryptedContentCopyFolderName = "assets_ani_urc";
        public const string NftEncryptedContentCopyFolderName = "assets_ani_rc";

        public string AnimationFramesFolder { get; }
        public string AnimationFrameConfigurationsFolder { get; }
        public string HighlightFramesFolder { get; }
        public string LossyHighlightFramesFolder { get; }
        public string AnimationPosterFilePath { get; }
        public string AnimationCoverFilePath { get; }
        public string AnimationGalleryFilePath { get; }
        public string AnimationSocialFilePath { get; }
        public string AnimationPosterCopyFolder { get; }
        public string AnimationPosterCopyFilePath { get; }
        public string AnimationSocialCopyFolder { get; }
        public string AnimationSocialCopyFilePath { get; }

        public AnimationContentFilePaths(
            string genartAutoSaveFolder,
            string allGenartFolder,
            string genartName,
            string genartFolder,
            string contentFolder)
            : base(
                  genartAutoSaveFolder,
                  allGenartFolder,
                  genartName,
                  true, //isAnimation
                  genartFolder,
                  contentFolder,
                  NftDescriptorCopyFolderName,
                  NftCoverCopyFolderName,
                  NftGalleryCopyFolderName,
                  NftThumbnailCopyFolderName,
                  NftUnencryptedContentCopyFolderName,
                  NftEncryptedContentCopyFolderName)
        {
            // Frames and frame configurations go under ContentFolder, while highlight frames are
            // under ExportableContentFolder in per-artwork folders suffixed with GenartName.
            AnimationFramesFolder = GenartFilePathProvider.GetFolder(ContentFolder, AnimationFramesFolderName);
            AnimationFrameConfigurationsFolder = GenartFilePathProvider.GetFolder(ContentFolder, AnimationFrameConfigurationsFolderName);
            HighlightFramesFolder = GenartFilePathProvider.GetFolder(ExportableContentFolder, HighlightFramesFolderPrefix + GenartName);
            LossyHighlightFramesFolder = GenartFilePathProvider.GetFolder(ExportableContentFolder, LossyHighlightFramesFolderPrefix + GenartName);

            // Only the poster gets an explicit lossy extension; the cover, gallery and social
            // paths use the GetFilePath overload without an extension argument.
            AnimationPosterFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(AnimationPosterFileNamePrefix + GenartName), LossyImageFileExtension);
            AnimationCoverFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(AnimationCoverFileNamePrefix + GenartName));
            AnimationGalleryFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(AnimationGalleryFileNamePrefix + GenartName));
            AnimationSocialFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, ForWeb(AnimationSocialFileNamePrefix + GenartName));
            AnimationPosterCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, AnimationPosterCopyFolderName);
            AnimationPosterCopyFilePath = GenartFilePathProvider.GetFilePath(AnimationPosterCopyFolder, Path.GetFileName(AnimationPosterFilePath));
            AnimationSocialCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, AnimationSocialCopyFolderName);
            AnimationSocialCopyFilePath = GenartFilePathProvider.GetFilePath(AnimationSocialCopyFolder, Path.GetFileName(AnimationSocialFilePath));

            // For animations only the cover and gallery Nft* paths are assigned here; the
            // thumbnail and mosaic-thumbnail ones that the image class sets are left as the base
            // leaves them.
            NftCoverFilePath = AnimationCoverFilePath;
            NftGalleryFilePath = AnimationGalleryFilePath;

            NftCoverCopyFilePath = GenartFilePathProvider.GetFilePath(NftCoverCopyFolder, Path.GetFileName(NftCoverFilePath));
            NftGalleryCopyFilePath = GenartFilePathProvider.GetFilePath(NftGalleryCopyFolder, Path.GetFileName(NftGalleryFilePath));

            NftGalleryHtmlBlockFilePath = GenartFilePathProvider.GetFilePath(ContentFolder, AnimationGalleryHtmlBlockFileNamePrefix + GenartName, GalleryHtmlBlockFileExtension);
            NftGalleryHtmlBlockCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, NftGalleryHtmlBlockCopyFolderName);
            NftGalleryHtmlBlockCopyFilePath = GenartFilePathProvider.GetFilePath(NftGalleryHtmlBlockCopyFolder, Path.GetFileName(NftGalleryHtmlBlockFilePath));
        }


        /// <summary>
        /// Name is prefix + index padded to five digits + lossless extension, e.g. index 42 gives
        /// prefix00042; indices above 99999 just print wider, such as 123456.
        /// </summary>
        public string GetAnimationFrameFilePath(int globalFrameIndex)
        {
            string animationFrameFileName = string.Format("{0}{1:00000}{2}", AnimationFramePrefix, globalFrameIndex, LosslessImageFileExtension);
            return Path.Combine(AnimationFramesFolder, animationFrameFileName);
        }

        /// <summary>
        /// Same name pattern as GetAnimationFrameFilePath but with the fluon configuration
        /// extension, so frame N and its configuration share a base name in sibling folders.
        /// </summary>
        public string GetAnimationFrameConfigurationFilePath(int globalFrameIndex)
        {
            string animationFrameConfigurationFileName = string.Format("{0}{1:00000}{2}", AnimationFramePrefix, globalFrameIndex, FluonConfiguration.FileNameExt);
            return Path.Combine(AnimationFrameConfigurationsFolder, animationFrameConfigurationFileName);
        }

        /// <summary>
        /// Returns null when reverse frames are off or the index falls outside the segment's
        /// forward frames, so callers must handle a null path.
        /// </summary>
        public string? GetAnimationReverseFrameFilePath(bool includeReverseFrames, int segmentFrameCount, int segmentFrameIndex, int segmentFrameIndexStart)
        {
            if (!includeReverseFrames || segmentFrameIndex >= segmentFrameCount)
            {
                return null;
            }

            // Mirrors the forward index into the segment's reverse half: with start 100 and count
            // 10, forward frames are 100–109 and reverse frames are 110–119; index 0 maps to
            // 100+20-1-0 = 119, index 3 to 116, and index 9 to 110.
            int reverseFrameGlobalIndex =
                //Absolute index start for the segment.
                segmentFrameIndexStart

                //Twice the nbr of frames in the segment covered at the beginning of the segment (which includes the reverse frames).
                + 2 * segmentFrameCount

                //One less than the index of the frame currently being captured.
                - 1

                //Minus the index of the current frame,
                //because we want the last rendered reverse frame.
                - segmentFrameIndex;

            return GetAnimationFrameFilePath(reverseFrameGlobalIndex);
        }

        /// <summary>
        /// Returns both paths for one frame index, lossless in HighlightFramesFolder and lossy in
        /// LossyHighlightFramesFolder, each with the same five-digit padding as the animation
        /// frames.
        /// </summary>
        public (string lossless, string lossy) GetHighlightFrameFilePaths(int globalFrameIndex)
        {
            string highlightLosslessFilePath = Path.Combine(HighlightFramesFolder, $"{HighlightFramePrefix}{globalFrameIndex:00000}{LosslessImageFileExtension}");
            string highlightLossyFilePath = Path.Combine(LossyHighlightFramesFolder, $"{HighlightFramePrefix}{globalFrameIndex:00000}{LossyImageFileExtension}");

            return new(highlightLosslessFilePath, highlightLossyFilePath);
        }
    }
}
