@echo off
rem NFT packer, for 7-Zip (the NFT packer file path names 7z.exe): packs the exportable content into
rem the unencrypted content archive, encrypts that with the private content key into the encrypted
rem content archive, copies both to the NFT asset copy folders, fills the sizes and hashes of the
rem NFT descriptor with the post-packing filler and copies the descriptor. Light NFT: {LightNft}.
if exist "{NftUnencryptedContentFilePath}" del "{NftUnencryptedContentFilePath}"
if exist "{NftEncryptedContentFilePath}" del "{NftEncryptedContentFilePath}"
"{NftPackerFilePath}" a -tzip "{NftUnencryptedContentFilePath}" "{NftExportableContentFolder}"
"{NftPackerFilePath}" a -tzip -mem=AES256 -p{NftPrivateContentKey} "{NftEncryptedContentFilePath}" "{NftUnencryptedContentFilePath}"
copy /y "{NftUnencryptedContentFilePath}" "{NftUnencryptedContentCopyFilePath}"
copy /y "{NftEncryptedContentFilePath}" "{NftEncryptedContentCopyFilePath}"
rem The cover of an animation is the video that the animation packer made under the cover path.
if exist "{PcFilePath}" "{NftDescriptorPostPackingFillerFilePath}" "{NftDescriptorFilePath}" "{PcFilePath}" "{MiFilePath}" "{ApFilePath}" "{UrcFilePath}" "{RcFilePath}"
if not exist "{PcFilePath}" "{NftDescriptorPostPackingFillerFilePath}" "{NftDescriptorFilePath}" "{PcFilePath}.mp4" "{MiFilePath}" "{ApFilePath}" "{UrcFilePath}" "{RcFilePath}"
copy /y "{NftDescriptorFilePath}" "{NftDescriptorCopyFilePath}"
