/*
 * Lists the generation presets: single still images in three sizes, batches, a lossy variant,
 * debug-point and zoom-out variants, animations with packing or frame-count options, and NFT
 * outputs. Each member carries a Description attribute holding a readable label, which
 * System.ComponentModel or reflection can retrieve.
 */
using System.ComponentModel;

namespace Lanralor
{
    /// <summary>
    /// Members have no explicit values, so they take int values from 0 in declaration order.
    /// Inserting or reordering members therefore changes the numbers of those that follow.
    /// </summary>
    public enum FluonGenerationMode
    {
        [Description("Small image")] SmallImage,
        [Description("Medium image")] MediumImage,
        [Description("Large image")] LargeImage,
        [Description("Large image + cover + gallery + mosaics")] LargeImage_CoverAndGalleryAndMosaics,
        [Description("Multiple small images")] MultipleSmallImages,
        [Description("Multiple medium images")] MultipleMediumImages,
        [Description("Multiple large images")] MultipleLargeImages,
        [Description("Multiple light image NFTs")] MultipleLightImageNft,
        [Description("Lossy medium image")] LossyMediumImage,
        [Description("Small image + debug mouse point")] SmallImage_DebugMousePoint,
        [Description("Medium image + debug mouse point")] MediumImage_DebugMousePoint,
        [Description("Small image + small zoom out mouse point")] SmallImage_SmallZoomOut,
        [Description("Small image + large zoom out mouse point")] SmallImage_LargeZoomOut,
        [Description("Medium image + small zoom out mouse point")] MediumImage_SmallZoomOut,
        [Description("Medium image + large zoom out mouse point")] MediumImage_LargeZoomOut,
        [Description("Small animation")] SmallAnimation,
        [Description("Medium animation")] MediumAnimation,
        [Description("Large animation + cover + gallery")] LargeAnimation_CoverAndGallery,
        [Description("Small animation + no video packing")] SmallAnimation_NoVideoPacking,
        [Description("Medium animation + no video packing")] MediumAnimation_NoVideoPacking,
        /// <summary>
        /// The label divides the frame count by 20, so for example 400 frames would become 20.
        /// </summary>
        [Description("Small animation + number of frames / 20")] SmallAnimation_ReducedNumberOfFrames,
        [Description("Medium animation + number of frames / 20")] MediumAnimation_ReducedNumberOfFrames,
        [Description("Light image NFT (large size)")] LightImageNft,
        [Description("Light animation NFT (large size)")] LightAnimationNft,
        [Description("Image NFT")] ImageNft,
        [Description("Animation NFT")] AnimationNft,
        [Description("Animation NFT + no XQ animation")] AnimationNft_NoXQAnimation,
    }
}
