/*
 * Builds the text of the animation packer batch by replacing brace-delimited tokens in a template.
 * The values come from folder and file paths in a GenartFilePathProvider, from caller settings and
 * from the signature colours written in hexadecimal. Nothing is run or written to disk here; the
 * caller receives the filled text or null.
 */
namespace Lanralor.Processing.NftTools
{
    using System.Data.SqlTypes;
    using Got.Libraries;

    public static class AnimationPacker
    {
        /// <summary>
        /// Tokens replaced in packer command templates; braces are part of the token text.
        /// </summary>
        public const string GenartNamePlaceholder = "{GenartName}";
        /// <summary>
        /// Each token includes both braces, so plain words in the template such as Author are left
        /// alone and only the exact braced form is replaced.
        /// </summary>
        public const string GenartFolderPlaceholder = "{GenartFolder}";
        public const string AnimationPackerFilePathPlaceholder = "{AnimationPackerFilePath}";
        public const string AnimationPackerParameterPlaceholder = "{AnimationPackerParameter}";
        /// <summary>
        /// The font path for the animation signature comes from the caller, not from a
        /// SignatureWriterConfiguration.
        /// </summary>
        public const string AnimationSignatureFontFilePathPlaceholder = "{AnimationSignatureFontFilePath}";
        public const string AnimationFramesFolderPlaceholder = "{AnimationFramesFolder}";
        public const string AnimationGalleryFileNamePlaceholder = "{AnimationGalleryFileName}";
        public const string AnimationCoverFileNamePlaceholder = "{AnimationCoverFileName}";
        public const string AnimationSocialFileNamePlaceholder = "{AnimationSocialFileName}";
        public const string AnimationSocialCopyFilePathPlaceholder = "{AnimationSocialCopyFilePath}";
        /// <summary>
        /// NFT cover, gallery and HTML block tokens each come as a path and a copy-path pair, both
        /// filled from the animation paths.
        /// </summary>
        public const string NftCoverFilePathPlaceholder = "{NftCoverFilePath}";
        public const string NftCoverCopyFilePathPlaceholder = "{NftCoverCopyFilePath}";
        public const string NftGalleryFilePathPlaceholder = "{NftGalleryFilePath}";
        public const string NftGalleryCopyFilePathPlaceholder = "{NftGalleryCopyFilePath}";
        public const string NftGalleryHtmlBlockFilePathPlaceholder = "{NftGalleryHtmlBlockFilePath}";
        public const string NftGalleryHtmlBlockCopyFilePathPlaceholder = "{NftGalleryHtmlBlockCopyFilePath}";
        public const string ExportableContentFolderPlaceholder = "{ExportableContentFolder}";
        public const string ProjectPlaceholder = "{Project}";
        public const string AuthorPlaceholder = "{Author}";
        public const string AnimationFrameWidthPlaceholder = "{AnimationFrameWidth}";
        public const string SignatureBackgroundColorPlaceholder = "{SignatureBackgroundColor}";
        public const string SignatureBorderColorPlaceholder = "{SignatureBorderColor}";
        /// <summary>
        /// Replaced with bool.ToString(), which gives True or False.
        /// </summary>
        public const string PackXQAnimationPlaceholder = "{PackXQAnimation}";

        /// <summary>
        /// Fills the animation packer batch template. Returns null instead of a batch when the
        /// genart folder or the batch path is unset. The signature colors are written as 8-bit
        /// hexadecimal RRGGBB, and are empty when there are none.
        /// </summary>
        public static string GetPackingBatch(GenartFilePathProvider genartFilePathProvider, string animationPackerBatchTemplate, string animationPackerFilePath, string animationPackerParameter, string animationSignatureFontFilePath, string project, string author, int animationFrameWidth, Lanralor.Processing.ImageProcessing.SignatureColors? signatureColors, bool packXQAnimation)
        {
            // Both the folder and the animation's batch path are tested. Animation is read through
            // ?., so a null Animation reaches IsEmpty as a null path.
            if (TextUtil.IsEmpty(genartFilePathProvider.GenartFolder) || TextUtil.IsEmpty(genartFilePathProvider.Animation?.PackerBatchFilePath))
            {
                // Returns before any replacement, so callers get null rather than a partly filled
                // template.
                return null;
            }

            // The replacements run in the order below on the growing result, so a value that
            // itself contains a later token would have that token replaced too. Gallery, cover and
            // social entries are reduced to file names, while copy paths and NFT paths go in
            // whole.
            var animation = genartFilePathProvider.Animation!;
            // Plain text replacement; values are inserted without any quoting or escaping.
            return animationPackerBatchTemplate
                .Replace(GenartNamePlaceholder, genartFilePathProvider.GenartName)
                .Replace(GenartFolderPlaceholder, genartFilePathProvider.GenartFolder)
                .Replace(AnimationPackerFilePathPlaceholder, animationPackerFilePath)
                .Replace(AnimationPackerParameterPlaceholder, animationPackerParameter)
                .Replace(AnimationSignatureFontFilePathPlaceholder, animationSignatureFontFilePath)
                .Replace(AnimationFramesFolderPlaceholder, animation.AnimationFramesFolder)
                .Replace(AnimationGalleryFileNamePlaceholder, Path.GetFileName(animation.AnimationGalleryFilePath))
                .Replace(AnimationCoverFileNamePlaceholder, Path.GetFileName(animation.AnimationCoverFilePath))
                .Replace(AnimationSocialFileNamePlaceholder, Path.GetFileName(animation.AnimationSocialFilePath))
                .Replace(AnimationSocialCopyFilePathPlaceholder, animation.AnimationSocialCopyFilePath)
                .Replace(NftCoverFilePathPlaceholder, animation.NftCoverFilePath)
                .Replace(NftCoverCopyFilePathPlaceholder, animation.NftCoverCopyFilePath)
                .Replace(NftGalleryFilePathPlaceholder, animation.NftGalleryFilePath)
                .Replace(NftGalleryCopyFilePathPlaceholder, animation.NftGalleryCopyFilePath)
                .Replace(NftGalleryHtmlBlockFilePathPlaceholder, animation.NftGalleryHtmlBlockFilePath)
                .Replace(NftGalleryHtmlBlockCopyFilePathPlaceholder, animation.NftGalleryHtmlBlockCopyFilePath)
                .Replace(ExportableContentFolderPlaceholder, animation.ExportableContentFolder)
                .Replace(ProjectPlaceholder, project)
                .Replace(AuthorPlaceholder, author)
                .Replace(AnimationFrameWidthPlaceholder, animationFrameWidth.ToString())
                .Replace(SignatureBackgroundColorPlaceholder, signatureColors == null ? "" : GetHexColor(signatureColors.BackgroundColor))
                .Replace(SignatureBorderColorPlaceholder, signatureColors == null ? "" : GetHexColor(signatureColors.BorderColor))
                .Replace(PackXQAnimationPlaceholder, packXQAnimation.ToString());
        }

        /// <summary>
        /// Each channel's 8-bit value is written as two uppercase hex digits, in RGB order with no
        /// prefix: 255, 128 and 0 give FF8000.
        /// </summary>
        private static string GetHexColor(Lanralor.Dependz.Color.PixelRgbColor color)
        {
            return $"{color.R8Bits:X2}{color.G8Bits:X2}{color.B8Bits:X2}";
        }
    }
}
