/*
 * Builds, once at construction, the folder and file paths for a genart's packed NFT content, its
 * descriptor, a packing batch file and copies of its NFT assets, and holds the fixed extensions,
 * names and file-name prefixes used to name other outputs. Every path is composed through
 * GenartFilePathProvider from the constructor's folders and names, and the content archive names
 * go through ForWeb first. The copy paths form a second tree under the auto-save folder, and their
 * file names repeat those of the matching source paths. The cover, gallery, thumbnail and
 * HTML-block paths can be set but are not assigned by the constructor.
 */
using Lanralor.Processing.Libraries;
using Got.Libraries;
using System.IO;

namespace Lanralor.Processing
{
	/// <summary>
	/// A generator for destination path.
	/// </summary>
	public abstract class ContentFilePaths
	{
		#region Public Properties

		public const string LosslessImageFileExtension = ".png";
		public const string LossyImageFileExtension = ".jpg";
		public const string MosaicConfigurationFileExtension = ".moc";
		public const string NftTypeImageFileExtension = ".img";
		public const string NftTypeAnimationFileExtension = ".ani";
		public const string GalleryHtmlBlockFileExtension = ".htm";

		/// <summary>
		/// The constructor puts the NFT type extension in front of these three, so an image archive
		/// ends in ".img.zip" and an animation's encrypted archive in ".ani.zip.zip".
		/// </summary>
		public const string NftUnencryptedContentFileExtension = ".zip";
		public const string NftEncryptedContentFileExtension = ".zip.zip";
		public const string NftDescriptorFileExtension = ".txt";

		public const string NftDescriptorPostPackingFillerFileName = "Lanralor.NftDescriptorPostPackingFiller.exe";
		public const string PackerBatchFileName = "Packer.bat";

		public const string MasterImageFileNamePrefix = "Master - ";
		public const string SecondaryImageFileNamePrefix = "Image {0} - ";
		public const string NoColorProfileImageFileNamePrefix = "Image NCP {0} - ";
		public const string ImageCoverFileNamePrefix = "Image cover - ";
		public const string ImageSrgbCoverFileNamePrefix = "Image cover sRGB - ";
		public const string ImageGalleryFileNamePrefix = "Image gallery - ";
		public const string ImageThumbnailFileNamePrefix = "Image thumbnail - ";

		/// <summary>
		/// {0:00} is a .NET composite format item that pads to two digits, so formatting this
		/// prefix with 3 gives "Mosaic 03 - " and with 12 gives "Mosaic 12 - ", while the plain {0}
		/// in the image prefixes adds no padding.
		/// </summary>
		public const string MosaicFileNamePrefix = "Mosaic {0:00} - ";
		public const string NoColorProfileMosaicFileNamePrefix = "Mosaic NCP {0:00} - ";
		public const string MosaicCoverFileNamePrefix = "Mosaic cover - ";
		public const string MosaicGalleryFileNamePrefix = "Mosaic gallery - ";
		public const string MosaicThumbnailFileNamePrefix = "Mosaic thumbnail - ";
		public const string MosaicConfigurationFolderName = "MOCs";

		public const string PrintImageFileNamePrefix = "Print ARGB {0:00} - ";

		public const string ImageGalleryHtmlBlockFileNamePrefix = "Image gallery - ";

		public const string AnimationFramesFolderName = "Frames";
		public const string AnimationFramePrefix = "Frame";
		public const string AnimationFrameConfigurationsFolderName = "FrameConfigurations";
		public const string HighlightFramesFolderPrefix = "Highlights - ";
		public const string LossyHighlightFramesFolderPrefix = "Highlights - JPG - ";
		public const string HighlightFramePrefix = "Highlight";
		public const string AnimationPosterFileNamePrefix = "Animation poster - ";
		public const string AnimationCoverFileNamePrefix = "Animation cover - ";
		public const string AnimationGalleryFileNamePrefix = "Animation gallery - ";
		public const string AnimationSocialFileNamePrefix = "Animation Social - ";
		public const string AnimationGalleryHtmlBlockFileNamePrefix = "Animation gallery - ";

		public const string NftExtraPrivateContentFolderName = "Extra";

		public const string NftAssetCopiesFolderName = "NFTs";
		#endregion
		#region Public Properties

		public string GenartAutoSaveFolder
		{
			get;
		}
		public string AllGenartFolder
		{
			get;
		}
		public string GenartName
		{
			get;
		}
		public string GenartFolder
		{
			get;
		}
		public string ContentFolder
		{
			get;
		}
		public string ExportableContentFolder
		{
			get;
		}
		public string NftUnencryptedContentFilePath
		{
			get;
		}
		public string NftEncryptedContentFilePath
		{
			get;
		}
		public string NftDescriptorFilePath
		{
			get;
		}
		public string PackerBatchFilePath
		{
			get;
		}
		public string NftDescriptorPostPackingFillerFilePath
		{
			get;
		}
		/// <summary>
		/// Unlike the get-only paths, this one gets a default under the exportable content folder
		/// from the constructor but can be replaced afterwards.
		/// </summary>
		public string NftExtraPrivateContentFolder
		{
			get; set;
		}

		public string NftAssetCopiesFolder
        {
			get;
        } 
		public string NftDescriptorCopyFolder
		{
			get;
		}
		public string NftDescriptorCopyFilePath
		{
			get;
		}

