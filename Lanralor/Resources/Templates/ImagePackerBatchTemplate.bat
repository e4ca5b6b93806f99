@echo off
rem Image packer of "{GenartName}" ({Project}, {Author}): copies the NFT cover, gallery,
rem thumbnail, mosaic thumbnail (when there are mosaics) and gallery HTML block to the NFT asset
rem copy folders.
copy /y "{NftCoverFilePath}" "{NftCoverCopyFilePath}"
copy /y "{NftGalleryFilePath}" "{NftGalleryCopyFilePath}"
copy /y "{NftThumbnailFilePath}" "{NftThumbnailCopyFilePath}"
if not "{NftMosaicThumbnailFilePath}"=="" copy /y "{NftMosaicThumbnailFilePath}" "{NftMosaicThumbnailCopyFilePath}"
if exist "{NftGalleryHtmlBlockFilePath}" copy /y "{NftGalleryHtmlBlockFilePath}" "{NftGalleryHtmlBlockCopyFilePath}"
