/*
 * Fills a gallery HTML block template for one NFT by plain string substitution of brace-delimited
 * placeholders, then writes the result to the block file path held by the content paths object.
 * GenerateForImage and GenerateForAnimation each handle their own placeholder set. Both share the
 * name and license placeholders and add the same name suffix from GetMdnDegreeText. A placeholder
 * the template lacks is simply not touched, and a placeholder the chosen method doesn't handle
 * stays in the output as written.
 */
using Got.Libraries.Extensions;

namespace Lanralor.Processing.NftTools
{
	public static class GalleryHtmlBlockGenerator
	{
		public const String NftNamePlaceholder         = "{NftName}";
		public const String LicensePlaceholder         = "{License}";
		public const String HasMosaicsPlaceholder      = "{HasMosaics}";
		public const String ImageCoverFileNamePlaceholder      = "{ImageCoverFileName}";
		public const String ImageGalleryFileNamePlaceholder      = "{ImageGalleryFileName}";
		public const String ImageGalleryWidthPlaceholder      = "{ImageGalleryWidth}";
		public const String ImageGalleryHeightPlaceholder      = "{ImageGalleryHeight}";
		public const String ImageThumbnailFileNamePlaceholder      = "{ImageThumbnailFileName}";
		public const String ImageThumbnailWidthPlaceholder      = "{ImageThumbnailWidth}";
		public const String ImageThumbnailHeightPlaceholder      = "{ImageThumbnailHeight}";
		public const String MosaicCoverFileNamePlaceholder      = "{MosaicCoverFileName}";
		public const String MosaicGalleryFileNamePlaceholder = "{MosaicGalleryFileName}";
		public const String MosaicThumbnailFileNamePlaceholder      = "{MosaicThumbnailFileName}";
		public const String AnimationCoverFileNamePlaceholder      = "{AnimationCoverFileName}";
		public const String AnimationGalleryFileNamePlaceholder      = "{AnimationGalleryFileName}";
		public const String AnimationGalleryWidthPlaceholder      = "{AnimationGalleryWidth}";
		public const String AnimationGalleryHeightPlaceholder      = "{AnimationGalleryHeight}";
		public const String AnimationSocialFileNamePlaceholder      = "{AnimationSocialFileName}";
		public const String AnimationPosterFileNamePlaceholder      = "{AnimationPosterFileName}";

		/// <summary>
		/// Substitutions run in sequence, so a value inserted early (say an NFT name containing
		/// "{License}") would itself be replaced by a later step. Only file names, never folders,
		/// go into the HTML, through Path.GetFileName. The mosaic placeholders are filled whatever
		/// hasMosaics is; hasMosaics only chooses the "Yes" or "No" text.
		/// </summary>
		public static void GenerateForImage(
			String                        nftName,
			String                        license,
			Boolean                       hasMosaics,
			ImageContentFilePaths contentFilePaths,
			String                        galleryHtmlBlockTemplate,
			Int32                         imageGalleryWidth,
			Int32                         imageGalleryHeight,
			Int32                         imageThumbnailWidth,
			Int32                         imageThumbnailHeight,
			Int32                         mdnDegree)
		{
			// An empty template is rejected before anything is written, so an existing block file
			// is left untouched.
			if ( galleryHtmlBlockTemplate.IsEmpty() ) throw new InvalidOperationException( "galleryHtmlBlockTemplate" );

			var hasMosaicsText = hasMosaics ? "Yes" : "No";

			var content =
				galleryHtmlBlockTemplate
					.Replace(NftNamePlaceholder, nftName + GetMdnDegreeText(mdnDegree))
					.Replace(LicensePlaceholder, license)
					.Replace(HasMosaicsPlaceholder, hasMosaicsText)
					.Replace(ImageCoverFileNamePlaceholder, Path.GetFileName(contentFilePaths.MasterImageCoverFilePath))
					.Replace(ImageGalleryFileNamePlaceholder, Path.GetFileName(contentFilePaths.MasterImageGalleryFilePath))
					.Replace(ImageGalleryWidthPlaceholder, imageGalleryWidth.ToString())
					.Replace(ImageGalleryHeightPlaceholder, imageGalleryHeight.ToString())
					.Replace(ImageThumbnailFileNamePlaceholder, Path.GetFileName(contentFilePaths.MasterImageThumbnailFilePath))
					.Replace(ImageThumbnailWidthPlaceholder, imageThumbnailWidth.ToString())
					.Replace(ImageThumbnailHeightPlaceholder, imageThumbnailHeight.ToString())
					.Replace(MosaicCoverFileNamePlaceholder, Path.GetFileName(contentFilePaths.MosaicCoverFilePath))
					.Replace(MosaicGalleryFileNamePlaceholder, Path.GetFileName(contentFilePaths.MosaicGalleryFilePath))
					.Replace(MosaicThumbnailFileNamePlaceholder, Path.GetFileName(contentFilePaths.MosaicThumbnailFilePath));

			// File.WriteAllText creates or overwrites the block file, so each run replaces the
			// previous block entirely.
			File.WriteAllText(contentFilePaths.NftGalleryHtmlBlockFilePath, content);
		}

		/// <summary>
		/// Follows the same flow as GenerateForImage with the animation placeholders. There is no
		/// mosaic or HasMosaics substitution here, so such placeholders stay as written in an
		/// animation template.
		/// </summary>
		public static void GenerateForAnimation(String nftName, String license, AnimationContentFilePaths contentFilePaths, String galleryHtmlBlockTemplate, Int32 animationGalleryWidth, Int32 animationGalleryHeight, Int32 mdnDegree)
		{
			if(galleryHtmlBlockTemplate.IsEmpty()) throw new InvalidOperationException("galleryHtmlBlockTemplate");

			var content = galleryHtmlBlockTemplate
				.Replace(NftNamePlaceholder, nftName + GetMdnDegreeText(mdnDegree))
				.Replace(LicensePlaceholder, license)
				.Replace(AnimationPosterFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationPosterFilePath))
				.Replace(AnimationCoverFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationCoverFilePath))
				.Replace(AnimationGalleryFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationGalleryFilePath))
				.Replace(AnimationGalleryWidthPlaceholder, animationGalleryWidth.ToString())
				.Replace(AnimationGalleryHeightPlaceholder, animationGalleryHeight.ToString())
				.Replace(AnimationSocialFileNamePlaceholder, Path.GetFileName(contentFilePaths.AnimationSocialFilePath))
				;

			File.WriteAllText(contentFilePaths.NftGalleryHtmlBlockFilePath, content);
		}

		/// <summary>
		/// Degrees below 3 add nothing, and from 3 up the degree is appended in parentheses. For
		/// example, 2 gives "", while 4 turns "Name" into "Name (4D)".
		/// </summary>
		private static String GetMdnDegreeText(Int32 mdnDegree)
		{
			if(mdnDegree < 3) return "";

			return $" ({mdnDegree}D)";
		}
	}
}
