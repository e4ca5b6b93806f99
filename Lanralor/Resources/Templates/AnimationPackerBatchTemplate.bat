@echo off
rem Animation packer of "{GenartName}" ({Project}, {Author}), for FFmpeg: packs the frames into
rem the cover video (signed when a signature font is set), the gallery and social videos (half
rem width) and, for XQ, a lossless video; then copies the videos to the NFT asset copy folders.
rem The packer parameter of the configuration goes before the frames, e.g. "-framerate 60".
cd /d "{ExportableContentFolder}"
set SIGNATURE=null
set BORDER=white
set BACKGROUND=black
if not "{SignatureBorderColor}"=="" set BORDER=0x{SignatureBorderColor}
if not "{SignatureBackgroundColor}"=="" set BACKGROUND=0x{SignatureBackgroundColor}
if not "{AnimationSignatureFontFilePath}"=="" set SIGNATURE=drawtext=fontfile='{AnimationSignatureFontFilePath}':text='{Author}':fontsize={AnimationFrameWidth}/40:fontcolor=%BORDER%:box=1:boxcolor=%BACKGROUND%:boxborderw=8:x=w-tw-{AnimationFrameWidth}/40:y=h-th-{AnimationFrameWidth}/40
"{AnimationPackerFilePath}" -y {AnimationPackerParameter} -i "{AnimationFramesFolder}\Frame%%05d.png" -vf "%SIGNATURE%" -c:v libx264 -crf 18 -pix_fmt yuv420p -metadata title="{GenartName}" -metadata artist="{Author}" -metadata album="{Project}" "{AnimationCoverFileName}.mp4"
"{AnimationPackerFilePath}" -y -i "{AnimationCoverFileName}.mp4" -vf scale=trunc({AnimationFrameWidth}/4)*2:-2 -c:v libx264 -crf 23 -pix_fmt yuv420p "{AnimationGalleryFileName}.mp4"
"{AnimationPackerFilePath}" -y -i "{AnimationCoverFileName}.mp4" -vf scale=trunc({AnimationFrameWidth}/4)*2:-2 -c:v libx264 -crf 28 -pix_fmt yuv420p "{AnimationSocialFileName}.mp4"
if "{PackXQAnimation}"=="True" "{AnimationPackerFilePath}" -y {AnimationPackerParameter} -i "{AnimationFramesFolder}\Frame%%05d.png" -c:v libx264 -crf 0 -pix_fmt yuv444p "{AnimationCoverFileName} - XQ.mp4"
copy /y "{AnimationSocialFileName}.mp4" "{AnimationSocialCopyFilePath}.mp4"
copy /y "{NftCoverFilePath}.mp4" "{NftCoverCopyFilePath}.mp4"
copy /y "{NftGalleryFilePath}.mp4" "{NftGalleryCopyFilePath}.mp4"
if exist "{NftGalleryHtmlBlockFilePath}" copy /y "{NftGalleryHtmlBlockFilePath}" "{NftGalleryHtmlBlockCopyFilePath}"
