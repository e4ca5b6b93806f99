/*
 * Turns a packer batch template into the batch text for one genart by replacing brace-delimited
 * placeholders with paths from the genart file path provider and with the project and author
 * strings. The text is only returned; nothing is written to disk here.
 */
using Got.Libraries.Extensions;

namespace Lanralor.Processing.NftTools
{
	public static class ImagePacker
	{
		public const String GenartNamePlaceholder                 = "{GenartName}";
		public const String GenartFolderPlaceholder               = "{GenartFolder}";
		public const String NftCoverFilePathPlaceholder               = "{NftCoverFilePath}";
		public const String NftCoverCopyFilePathPlaceholder       = "{NftCoverCopyFilePath}";
		public const String NftGalleryFilePathPlaceholder         = "{NftGalleryFilePath}";
		public const String NftGalleryCopyFilePathPlaceholder     = "{NftGalleryCopyFilePath}";
		public const String NftThumbnailFilePathPlaceholder            = "{NftThumbnailFilePath}";
		public const String NftThumbnailCopyFilePathPlaceholder        = "{NftThumbnailCopyFilePath}";
		public const String NftMosaicThumbnailFilePathPlaceholder      = "{NftMosaicThumbnailFilePath}";
		public const String NftMosaicThumbnailCopyFilePathPlaceholder  = "{NftMosaicThumbnailCopyFilePath}";
		public const String NftGalleryHtmlBlockFilePathPlaceholder     = "{NftGalleryHtmlBlockFilePath}";
		public const String NftGalleryHtmlBlockCopyFilePathPlaceholder = "{NftGalleryHtmlBlockCopyFilePath}";
		public const String ExportableContentFolderPlaceholder    = "{ExportableContentFolder}";
		public const String ProjectPlaceholder                    = "{Project}";
		public const String AuthorPlaceholder                     = "{Author}";

		/// <summary>
		/// Returns null, not an empty string, when the provider has no genart folder or no packer
		/// batch path, so callers must check for null. Each placeholder is wrapped in braces, so
		/// names that share a part, such as {NftThumbnailFilePath} and
		/// {NftMosaicThumbnailFilePath}, never match each other, and the replacement order doesn't
		/// matter for them. The template itself is not checked.
		/// </summary>
		public static String GetPackingBatch(GenartFilePathProvider genartFilePathProvider, String imagePackerBatchTemplate, String project, String author, Boolean hasMosaics)
		{
			if(genartFilePathProvider.GenartFolder.IsEmpty() || genartFilePathProvider.Image.PackerBatchFilePath.IsEmpty()) return null;

			return imagePackerBatchTemplate
				.Replace(GenartNamePlaceholder, genartFilePathProvider.GenartName)
				.Replace(GenartFolderPlaceholder, genartFilePathProvider.GenartFolder)
				.Replace(NftCoverFilePathPlaceholder, genartFilePathProvider.Image.NftCoverFilePath)
				.Replace(NftCoverCopyFilePathPlaceholder, genartFilePathProvider.Image.NftCoverCopyFilePath)
				.Replace(NftGalleryFilePathPlaceholder, genartFilePathProvider.Image.NftGalleryFilePath)
				.Replace(NftGalleryCopyFilePathPlaceholder, genartFilePathProvider.Image.NftGalleryCopyFilePath)
				.Replace(NftThumbnailFilePathPlaceholder, genartFilePathProvider.Image.NftThumbnailFilePath)
				.Replace(NftThumbnailCopyFilePathPlaceholder, genartFilePathProvider.Image.NftThumbnailCopyFilePath)
				.Replace(NftMosaicThumbnailFilePathPlaceholder, hasMosaics ? genartFilePathProvider.Image.NftMosaicThumbnailFilePath : "")
				.Replace(NftMosaicThumbnailCopyFilePathPlaceholder, hasMosaics ? genartFilePathProvider.Image.NftMosaicThumbnailCopyFilePath : "")
				.Replace(NftGalleryHtmlBlockFilePathPlaceholder, genartFilePathProvider.Image.NftGalleryHtmlBlockFilePath)
				.Replace(NftGalleryHtmlBlockCopyFilePathPlaceholder, genartFilePathProvider.Image.NftGalleryHtmlBlockCopyFilePath)
				.Replace(ExportableContentFolderPlaceholder, genartFilePathProvider.Image.ExportableContentFolder)
				.Replace(ProjectPlaceholder, project)
				.Replace(AuthorPlaceholder, author);
		}
	}
}
