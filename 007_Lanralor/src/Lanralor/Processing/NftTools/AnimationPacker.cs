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
        public const string GenartFolderPlaceholder = "{GenartFolder}";
        public const string AnimationPackerFilePathPlaceholder = "{AnimationPackerFilePath}";
        public const string AnimationPackerParameterPlaceholder = "{AnimationPackerParameter}";
        public const string AnimationSignatureFontFilePathPlaceholder = "{AnimationSignatureFontFilePath}";
        public const string AnimationFramesFolderPlaceholder = "{AnimationFramesFolder}";
        public const string AnimationGalleryFileNamePlaceholder = "{AnimationGalleryFileName}";
        public const string AnimationCoverFileNamePlaceholder = "{AnimationCoverFileName}";
        public const string AnimationSocialFileNamePlaceholder = "{AnimationSocialFileName}";
        public const string AnimationSocialCopyFilePathPlaceholder = "{AnimationSocialCopyFilePath}";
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
        public const string PackXQAnimationPlaceholder = "{PackXQAnimation}";
    }
}