		public string NftCoverCopyFolder
		{
			get;
		}
		/// <summary>
		/// The constructor never assigns this or the other settable cover, gallery, thumbnail,
		/// mosaic thumbnail and HTML-block paths, so they stay null until set.
		/// </summary>
		public string NftCoverCopyFilePath
		{
			get; set;
		}

		public string NftGalleryCopyFolder
		{
			get;
		}
		public string NftGalleryCopyFilePath
		{
			get; set;
		}

		public string NftThumbnailCopyFolder
		{
			get;
		}
		public string NftThumbnailCopyFilePath
		{
			get; set;
		}
		public string NftMosaicThumbnailCopyFilePath
        {
			get; set;
        }
		public string NftGalleryHtmlBlockFilePath
		{
			get; set;
		}
		public string NftGalleryHtmlBlockCopyFolder
		{
			get;
			set;
		}
		public string NftGalleryHtmlBlockCopyFilePath
		{
			get;
			set;
		}

		public string NftUnencryptedContentCopyFolder
		{
			get; 
		}
		public string NftUnencryptedContentCopyFilePath
		{
			get;
		}
		public string NftEncryptedContentCopyFolder
		{
			get;
		}
		public string NftEncryptedContentCopyFilePath
		{
			get;
		}

		public string NftCoverFilePath
		{
			get; set;
		}
		public string NftGalleryFilePath
		{
			get; set;
		}
		public string NftThumbnailFilePath
		{
			get; set;
		}
		public string NftMosaicThumbnailFilePath
		{
			get; set;
		}
		#endregion

		#region Construction

		public ContentFilePaths(string genartAutoSaveFolder, string allGenartFolder, string genartName, bool isAnimation, string genartFolder,
			string contentFolder,
			string nftDescriptorCopyFolderName,
			string nftCoverCopyFolderName,
			string nftGalleryCopyFolderName,
			string nftThumbnailCopyFolderName,
			string nftUnencryptedContentCopyFolderName,
			string nftEncryptedContentCopyFolderName)
		{
            // The type marker chosen here prefixes every content and descriptor extension: an
            // animation's descriptor ends in ".ani.txt" and an image's ends in ".img.txt".
            string fileExtension = isAnimation ? NftTypeAnimationFileExtension : NftTypeImageFileExtension;

            GenartAutoSaveFolder = genartAutoSaveFolder;
			AllGenartFolder = allGenartFolder;
			GenartName = genartName;
			GenartFolder = genartFolder;
			ContentFolder = contentFolder;
			// This must be assigned before the descriptor path and the extra-content folder,
			// because both are built from it.
			ExportableContentFolder = GenartFilePathProvider.GetFolder(ContentFolder, GenartName);
			// Both archive names pass the genart name through ForWeb, but the descriptor below
			// uses the name unchanged, so the archive and descriptor base names may differ.
			NftUnencryptedContentFilePath = GenartFilePathProvider.GetFilePath(ContentFolder, ForWeb(GenartName), fileExtension + NftUnencryptedContentFileExtension);
			NftEncryptedContentFilePath = GenartFilePathProvider.GetFilePath(ContentFolder, ForWeb(genartName), fileExtension + NftEncryptedContentFileExtension);
			NftDescriptorFilePath = GenartFilePathProvider.GetFilePath(ExportableContentFolder, GenartName, fileExtension + NftDescriptorFileExtension);
			PackerBatchFilePath = GenartFilePathProvider.GetFilePath(ContentFolder, PackerBatchFileName);
			// This path comes from AssemblyUtil and the fixed executable name, so it does not
			// depend on any folder argument.
			NftDescriptorPostPackingFillerFilePath = AssemblyUtil.GetAppFileName(NftDescriptorPostPackingFillerFileName);
			NftExtraPrivateContentFolder = GenartFilePathProvider.GetFolder(ExportableContentFolder, NftExtraPrivateContentFolderName);
			// Order matters from here: each copy folder is built from NftAssetCopiesFolder, and
			// each copy file path reuses the file name of a source path that is already computed,
			// so a copy keeps its source's name in a different folder.
			NftAssetCopiesFolder = GenartFilePathProvider.GetFolder(GenartAutoSaveFolder, NftAssetCopiesFolderName);
			NftDescriptorCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftDescriptorCopyFolderName);
			NftDescriptorCopyFilePath = GenartFilePathProvider.GetFilePath(NftDescriptorCopyFolder, Path.GetFileName(NftDescriptorFilePath));
			NftCoverCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftCoverCopyFolderName);
			NftGalleryCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftGalleryCopyFolderName);
			NftThumbnailCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftThumbnailCopyFolderName);
			NftUnencryptedContentCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftUnencryptedContentCopyFolderName);
			NftUnencryptedContentCopyFilePath = GenartFilePathProvider.GetFilePath(NftUnencryptedContentCopyFolder,  Path.GetFileName(NftUnencryptedContentFilePath));
			NftEncryptedContentCopyFolder = GenartFilePathProvider.GetFolder(NftAssetCopiesFolder, nftEncryptedContentCopyFolderName);
			NftEncryptedContentCopyFilePath = GenartFilePathProvider.GetFilePath(NftEncryptedContentCopyFolder, Path.GetFileName(NftEncryptedContentFilePath));
		}
		#endregion

		#region Non-Public Methods

		/// <summary>
		/// It is protected and static so derived path classes can apply the same name transform
		/// that the archive paths use.
		/// </summary>
		protected static string ForWeb(string filePath)
		{
			return CleanText.FileForWeb(filePath);
		}
		#endregion
	}
}
