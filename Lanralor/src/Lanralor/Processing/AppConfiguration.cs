/*
 * Holds the application-wide settings that are saved as JSON and edited in a property grid, where
 * the Category, Description, DefaultValue and Browsable attributes control how each value is
 * shown. Most settings keep a nullable backing field that the getter fills with its default on
 * first read, and setters mark the configuration as modified. Width settings are stored as text
 * and checked by ImageSizeParser when set, and hidden integer companions parse that text again on
 * every read. GetRenderWidth combines these widths with the job's NFT and size-mode choices to
 * pick one pixel width. CloneEditableConfiguration and Validate support editing a copy and
 * checking its text fields before use.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Newtonsoft.Json;
using Lanralor.Processing.ImageProcessing;
using Lanralor.Processing.Libraries;
using Got.Libraries;
using Got.Libraries.PropertyGrid;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Lanralor.Processing {
	/// <summary>
	/// The property grid selects MediumRenderWidth first when it shows this object.
	/// </summary>
	[DefaultProperty("MediumRenderWidth")]
	public class AppConfiguration : ConfigurationFile, IEditableConfiguration {
		/// <summary>
		/// The constructor leaves every backing field null, so each property's default appears only
		/// when it is first read.
		/// </summary>
		public AppConfiguration() {
		}
		public const string FileNameDef="Lanralor.json";
		/// <summary>
		/// As a public field rather than a property, this layout is not listed by the property
		/// grid, which shows properties only.
		/// </summary>
		public FormLayoutSettings? MainFormLayout=null;
		/// <summary>
		/// A nullable backing field lets the getter store the default on first read.
		/// </summary>
		private bool? _WriteDebugMessages=null;
		/// <summary>
		/// Unlike most other settings here, changing this value leaves IsModified unchanged.
		/// </summary>
		[DefaultValue(false)]
		[Category("1 - General")]
		[Description("If this is true, debug messages are written to a log file; the performance is significantly reduced.")]
		public bool WriteDebugMessages { get=>_WriteDebugMessages??=false; set { _WriteDebugMessages=value; } }
		/// <summary>
		/// Project never returns null: a null set through the setter is turned back into an empty
		/// string on the next read.
		/// </summary>
		private string? _Project;
		[Category("1 - General")]
		[Description("Project information to include in new fluon configuration, and integrated in the generated images and animations.")]
		public string Project { get=>_Project??=""; set{_Project=value; IsModified=true;} }
		private string? _Author;
		[Category("1 - General")]
		[Description("Author information to include in new fluon configuration, and integrated in the generated images and animations.")]
		public string Author { get=>_Author??=""; set { _Author=value; IsModified=true; } }
		/// <summary>
		/// Nothing here strips other characters from the prefix; Validate only passes it to
		/// CleanText.ValidateForScript.
		/// </summary>
		private string? _NftDecryptionKeyPrefix;
		[Category("1 - General")]
		[Description("NFT decryption key prefix to include in new fluon configuration. Only the letters, digits and underscore are used.")]
		public string NftDecryptionKeyPrefix { get=>_NftDecryptionKeyPrefix??=""; set { _NftDecryptionKeyPrefix=value; IsModified=true; } }
		/// <summary>
		/// LicenseDef is used both as the DefaultValue and as the getter's fallback, so an unset
		/// license reads as that value and the grid treats it as the default.
		/// </summary>
		public const string LicenseDef="Patron";
		private string? _License;
		[DefaultValue(LicenseDef)]
		[Category("1 - General")]
		[Description("License to include in new fluon configuration, and integrated in NFT descriptors.")]
		public string License { get=>_License??=LicenseDef; set { _License=value; IsModified=true; } }
		/// <summary>
		/// These bounds apply to every general render width, the master width, the mosaic width,
		/// the NFT frame width and each list item.
		/// </summary>
		public const int RenderWidthMin=100;
		/// <summary>
		/// The property descriptions state this maximum as text and must be kept in step with it.
		/// </summary>
		public const int RenderWidthMax=65000;
		/// <summary>
		/// Each render width follows one pattern: a text default, a nullable field, a setter that
		/// parses before storing, and a hidden integer twin.
		/// </summary>
		public const string SmallRenderWidthDef="384";
		private string? _SmallRenderWidth;
		/// <summary>
		/// The getter treats null and empty alike and writes the default into the field, so an
		/// empty value read back gives SmallRenderWidthDef.
		/// </summary>
		[DefaultValue(SmallRenderWidthDef)]
		[Category("1 - General")]
		[Description("The maximum value is 65000 pixels.")]
		public string SmallRenderWidth { get=>string.IsNullOrEmpty(_SmallRenderWidth)?((_SmallRenderWidth=SmallRenderWidthDef)):_SmallRenderWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(SmallRenderWidthInt)); _SmallRenderWidth=value; IsModified=true; } }
		/// <summary>
		/// Nothing is cached: each read parses SmallRenderWidth again with the same bounds the
		/// setter used.
		/// </summary>
		[Browsable(false)]
		public int SmallRenderWidthInt { get=>ImageSizeParser.Parse(SmallRenderWidth, RenderWidthMin, RenderWidthMax, false, nameof(SmallRenderWidthInt)); }
		/// <summary>
		/// MediumRenderWidth is the width that the override passed to GetRenderWidth can replace in
		/// medium mode.
		/// </summary>
		public const string MediumRenderWidthDef="1K";
		private string? _MediumRenderWidth;
		[DefaultValue(MediumRenderWidthDef)]
		[Category("1 - General")]
		[Description("The maximum value is 65000 pixels.")]
		public string MediumRenderWidth { get=>string.IsNullOrEmpty(_MediumRenderWidth)?((_MediumRenderWidth=MediumRenderWidthDef)):_MediumRenderWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(MediumRenderWidthInt)); _MediumRenderWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int MediumRenderWidthInt { get=>ImageSizeParser.Parse(MediumRenderWidth, RenderWidthMin, RenderWidthMax, false, nameof(MediumRenderWidthInt)); }
		/// <summary>
		/// GetRenderWidth uses this width for large still images, both without an NFT and for a
		/// light NFT.
		/// </summary>
		public const string ImageLargeRenderWidthDef="4K";
		private string? _ImageLargeRenderWidth;
		[DefaultValue(ImageLargeRenderWidthDef)]
		[Category("1 - General")]
		[Description("The maximum value is 65000 pixels.")]
		public string ImageLargeRenderWidth { get=>string.IsNullOrEmpty(_ImageLargeRenderWidth)?((_ImageLargeRenderWidth=ImageLargeRenderWidthDef)):_ImageLargeRenderWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(ImageLargeRenderWidthInt)); _ImageLargeRenderWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int ImageLargeRenderWidthInt { get=>ImageSizeParser.Parse(ImageLargeRenderWidth, RenderWidthMin, RenderWidthMax, false, nameof(ImageLargeRenderWidthInt)); }
		/// <summary>
		/// GetRenderWidth uses this width instead of ImageLargeRenderWidth whenever an animation is
		/// generated in large mode or for a light NFT.
		/// </summary>
		public const string AnimationLargeRenderWidthDef="2K";
		private string? _AnimationLargeRenderWidth;
		[DefaultValue(AnimationLargeRenderWidthDef)]
		[Category("1 - General")]
		[Description("The maximum value is 65000 pixels.")]
		public string AnimationLargeRenderWidth { get=>string.IsNullOrEmpty(_AnimationLargeRenderWidth)?((_AnimationLargeRenderWidth=AnimationLargeRenderWidthDef)):_AnimationLargeRenderWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(AnimationLargeRenderWidthInt)); _AnimationLargeRenderWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int AnimationLargeRenderWidthInt { get=>ImageSizeParser.Parse(AnimationLargeRenderWidth, RenderWidthMin, RenderWidthMax, false, nameof(AnimationLargeRenderWidthInt)); }
		/// <summary>
		/// This threshold uses the same 100 to 65000 bounds as the other general widths.
		/// </summary>
		public const string MaxRenderWidthForAutoUpdateImageDef="1K";
		private string? _MaxRenderWidthForAutoUpdateImage;
		[DefaultValue(MaxRenderWidthForAutoUpdateImageDef)]
		[Category("1 - General")]
		[Description("When a fluon configuration is modified, the image is automatically recolored or regenerated if the width of the current image is maximum this value. The maximum value is 65000 pixels.")]
		public string MaxRenderWidthForAutoUpdateImage { get=>string.IsNullOrEmpty(_MaxRenderWidthForAutoUpdateImage)?((_MaxRenderWidthForAutoUpdateImage=MaxRenderWidthForAutoUpdateImageDef)):_MaxRenderWidthForAutoUpdateImage; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(MaxRenderWidthForAutoUpdateImageInt)); _MaxRenderWidthForAutoUpdateImage=value; IsModified=true; } }
		[Browsable(false)]
		public int MaxRenderWidthForAutoUpdateImageInt { get=>ImageSizeParser.Parse(MaxRenderWidthForAutoUpdateImage, RenderWidthMin, RenderWidthMax, false, nameof(MaxRenderWidthForAutoUpdateImageInt)); }
		/// <summary>
		/// Both bounds are inclusive, so 1.1 and 1000 are accepted and 1.09 is rejected. SmallZoom
		/// and LargeZoom share these limits.
		/// </summary>
		public const double ZoomMin=1.1;
		public const double ZoomMax=1000;
		public const double SmallZoomDef=2;
		/// <summary>
		/// This stays null until first read, when the getter stores SmallZoomDef.
		/// </summary>
		private double? _SmallZoom=null;
		[DefaultValue(SmallZoomDef)]
		[Category("1 - General")]
		public double SmallZoom { get=>_SmallZoom??=SmallZoomDef; set {
			// A zoom outside 1.1 to 1000 is rejected, and the previous value is kept.
			if(value<ZoomMin||value>ZoomMax) throw new ArgumentOutOfRangeException(nameof(SmallZoom));
			_SmallZoom=value; IsModified=true;
		} }
		public const double LargeZoomDef=50;
		private double? _LargeZoom=null;
		[DefaultValue(LargeZoomDef)]
		[Category("1 - General")]
		public double LargeZoom { get=>_LargeZoom??=LargeZoomDef; set {
			// This uses the same range as SmallZoom. Nothing requires LargeZoom to be greater than
			// SmallZoom.
			if(value<ZoomMin||value>ZoomMax) throw new ArgumentOutOfRangeException(nameof(LargeZoom));
			_LargeZoom=value; IsModified=true;
		} }
		/// <summary>
		/// An empty folder is the default; the getter never returns null.
		/// </summary>
		private string? _GenartAutoSaveFolder;
		[Category("1 - General")]
		[Description("The folder where the generated images are automatically saved.")]
		public string GenartAutoSaveFolder { get=>_GenartAutoSaveFolder??=""; set { _GenartAutoSaveFolder=value; IsModified=true; } }
		/// <summary>
		/// These two color profile paths are plain auto-properties, so they have no lazy default
		/// and can read as null.
		/// </summary>
		[Category("1 - General")]
		[Description("The color profile that will be embedded in all saved images (including animation frames). If this is empty, it's ignored and no color profile is embedded in images. This can be a file path or an internally recognized color profile name: srgb, adobe eci, vs1. This should be the file path of the color profile of your computer display. If this and \""+nameof(ConvertColorspaceTargetProfileFilePath)+"\" have a value, the saved images are converted from this color profile to the other one; the displayed images aren't converted.")]
		public string? ConvertColorspaceSourceProfileFilePath { get; set; }
		[Category("1 - General")]
		[Description("If this and \""+nameof(ConvertColorspaceSourceProfileFilePath)+"\" have a value, all saved images (including animation frames) are converted from the other color profile to this one. This can be a file path or an internally recognized color profile name: srgb, adobe, eci, vs1.")]
		public string? ConvertColorspaceTargetProfileFilePath { get; set; }
		/// <summary>
		/// The signature settings object is created on first read when none was loaded or set.
		/// </summary>
		private SignatureWriterConfiguration? _SignatureWriter;
		/// <summary>
		/// The concrete converter makes the JSON deserialize into SignatureWriterConfiguration
		/// itself.
		/// </summary>
		[JsonConverter(typeof(ConcreteJsonConverter<SignatureWriterConfiguration>))]
		[TypeConverter(typeof(ExpandableClassTypeConverter))]
		[Category("1 - General"), Description("The configuration for the author's signature.")]
		public SignatureWriterConfiguration SignatureWriter { get=>_SignatureWriter??=new SignatureWriterConfiguration(); set { _SignatureWriter=value; IsModified=true; } }
		/// <summary>
		/// This getter returns the field as is, so the path reads as null until it is set.
		/// </summary>
		private string? _AnimationPackerFilePath;
		[Category("2 - Animation")]
		[Description("Full file path for the animation packer. The default packer batches are for FFMPEG.")]
		public string AnimationPackerFilePath { get=>_AnimationPackerFilePath; set { _AnimationPackerFilePath=value; IsModified=true; } }
		private string? _AnimationSignatureFontFilePath;
		[Category("2 - Animation")]
		[Description("Full file path for the font used to write a signature on the animation. Example: \"C\\:/Fonts/Blacksword.otf\"")]
		public string AnimationSignatureFontFilePath { get=>_AnimationSignatureFontFilePath; set { _AnimationSignatureFontFilePath=value; IsModified=true; } }
		/// <summary>
		/// In GetRenderWidth, a full NFT still image renders at this width and ignores the
		/// override.
		/// </summary>
		public const string MasterImageWidthDef="16K";
		private string? _MasterImageWidth;
		[DefaultValue(MasterImageWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 65000 pixels.")]
		public string MasterImageWidth { get=>string.IsNullOrEmpty(_MasterImageWidth)?((_MasterImageWidth=MasterImageWidthDef)):_MasterImageWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(MasterImageWidthInt)); _MasterImageWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int MasterImageWidthInt { get=>ImageSizeParser.Parse(MasterImageWidth, RenderWidthMin, RenderWidthMax, false, nameof(MasterImageWidthInt)); }
		/// <summary>
		/// This limit is also applied to the no-colour-profile list and the print image list.
		/// </summary>
		public const int SecondaryImageWidthsMaximumItemCount=10;
		/// <summary>
		/// The list is kept as raw comma-separated text; only SecondaryImageWidthInts turns it into
		/// numbers.
		/// </summary>
		public const string SecondaryImageWidthsDef="8K, 4K, 2K";
		[DefaultValue(SecondaryImageWidthsDef)]
		[Category("3 - NFT")]
		[Description("The list of widths of secondary images. If this is empty, the default value is: "+SecondaryImageWidthsDef+". The maximum value is 65000 pixels.")]
		public string? SecondaryImageWidths { get; set; }
		/// <summary>
		/// A null or empty list falls back to SecondaryImageWidthsDef. At most
		/// SecondaryImageWidthsMaximumItemCount entries are allowed, and each must lie between
		/// RenderWidthMin and RenderWidthMax. Unlike the single-width properties, this setter does
		/// not check the value and does not set IsModified, so a bad list fails only when it is
		/// read.
		/// </summary>
		[Browsable(false)]
		public IList<int> SecondaryImageWidthInts { get=>IntegerList.Parse(SecondaryImageWidths, SecondaryImageWidthsDef, RenderWidthMin, RenderWidthMax, false, false, SecondaryImageWidthsMaximumItemCount, nameof(SecondaryImageWidths)); }
		/// <summary>
		/// This list is stored as text, like the secondary widths, and is parsed only when
		/// NoColorProfileImageWidthInts is read.
		/// </summary>
		public const string NoColorProfileImageWidthsDef="8K";
		[DefaultValue(NoColorProfileImageWidthsDef)]
		[Category("3 - NFT")]
		[Description("The list of widths of images that are saved with no color profile. If this is empty, the default value is: "+NoColorProfileImageWidthsDef+". The maximum value is 65000 pixels.")]
		public string? NoColorProfileImageWidths { get; set; }
		/// <summary>
		/// This list uses the same item limit as the secondary widths and reads its default from
		/// NoColorProfileImageWidthsDef.
		/// </summary>
		[Browsable(false)]
		public IList<int> NoColorProfileImageWidthInts { get=>IntegerList.Parse(NoColorProfileImageWidths, NoColorProfileImageWidthsDef, RenderWidthMin, RenderWidthMax, false, false, SecondaryImageWidthsMaximumItemCount, nameof(NoColorProfileImageWidths)); }
		/// <summary>
		/// The cover width has its own bounds of 100 to 15360 instead of the general 100 to 65000.
		/// </summary>
		public const int ImageCoverWidthMin=100;
		public const int ImageCoverWidthMax=15360;
		public const string ImageCoverWidthDef="2K";
		private string? _ImageCoverWidth;
		[DefaultValue(ImageCoverWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 16K pixels.")]
		public string ImageCoverWidth { get=>string.IsNullOrEmpty(_ImageCoverWidth)?((_ImageCoverWidth=ImageCoverWidthDef)):_ImageCoverWidth; set { ImageSizeParser.Parse(value, ImageCoverWidthMin, ImageCoverWidthMax, false, nameof(ImageCoverWidthInt)); _ImageCoverWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int ImageCoverWidthInt { get=>ImageSizeParser.Parse(ImageCoverWidth, ImageCoverWidthMin, ImageCoverWidthMax, false, nameof(ImageCoverWidthInt)); }
		/// <summary>
		/// Gallery images are limited to 100 to 3840 pixels, tighter than the cover width.
		/// </summary>
		public const int ImageGalleryWidthMin=100;
		public const int ImageGalleryWidthMax=3840;
		public const string ImageGalleryWidthDef="1K";
		private string? _ImageGalleryWidth;
		[DefaultValue(ImageGalleryWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 4K pixels.")]
		public string ImageGalleryWidth { get=>string.IsNullOrEmpty(_ImageGalleryWidth)?((_ImageGalleryWidth=ImageGalleryWidthDef)):_ImageGalleryWidth; set { ImageSizeParser.Parse(value, ImageGalleryWidthMin, ImageGalleryWidthMax, false, nameof(ImageGalleryWidthInt)); _ImageGalleryWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int ImageGalleryWidthInt { get=>ImageSizeParser.Parse(ImageGalleryWidth, ImageGalleryWidthMin, ImageGalleryWidthMax, false, nameof(ImageGalleryWidthInt)); }
		/// <summary>
		/// The thumbnail minimum of 96 is below RenderWidthMin, so thumbnails can be narrower than
		/// any general render width.
		/// </summary>
		public const int ImageThumbnailWidthMin=96;
		public const int ImageThumbnailWidthMax=960;
		public const string ImageThumbnailWidthDef="384";
		private string? _ImageThumbnailWidth;
		[DefaultValue(ImageThumbnailWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 960 pixels.")]
		public string ImageThumbnailWidth { get=>string.IsNullOrEmpty(_ImageThumbnailWidth)?((_ImageThumbnailWidth=ImageThumbnailWidthDef)):_ImageThumbnailWidth; set { ImageSizeParser.Parse(value, ImageThumbnailWidthMin, ImageThumbnailWidthMax, false, nameof(ImageThumbnailWidthInt)); _ImageThumbnailWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int ImageThumbnailWidthInt { get=>ImageSizeParser.Parse(ImageThumbnailWidth, ImageThumbnailWidthMin, ImageThumbnailWidthMax, false, nameof(ImageThumbnailWidthInt)); }
		/// <summary>
		/// The mosaic width uses the general RenderWidthMin and RenderWidthMax bounds.
		/// </summary>
		public const string SecondaryMosaicsWidthDef="8K";
		private string? _SecondaryMosaicsWidth;
		[DefaultValue(SecondaryMosaicsWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 65000 pixels.")]
		public string SecondaryMosaicsWidth { get=>string.IsNullOrEmpty(_SecondaryMosaicsWidth)?((_SecondaryMosaicsWidth=SecondaryMosaicsWidthDef)):_SecondaryMosaicsWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(SecondaryMosaicsWidthInt)); _SecondaryMosaicsWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int SecondaryMosaicsWidthInt { get=>ImageSizeParser.Parse(SecondaryMosaicsWidth, RenderWidthMin, RenderWidthMax, false, nameof(SecondaryMosaicsWidthInt)); }
		/// <summary>
		/// PrintImageWidths is stored as raw text and parsed only when PrintImageWidthInts is read.
		/// </summary>
		public const string PrintImageWidthsDef="16K, 8K";
		[DefaultValue(PrintImageWidthsDef)]
		[Category("3 - NFT")]
		[Description("The list of widths of the print images. If this is empty, the default value is: "+PrintImageWidthsDef+". The maximum value is 65000 pixels.")]
		public string? PrintImageWidths { get; set; }
		/// <summary>
		/// This is the only list parse that passes true as the sixth argument, unlike the secondary
		/// and no-colour-profile lists.
		/// </summary>
		[Browsable(false)]
		public IList<int> PrintImageWidthInts { get=>IntegerList.Parse(PrintImageWidths, PrintImageWidthsDef, RenderWidthMin, RenderWidthMax, false, true, SecondaryImageWidthsMaximumItemCount, nameof(PrintImageWidths)); }
		/// <summary>
		/// In GetRenderWidth, a full NFT animation renders frames at this width and ignores the
		/// override.
		/// </summary>
		public const string NftAnimationFrameWidthDef="8K";
		private string? _NftAnimationFrameWidth;
		[DefaultValue(NftAnimationFrameWidthDef)]
		[Category("3 - NFT")]
		[Description("The maximum value is 65000 pixels.")]
		public string NftAnimationFrameWidth { get=>string.IsNullOrEmpty(_NftAnimationFrameWidth)?((_NftAnimationFrameWidth=NftAnimationFrameWidthDef)):_NftAnimationFrameWidth; set { ImageSizeParser.Parse(value, RenderWidthMin, RenderWidthMax, false, nameof(NftAnimationFrameWidthInt)); _NftAnimationFrameWidth=value; IsModified=true; } }
		[Browsable(false)]
		public int NftAnimationFrameWidthInt { get=>ImageSizeParser.Parse(NftAnimationFrameWidth, RenderWidthMin, RenderWidthMax, false, nameof(NftAnimationFrameWidthInt)); }
		/// <summary>
		/// The multiline editor lets the grid take one path per line as well as paths separated by
		/// semicolons.
		/// </summary>
		private string? _NftExtraPrivateContentFilePaths;
		[Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
		[Category("3 - NFT")]
		[Description("Paths for folders and files to copy in NFTs, in the extra content, separated by \";\" or line break.")]
		public string NftExtraPrivateContentFilePaths { get=>_NftExtraPrivateContentFilePaths??=""; set { _NftExtraPrivateContentFilePaths=value; IsModified=true; } }
		/// <summary>
		/// Like the animation packer path, this getter has no default and reads as null until it is
		/// set.
		/// </summary>
		private string? _NftPackerFilePath;
		[Category("3 - NFT")]
		[Description("Full file path for the NFT packer. The default packer batch is for 7-Zip.")]
		public string NftPackerFilePath { get=>_NftPackerFilePath; set { _NftPackerFilePath=value; IsModified=true; } }
		/// <summary>
		/// The file is read from the application data folder under FileNameDef. The result is cast
		/// to AppConfiguration, so the loader must return that type.
		/// </summary>
		public static new AppConfiguration Load() { return (AppConfiguration)ConfigurationFile.Load(AssemblyUtil.GetAppDataFileName(FileNameDef, null), typeof(AppConfiguration), true); }
		/// <summary>
		/// MemberwiseClone copies every field, including the base class's fields and the still-null
		/// backing fields, so defaults that were never read are filled lazily on the clone as well.
		/// </summary>
		public IEditableConfiguration CloneEditableConfiguration() {
			// This is a shallow copy, except that SignatureWriter is copied through JSON, so edits
			// made inside that nested object through the clone do not change the original.
			var clone=(AppConfiguration)MemberwiseClone();
			// The JSON round trip runs only when the signature settings exist; otherwise the
			// clone's field stays null and the clone creates its own default on first read.
			if(_SignatureWriter!=null) clone._SignatureWriter=JsonSerialization.Deserialize<SignatureWriterConfiguration>(JsonSerialization.Serialize(_SignatureWriter));
			return clone;
		}
		/// <summary>
		/// Only the text fields that go into new fluon configurations, and the signature, are
		/// checked here. Render widths are checked by their setters and when they are read.
		/// </summary>
		public void Validate(object? validationContext=null) {
			// Each check reads through the getter, so an unset Project, Author or prefix is
			// checked as an empty string and an unset License as LicenseDef.
			CleanText.ValidateForScript(Project);
			CleanText.ValidateForScript(Author);
			CleanText.ValidateForScript(NftDecryptionKeyPrefix);
			CleanText.ValidateForScript(License);
			// Reading SignatureWriter here creates a default signature configuration if none
			// exists, and then that object is validated.
			SignatureWriter.Validate();
		}
		/// <summary>
		/// The editing hooks do nothing, so any state change during an edit comes only from the
		/// setters and from CloneEditableConfiguration.
		/// </summary>
		public void OnBeginEdit() {}
		public void OnEndEdit() {}
		/// <summary>
		/// Picks the render width for one job. An NFT build ignores nonNftRenderSizeMode; a light
		/// NFT uses the large image or animation width, and a full NFT uses the master image width
		/// or the NFT animation frame width. Without an NFT, the size mode picks small, medium or
		/// large. Small is never overridden.
		/// </summary>
		public int GetRenderWidth(bool generateAnimation, bool createNft, bool lightNft, RenderSizeMode nonNftRenderSizeMode, int mediumAndLargeRenderWidthOverride) {
			// For example, createNft true, lightNft false and generateAnimation false give
			// MasterImageWidthInt, and the override is ignored. With no NFT, Medium mode and an
			// override of 1500, the result is 1500; with an override of 0 it is
			// MediumRenderWidthInt. Each branch parses the stored text at call time, so a parse
			// error surfaces here.
			return
				createNft?
					(lightNft?
						Override(generateAnimation?AnimationLargeRenderWidthInt:ImageLargeRenderWidthInt, mediumAndLargeRenderWidthOverride)
						:
						(!generateAnimation?
							MasterImageWidthInt
							:
							NftAnimationFrameWidthInt
						)
					)
					:
					nonNftRenderSizeMode switch {
						RenderSizeMode.Small	=> SmallRenderWidthInt,
						RenderSizeMode.Medium	=> Override(MediumRenderWidthInt, mediumAndLargeRenderWidthOverride),
						RenderSizeMode.Large	=> Override(generateAnimation?AnimationLargeRenderWidthInt:ImageLargeRenderWidthInt, mediumAndLargeRenderWidthOverride),
						_						=> throw new InvalidOperationException($"Unhandled render size mode \"{nonNftRenderSizeMode}\"")
					}
			;
		}
		/// <summary>
		/// Nothing is adjusted after loading, because every getter supplies its own default when
		/// its field is still empty.
		/// </summary>
		protected override void OnConfigurationLoaded() {
		}
		/// <summary>
		/// A positive override replaces the configured width, and zero or a negative value keeps
		/// it. For example, Override(4096, 0) gives 4096 and Override(4096, 1500) gives 1500. The
		/// override is returned as given, so it is not checked against RenderWidthMin or
		/// RenderWidthMax.
		/// </summary>
		private static int Override(int renderWidth, int mediumAndLargeRenderWidthOverride) {
			// Only a strictly positive override wins; for example, an override of 1 gives 1 and an
			// override of 0 gives renderWidth.
			return (mediumAndLargeRenderWidthOverride>0)?mediumAndLargeRenderWidthOverride:renderWidth;
		}
	}
}
