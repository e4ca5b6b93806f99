/*
 * Holds every setting that drives the rendering, coloring, mosaics and animation of one fluon, and
 * serves both as the object edited in a property grid and as the object serialized to and from
 * JSON. Nearly every value sits in a nullable backing field whose getter stores a default on first
 * read, so setters check single values while Validate checks the rules between values and may
 * correct one of them. The editor works on a copy made by CloneEditableConfiguration and calls
 * OnBeginEdit before an edit and OnEndEdit after it, so a change of Dimensions resizes the five
 * MDN parameters. The two MDN flag booleans push their combined flags into those same five MDNs
 * through SetMdnOperationFlags. HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor copies the
 * coloring settings from another instance into this one before comparing, which tells a recolor
 * apart from a full regeneration.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Newtonsoft.Json;

using Got.Libraries;
using Got.Libraries.Extensions;
using Got.Libraries.PropertyGrid;

using ColorManagement.ColorModels;
using ColorManagement.Conversions;

using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;

namespace Lanralor.Processing
{
   /// <summary>
   /// Settings of one fluon as edited in the property grid and saved to a JSON .flc file. After
   /// loading, the MDN parameters are resized to Dimensions, the operation flags are applied, the
   /// animation segments are filled and everything is validated.
   /// </summary>
   [DefaultProperty(nameof(PaletteName))]
   public class FluonConfiguration : ConfigurationFile, IEditableConfiguration, IFluonConfiguration
   {
      /// <summary>
      /// Single source for the file extension. SearchPattern and FileNameFilterName below are built
      /// from it by string concatenation, so changing it here changes all three together.
      /// </summary>
      public const String FileNameExt = ".flc";
      /// <summary>
      /// Evaluates to "*.flc", the wildcard form taken by directory enumeration methods to list
      /// every fluon configuration file in a folder.
      /// </summary>
      public const String SearchPattern = "*" + FluonConfiguration.FileNameExt;
      /// <summary>
      /// Uses the "display text|pattern" form of file dialog filters and produces "Fluon
      /// configuration|*.flc". The part before the bar is shown to the user and the part after it
      /// selects the files.
      /// </summary>
      public const String FileNameFilterName = "Fluon configuration|*" + FluonConfiguration.FileNameExt;

      /// <summary>
      /// Every coloring property refers to this constant, so renaming the category takes one edit.
      /// The other categories are written as literals in the same number-dash-name form, from "1 -
      /// General" to "5 - Animation".
      /// </summary>
      public const String CategoryNameForColoring = "2 - Coloring";//Also see the other categories.
      /// <summary>
      /// The ColorForSkipRender getter assigns this very instance whenever its backing color is
      /// missing or has a null Value. Every configuration that falls back to the default therefore
      /// holds the same object until it is reassigned or cloned. The TypeableColor constructor
      /// receives the color as typed text.
      /// </summary>
      public static readonly ColorManagement.ColorModels.ITypeableColor ColorForSkipRenderDef = new TypeableColor("H0-S3000-L3000");

      /// <summary>
      /// Axis numbers count from 1. The horizontal default is 1 and the vertical default is derived
      /// from it as 2, so the two defaults always differ, as Validate requires.
      /// </summary>
      public const Int32 AxisNumberForStratumWidthDef = 1;
      public const Int32 AxisNumberForStratumHeightDef = AxisNumberForStratumWidthDef + 1;

      /// <summary>
      /// Used by both the DefaultValue attribute and the StratumWidth getter. The setter rejects 0
      /// and anything within 1E-12 of it, so this default has to stay clearly positive.
      /// </summary>
      public const Double StratumWidthDef = 1.0;

      /// <summary>
      /// Read by GetMdnOperationFlagsDef when an MDN parameter is created lazily, and by the
      /// MdnFirstAngleMustBePositiveOnAtan getter when its backing field is still null.
      /// </summary>
      public const Boolean MdnFirstAngleMustBePositiveOnAtanDef = true;
      /// <summary>
      /// GetMdnOperationFlagsDef does not read this value, so lazily created MDNs never start with
      /// ReduceBeforeSelectOperations. That agrees with this false default until
      /// SetMdnOperationFlags runs.
      /// </summary>
      public const Boolean MdnReduceBeforeSelectOperationsDef = false;

      /// <summary>
      /// Empty is allowed for the domain projector because its setter has no emptiness check. The
      /// fluon generator, MDN reducer, color extractor and palette names all have one.
      /// </summary>
      public const String DomainProjectorNameDef = "";

      /// <summary>
      /// Must stay non-empty, because the FluonGeneratorName setter throws on an empty name and
      /// JSON loading assigns properties through their setters.
      /// </summary>
      public const String FluonGeneratorNameDef = "Palette";

      /// <summary>
      /// Empty by default, so no escaper script is named. MdnEscaperName has no emptiness check and
      /// accepts this value.
      /// </summary>
      public const String MdnEscaperNameDef = "";

      /// <summary>
      /// Non-empty because the MdnReducerName setter throws on an empty name.
      /// </summary>
      public const String MdnReducerNameDef = "Cartesian1";
      public const String MdnPerturbatorNameDef = "";
      /// <summary>
      /// The three transfer-function defaults are all Unchanged. Together with the scale defaults
      /// of 1 and the offset defaults of 0, the scale-then-offset step in the property descriptions
      /// maps x to 1·x + 0 = x at each of the three stages.
      /// </summary>
      public const TransferFunction ReducedMdnInnerTransferFunctionDef = TransferFunction.Unchanged;
      public const TransferFunction ReducedMdnMiddleTransferFunctionDef = TransferFunction.Unchanged;
      public const TransferFunction ReducedMdnOuterTransferFunctionDef = TransferFunction.Unchanged;

      public const String ScalarReducerNameDef = "";

      /// <summary>
      /// Apply flags handed to the color reducer constructors in the LowRangeColorReducer,
      /// HighRangeColorReducer and InfiniteRangeColorReducer getters. The low and infinite flags
      /// start true and the high flag starts false.
      /// </summary>
      public const Boolean LowRangeColorReducerApplyDef = true;
      public const Boolean HighRangeColorReducerApplyDef = false;
      public const Boolean InfiniteRangeColorReducerApplyDef = true;
      /// <summary>
      /// Name given to the default infinite-range reducer, together with the numeric arguments 1.0,
      /// 0.0, 1 and 1.0 in its getter.
      /// </summary>
      public const String InfiniteRangeColorReducerNameDef = "FractionalPartRepeater";

      public const Double ReducedColorOffsetDef = 0.0;

      /// <summary>
      /// Non-empty, because the ColorExtractorName setter throws on an empty name.
      /// </summary>
      public const String ColorExtractorNameDef = "Palette";

      public const String PaletteNameDef = "DragonFire";

      /// <summary>
      /// Matches the literal 3 used when the getters lazily create DomainOrigin and the four MDN
      /// parameters. A new instance whose Dimensions never changed therefore already has matching
      /// MDNs before Redimension runs.
      /// </summary>
      public const Int32 DimensionsDef = 3;

      public const Boolean GenerateMosaicsDef = true;
      /// <summary>
      /// Lower and upper bounds for every entry of the mosaic column and row lists.
      /// MosaicColumnsAndRowsMaximumItemCount caps how many entries each list may hold, and all
      /// three values go straight to IntegerList.Parse.
      /// </summary>
      public const Int32 MosaicColumnsAndRowsMin = 5;
      public const Int32 MosaicColumnsAndRowsMax = 1000;
      public const Int32 MosaicColumnsAndRowsMaximumItemCount = 10;
      /// <summary>
      /// Five column counts, the first of them for the master mosaic. Each lies within 5 to 1000,
      /// and five entries stay under the limit of 10.
      /// </summary>
      public const String MosaicColumnsDef = "48, 24, 18, 12, 8";
      public const String MosaicRowsDef = "0, 0, 0, 0, 0";
      /// <summary>
      /// Range and default for NumberOfMosaicsForEachGridSize. Its setter compares against Min and
      /// Max inclusively, so 1 and 10 are accepted while 0 and 11 throw.
      /// </summary>
      public const Int32 NumberOfMosaicsForEachGridSizeMin = 1;
      public const Int32 NumberOfMosaicsForEachGridSizeMax = 10;
      public const Int32 NumberOfMosaicsForEachGridSizeDef = 3;

      /// <summary>
      /// Passed by FillAnimationSegments to AnimationSegments.FillToCapacity as the segment count
      /// and as the thread count of each segment.
      /// </summary>
      public const Int32 NumberOfAnimationSegments = 3;
      public const Int32 NumberOfAnimationThreads = 3;
      /// <summary>
      /// The default poster position is the very start of the animation. The setter accepts any
      /// fraction from 0 to 1 inclusive.
      /// </summary>
      public const Double AnimationPosterGlobalFrameFractionDef = 0.0;
      /// <summary>
      /// The driver name and the animated parameter are written only into thread 0 of segment 0,
      /// and only when the segment list was empty before filling. Loaded segments keep their own
      /// drivers and parameters.
      /// </summary>
      public const String AnimationDriverNameDef = "TranslateParameter";
      public const AnimatedConfigurationParameter AnimatedParameterDef = AnimatedConfigurationParameter.DomainProjectorS1;

      #region Private fields

      /// <summary>
      /// Dimensions captured at edit start, used by OnEndEdit to detect a dimension change.
      /// </summary>
      private Int32 InitialDimensions;

      /// <summary>
      /// Raw text as typed or loaded. The integer form is parsed again by
      /// MediumAndLargeRenderWidthOverrideInt on each read.
      /// </summary>
      private String _MediumAndLargeRenderWidthOverride;

      /// <summary>
      /// A null here means the value was never read and was not in the loaded file. The getter then
      /// stores 0 and exposes a plain Int32.
      /// </summary>
      private Int32? _SignatureBackgroundColorLightnessShift;
      /// <summary>
      /// Unlike most fields here, this nullable is exposed as Int32? with no lazy default. A null
      /// therefore stays null and means no override distance.
      /// </summary>
      private Int32? _SignatureBorderColorLightnessOverrideDistance;

      /// <summary>
      /// Every rendering field below follows the null-means-default pattern. Values that depend on
      /// one another, such as the two axis numbers and Dimensions, are checked together only in
      /// Validate.
      /// </summary>
      private Int32? _Dimensions;
      private Int32? _AxisNumberForStratumWidth;
      private Int32? _AxisNumberForStratumHeight;
      private Double? _StratumWidth;
      private Double? _StratumHeight;
      private Double? _StratumWidthFractionToSkipRendering;
      private Boolean? _MdnFirstAngleMustBePositiveOnAtan;
      private Boolean? _MdnReduceBeforeSelectOperations;

      /// <summary>
      /// Origin MDN of the domain. With the two domain projector MDNs and the two fluon generator
      /// MDNs it forms the set of five that Redimension resizes, SetMdnOperationFlags updates and
      /// Clone copies one by one.
      /// </summary>
      private Mdn _DomainOrigin;

      /// <summary>
      /// The domain projector stage holds a script name, two scalar parameters and two MDN
      /// parameters, the same shape as the fluon generator stage below.
      /// </summary>
      private String _DomainProjectorName;
      private Double? _DomainProjectorS1;
      private Double? _DomainProjectorS2;
      private Mdn _DomainProjectorM1;
      private Mdn _DomainProjectorM2;

      /// <summary>
      /// Fluon generator stage. Its name appears in ToString and can never be set empty.
      /// </summary>
      private String _FluonGeneratorName;
      private Double? _FluonGeneratorS1;
      private Double? _FluonGeneratorS2;
      private Mdn _FluonGeneratorM1;
      private Mdn _FluonGeneratorM2;
      /// <summary>
      /// The initializer matches the getter's default of 1.
      /// </summary>
      private Int32? _MaximumIterations = 1;

      /// <summary>
      /// Escaper stage: two scalars, the escape threshold, and the flag that also applies the
      /// escaper to the initial codomain.
      /// </summary>
      private String _MdnEscaperName;
      private Double? _MdnEscaperS1;
      private Double? _MdnEscaperS2;
      private Double? _EscapeThreshold;
      private Boolean? _AlsoApplyMdnEscaperOnInitialCodomain;

      /// <summary>
      /// The MDN reducer stage has scalar parameters but no MDN parameters, so Redimension and
      /// SetMdnOperationFlags do not touch it.
      /// </summary>
      private String _MdnReducerName;
      private Double? _MdnReducerS1;
      private Double? _MdnReducerS2;

      private String _MdnPerturbatorName;
      private Double? _MdnPerturbatorS1;
      private Double? _MdnPerturbatorS2;

      /// <summary>
      /// The inner, middle and outer groups each hold a scale, an offset and a transfer function
      /// that act on the reduced MDN.
      /// </summary>
      private Double? _ReducedMdnInnerScale;
      private Double? _ReducedMdnInnerOffset;
      private TransferFunction? _ReducedMdnInnerTransferFunction;

      private Double? _ReducedMdnMiddleScale;
      private Double? _ReducedMdnMiddleOffset;
      private TransferFunction? _ReducedMdnMiddleTransferFunction;

      private Double? _ReducedMdnOuterScale;
      private Double? _ReducedMdnOuterOffset;
      private TransferFunction? _ReducedMdnOuterTransferFunction;

      /// <summary>
      /// Scalar reducer settings, plus the manual or computed min, mid and max limits that split a
      /// reduced scalar into the low, high and infinite ranges.
      /// </summary>
      private String _ScalarReducerName;
      private Double? _ScalarReducerS1;
      private Double? _ScalarReducerS2;
      private Boolean? _ScalarReducerPostAbs;
      private Double? _ManualReducedScalarMin;
      private Double? _ManualReducedScalarMid;
      private Double? _ManualReducedScalarMax;
      private Boolean? _UseComputedReducedScalarMinMidMaxForImages;
      private Boolean? _UseComputedReducedScalarMinMidMaxForAnimations;
      private Double? _ComputedReducedScalarMidFraction;

      /// <summary>
      /// These fields are typed as interfaces, so JSON needs the concrete converters named on the
      /// matching properties to know which class to build.
      /// </summary>
      private IColorReducerConfiguration _LowRangeColorReducer;
      private IColorReducerConfiguration _HighRangeColorReducer;
      private IColorReducerConfiguration _InfiniteRangeColorReducer;
      private Double? _ReducedColorOffset;
      private Boolean? _MirrorWhenReducedColorFrequencyAndOffset;

      private String _ColorExtractorName;
      private Double? _ColorExtractorS1;
      private Double? _ColorExtractorS2;

      /// <summary>
      /// Palette selection, its two overriding configurations, the HCL color space and the render
      /// modes for unescaped pixels and pixels with errors.
      /// </summary>
      private String _PaletteName;
      private Boolean? _UsePaletteOverridingConfiguration;
      private IPaletteConfiguration _PaletteOverridingConfiguration;
      private Boolean? _UseBitonalGradientPaletteOverridingConfiguration;
      private IBitonalGradientPaletteConfiguration _BitonalGradientPaletteOverridingConfiguration;
      private ColorSpaceName? _HclColorSpace;
      private Boolean? _BringHclInGamutOfColorSpace;
      private UnescapedPixelRenderMode? _UnescapedPixelRenderMode;
      private PixelWithErrorRenderMode? _PixelWithErrorRenderMode;
      /// <summary>
      /// Typed color for skipped pixels. Its RGB conversion is cached in the next field and cleared
      /// whenever this color is replaced or falls back to the default.
      /// </summary>
      private ITypeableColor _ColorForSkipRender;
      private IRgb16Bits _ColorForSkipRenderAsRgb;
      private Double? _PaletteScalarMin;
      private Double? _PaletteScalarMax;

      private IAntialiasingConfiguration _Antialiasing;

      /// <summary>
      /// Not shown in the property grid; it is set when a manual gradient mark is added.
      /// </summary>
      private Boolean? _UseManualPalette;//This is not visible in the user interface and is set when the user manually adds a gradient palette mark
      /// <summary>
      /// Gradient marks of the manual palette. Fewer than 3 marks count as needing a fill, and
      /// FillManualPaletteIfRequired replaces the list in that case.
      /// </summary>
      private IGradientPaletteMarkList _ManualPaletteGradientMarks;

      private Boolean? _GenerateMosaics;
      private Int32? _NumberOfMosaicsForEachGridSize;

      /// <summary>
      /// Segment list that FillAnimationSegments extends through FillToCapacity after loading and
      /// in GetNewFilledToCapacity.
      /// </summary>
      private IAnimationSegmentConfigurationList _AnimationSegments;
      private Double? _AnimationPosterGlobalFrameFraction;

      private IPartialAnimationConfiguration _PartialAnimation;
      #endregion

      /// <summary>
      /// Leaves every backing field null, so each setting takes its default on first read.
      /// GetNewFilledToCapacity and Load add the resizing and list filling that the constructor
      /// does not do.
      /// </summary>
      public FluonConfiguration()
         : base()
      {
      }

      #region Public properties

      #region General

      /// <summary>
      /// A plain auto-property with no lazy default, so it stays null until set or loaded. Validate
      /// passes it to CleanText.ValidateForScript along with the other five free-text fields of
      /// this category.
      /// </summary>
      [Category("1 - General")]
      [Description("If this value is empty, the file name is used instead.")]
      public String GenartName { get; set; }

      [Category("1 - General")]
      public String Project { get; set; }

      [Category("1 - General")]
      [Description("The author of the fluon and the signature that's rendered on NFT cover images.")]
      public String Author { get; set; }

      [Category("1 - General")]
      [Description("NFT decryption key prefix. Only the letters, digits and underscore are used.")]
      public String NftDecryptionKeyPrefix { get; set; }

      /// <summary>
      /// DefaultValue only informs the property grid. The auto-property has no initializer, so a
      /// new instance holds null here unless GetNewFilledToCapacity, an initializer or loading
      /// assigns it.
      /// </summary>
      [Category("1 - General")]
      [DefaultValue("Patron")]
      public String License { get; set; }

      [Category("1 - General")]
      public String Autograph { get; set; }

      /// <summary>
      /// This setting is not among the values that
      /// HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor copies, so a difference in it is
      /// still visible to the comparison at the end of that method.
      /// </summary>
      [Category("1 - General")]
      [Description("Override value for the medium and large render width from the application configuration. The maximum value is 65000 pixels.")]
      public String MediumAndLargeRenderWidthOverride
      {
         get => _MediumAndLargeRenderWidthOverride;
         set
         {
            #region Validation

            // Parsed only for validation, so an out-of-range width throws here and is never
            // stored. The valid range is 100 to 65000.
            ImageSizeParser.Parse(value, AppConfiguration.RenderWidthMin, AppConfiguration.RenderWidthMax, true, true, nameof(MediumAndLargeRenderWidthOverrideInt));

            #endregion

            _MediumAndLargeRenderWidthOverride = value;
         }
      }

      /// <summary>
      /// Re-parses the stored string on every read instead of caching it.
      /// </summary>
      [Browsable(false)]
      public Int32 MediumAndLargeRenderWidthOverrideInt => ImageSizeParser.Parse(MediumAndLargeRenderWidthOverride, AppConfiguration.RenderWidthMin, AppConfiguration.RenderWidthMax, true, true, nameof(MediumAndLargeRenderWidthOverrideInt));

      /// <summary>
      /// A plain auto-property with no setter check. By its description, a render width of 2000
      /// pixels with 0.5 here gives a height of 1000 pixels, and 0 leaves the height alone.
      /// </summary>
      [Category("1 - General")]
      [Description("If this value is not 0, the rendered height (in pixels) will be equal with its width multiplied with this value.")]
      [DefaultValue(0.0)]
      public Double ForcedRenderHeightAspectRatio { get; set; }

      /// <summary>
      /// Both color profile overrides are plain strings. This class stores them without any check
      /// and without a lazy default, so they stay null until set or loaded.
      /// </summary>
      [Category("1 - General")]
      [Description("The color profile that will be embedded in all saved images (including animation frames). If this is empty, it's ignored and no color profile is embedded in images. This can be a file path or an internally recognized color profile name: srgb, adobe eci, vs1. This should be the file path of the color profile of your computer display. If this and \"ConvertColorspaceTargetProfileFilePathOverride\" have a value, the saved images are converted from this color profile to the other one; the displayed images aren't converted. This overrides the global configuration with the same name, and is ignored if it's empty.")]
      public String ConvertColorspaceSourceProfileFilePathOverride { get; set; }

      [Category("1 - General")]
      [Description("If this and \"ConvertColorspaceSourceProfileFilePathOverride\" have a value, all saved images (including animation frames) are converted from the other color profile to this one. This can be a file path or an internally recognized color profile name: srgb, adobe, eci, vs1. This overrides the global configuration with the same name, and is ignored if it's empty.")]
      public String ConvertColorspaceTargetProfileFilePathOverride { get; set; }

      [Category("1 - General")]
      [Description("Parameter that will be sent to the animation packer.")]
      public String AnimationPackerParameter { get; set; }

      [Category("1 - General")]
      [Description("Lightness shift for the background color, relative to the computed background color, of the signature that's rendered on NFT cover images.")]
      [DefaultValue(0)]
      public Int32 SignatureBackgroundColorLightnessShift
      {
         get
         {
            // The first read of an unset value stores 0, the same value as the DefaultValue
            // attribute, so the grid treats an untouched field as being at its default.
            if (_SignatureBackgroundColorLightnessShift == null)
            {
               _SignatureBackgroundColorLightnessShift = 0;
            }

            return _SignatureBackgroundColorLightnessShift!.Value;
         }

         set
         {
            #region Validation

            // The range is inclusive: -10000 and 10000 are stored, while -10001 throws
            // ArgumentOutOfRangeException before the field changes.
            if ((value < -10000) || (value > 10000))
            {
               throw new ArgumentOutOfRangeException($"{nameof(SignatureBackgroundColorLightnessShift)} < -10000 || {nameof(SignatureBackgroundColorLightnessShift)} > 10000");
            }

            #endregion

            _SignatureBackgroundColorLightnessShift = value;
         }
      }

      [Category("1 - General")]
      [Description("Override lightness distance for the border color, relative to the background color, of the signature that's rendered on NFT cover images.")]
      [DefaultValue(0)]
      public Int32? SignatureBorderColorLightnessOverrideDistance
      {
         get => _SignatureBorderColorLightnessOverrideDistance;
         set
         {
            #region Validation

            // The null test comes first, so clearing the override is always accepted. Only a
            // present value is range-checked, with the same ±10000 bounds as the background shift.
            if ((value != null) && ((value < -10000) || (value > 10000)))
            {
               throw new ArgumentOutOfRangeException($"{nameof(SignatureBorderColorLightnessOverrideDistance)} < -10000 || {nameof(SignatureBorderColorLightnessOverrideDistance)} > 10000");
            }

            #endregion

            _SignatureBorderColorLightnessOverrideDistance = value;
         }
      }
      #endregion

      #region Rendering

      [Category("3 - Rendering")]
      [Description("If this value is modified, you have to reload the configuration editor in order to see the MDN parameters with the new dimensions.")]
      [DefaultValue(DimensionsDef)]
      public Int32 Dimensions
      {
         get
         {
            // The nullable backing fields let each getter create its default on first read. Many
            // getters in this class follow this pattern, and it keeps values absent from an older
            // file at their defaults.
            if (_Dimensions == null)
            {
               _Dimensions = DimensionsDef;
            }

            return _Dimensions!.Value;
         }

         set
         {
            #region Validation

            // Changing Dimensions does not resize the existing MDNs. That happens in OnEndEdit or
            // after loading.
            Mdn.ValidateDimensions(value);

            #endregion

            _Dimensions = value;
         }
      }

      /// <summary>
      /// Axis numbers count from 1. AxisIndexForStratumWidth turns them into zero-based indexes for
      /// the MDN checks in Validate.
      /// </summary>
      [Category("3 - Rendering")]
      [Description("The number of the rendered horizontal axis, within [1...Dimensions].")]
      [DefaultValue(AxisNumberForStratumWidthDef)]
      [AutoRenderOnConfigurationChange]
      public Int32 AxisNumberForStratumWidth
      {
         get
         {
            if (_AxisNumberForStratumWidth == null)
            {
               _AxisNumberForStratumWidth = AxisNumberForStratumWidthDef;
            }

            return _AxisNumberForStratumWidth!.Value;
         }

         set
         {
            #region Validation

            // Only a lower bound is checked here; the upper bound against Dimensions is enforced
            // in Validate.
            if (value <= 0)
            {
               // Throws before storing, so a rejected number leaves the previous axis in place.
               throw new ArgumentException($"{nameof(AxisNumberForStratumWidth)} <= 0");
            }

            #endregion

            _AxisNumberForStratumWidth = value;
         }
      }

      /// <summary>
      /// Derived from the axis number on each read, so axis number 3 gives index 2. It has no
      /// setter, and the grid shows it read-only.
      /// </summary>
      [Category("3 - Rendering")]
      [Description("The index of the rendered horizontal axis, within [0...Dimensions - 1].")]
      [ReadOnly(true)]
      public Int32 AxisIndexForStratumWidth => AxisNumberForStratumWidth - 1;

      /// <summary>
      /// Same rules as the horizontal axis. Validate also requires the two axis numbers to differ,
      /// so in three dimensions with width axis 1 the height axis may be 2 or 3 but not 1.
      /// </summary>
      [Category("3 - Rendering")]
      [Description("The number of the rendered vertical axis, within [1...Dimensions].")]
      [DefaultValue(AxisNumberForStratumHeightDef)]
      [AutoRenderOnConfigurationChange]
      public Int32 AxisNumberForStratumHeight
      {
         get
         {
            if (_AxisNumberForStratumHeight == null)
            {
               _AxisNumberForStratumHeight = AxisNumberForStratumHeightDef;
            }

            return _AxisNumberForStratumHeight!.Value;
         }

         set
         {
            #region Validation

            if (value <= 0)
            {
               throw new ArgumentException($"{nameof(AxisNumberForStratumHeight)} <= 0");
            }

            #endregion

            _AxisNumberForStratumHeight = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("The index of the rendered vertical axis, within [0...Dimensions - 1].")]
      [ReadOnly(true)]
      public Int32 AxisIndexForStratumHeight => AxisNumberForStratumHeight - 1;

      [Category("3 - Rendering")]
      [Description("The length of the rendered horizontal axis.")]
      [DefaultValue(StratumWidthDef)]
      [AutoRenderOnConfigurationChange]
      public Double StratumWidth
      {
         get
         {
            if (_StratumWidth == null)
            {
               _StratumWidth = StratumWidthDef;
            }

            return _StratumWidth!.Value;
         }

         set
         {
            #region Validation

            // Tiny positive widths within 1E-12 of zero are rejected as well as zero and negative
            // values.
            if ((value <= 0.0) || MathLib.IsZeroWithinEps(value, MathLib.EqualityPrecision))
            {
               throw new ArgumentException($"{nameof(StratumWidth)} <= 0");
            }

            #endregion

            _StratumWidth = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("The length of the rendered vertical axis. If this value is 0, the aspect ratio will be 16:9 for images and animations, unless it's forced with \"ForcedXXXHeightAspectRatio\".")]
      [DefaultValue(0.0)]
      [AutoRenderOnConfigurationChange]
      public Double StratumHeight
      {
         get
         {
            if (_StratumHeight == null)
            {
               // The default 0 is the automatic-height marker, which the setter lets through as a
               // special case even though every other value near zero is rejected.
               _StratumHeight = 0;
            }

            return _StratumHeight!.Value;
         }

         set
         {
            #region Validation

            // Exactly 0 is allowed and means automatic height. Any other value must be positive
            // and not within 1E-12 of zero.
            if (value != 0.0)
            {
               if ((value < 0.0) || MathLib.IsZeroWithinEps(value, MathLib.EqualityPrecision))
               {
                  throw new ArgumentException($"{nameof(StratumHeight)} <= 0");
               }
            }

            #endregion

            _StratumHeight = value;
         }
      }

      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("The fraction from the stratum width within which pixels are computed. The pixels outside this width are colored as pixels whose codomain has not escaped (\"EscapeThreshold\"). If this value is 0, it's ignored.")]
      [AutoRenderOnConfigurationChange]
      public Double StratumWidthFractionToSkipRendering
      {
         get
         {
            if (_StratumWidthFractionToSkipRendering == null)
            {
               _StratumWidthFractionToSkipRendering = 0;
            }

            return _StratumWidthFractionToSkipRendering!.Value;
         }

         set
         {
            #region Validation

            // Valid values are [0, 0.5). A fraction of 0.5 or more would skip the whole width,
            // since skipping applies from both sides.
            if ((value < 0.0) || (value >= 0.5))
            {
               // For example, 0.25 and 0.49 are stored, while 0.5 and -0.1 throw and leave the
               // previous fraction unchanged.
               throw new ArgumentException($"{nameof(StratumWidthFractionToSkipRendering)} < 0 || {nameof(StratumWidthFractionToSkipRendering)} >= 0.5");
            }

            #endregion

            _StratumWidthFractionToSkipRendering = value;
         }
      }

      /// <summary>
      /// A plain auto-property with no setter check. As with ForcedRenderHeightAspectRatio, its
      /// description treats 0 as off.
      /// </summary>
      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("If this value is not 0, the stratum's height will be equal with its width multiplied with this value.")]
      [AutoRenderOnConfigurationChange]
      public Double ForcedStratumHeightAspectRatio { get; set; }

      [DefaultValue(MdnFirstAngleMustBePositiveOnAtanDef)]
      [Category("3 - Rendering")]
      [Description("If this value is true, the first angle of an MDN must be positive when it's calculated from \"atan\".")]
      [AutoRenderOnConfigurationChange]
      public Boolean MdnFirstAngleMustBePositiveOnAtan
      {
         get
         {
            if (_MdnFirstAngleMustBePositiveOnAtan == null)
            {
               _MdnFirstAngleMustBePositiveOnAtan = MdnFirstAngleMustBePositiveOnAtanDef;
            }

            return _MdnFirstAngleMustBePositiveOnAtan!.Value;
         }

         set
         {
            // Stores the value before recomputing the flags, because SetMdnOperationFlags reads
            // both properties.
            _MdnFirstAngleMustBePositiveOnAtan = value;
            // Only the MDNs assigned before this call receive the new flags. An MDN assigned
            // later, for example further on during JSON loading, keeps its own flags, which is why
            // SetupAfterLoading runs SetMdnOperationFlags again.
            SetMdnOperationFlags();
         }
      }

      [DefaultValue(MdnReduceBeforeSelectOperationsDef)]
      [Category("3 - Rendering")]
      [Description("If this value is true, all MDNs are reduced before being used in some select operations, like \"Ln\", where this matters because the radius and the angles become cartesian coordinates.")]
      [AutoRenderOnConfigurationChange]
      public Boolean MdnReduceBeforeSelectOperations
      {
         get
         {
            if (_MdnReduceBeforeSelectOperations == null)
            {
               _MdnReduceBeforeSelectOperations = MdnReduceBeforeSelectOperationsDef;
            }

            return _MdnReduceBeforeSelectOperations!.Value;
         }

         set
         {
            // Storing before the recompute matters here as well, because SetMdnOperationFlags
            // reads this property through its getter.
            _MdnReduceBeforeSelectOperations = value;
            // SetMdnOperationFlags reads all five MDN getters, so any MDN that is still null is
            // first created with the default flags and then overwritten with the combined flags.
            SetMdnOperationFlags();
         }
      }

      /// <summary>
      /// Created lazily with 3 components. Validate throws if its component count d differs from
      /// Dimensions, so Redimension has to run whenever Dimensions changes.
      /// </summary>
      [Category("3 - Rendering")]
      [TypeConverter(typeof(MdnTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public Mdn DomainOrigin
      {
         get
         {
            if (_DomainOrigin == null)
            {
               // The default MDN always has 3 components, matching DimensionsDef. Redimension
               // adjusts it when Dimensions differs.
               _DomainOrigin = new Mdn(3, GetMdnOperationFlagsDef());
            }
            return _DomainOrigin;
         }

         set
         {
            #region Validation

            // Null is rejected instead of being reset to a default, so an explicit null assignment
            // throws rather than falling back to the lazy default in the getter.
            if (value == null)
            {
               throw new ArgumentException($"{nameof(DomainOrigin)} is empty");
            }
            #endregion

            _DomainOrigin = value;
         }
      }

      /// <summary>
      /// No emptiness check, so an empty name or a null is accepted. A null becomes the empty
      /// default on the next read.
      /// </summary>
      [Category("3 - Rendering")]
      [DefaultValue(DomainProjectorNameDef)]
      [Editor(typeof(DomainProjectorNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public String DomainProjectorName
      {
         get
         {
            if (_DomainProjectorName == null)
            {
               _DomainProjectorName = DomainProjectorNameDef;
            }

            return _DomainProjectorName;
         }
         set
         {
            _DomainProjectorName = value;
         }
      }

      /// <summary>
      /// JsonIgnore keeps this runtime-only text out of the .flc file, so the property is null
      /// after loading until something assigns it.
      /// </summary>
      [Category("3 - Rendering")]
      [ReadOnly(true)]
      [JsonIgnore]
      public String DomainProjectorDescription { get; set; }

      /// <summary>
      /// The scalar parameters have no range checks. The getter default of 2.0 matches the
      /// DefaultValue attribute, as the S2 default of 1.0 does below.
      /// </summary>
      [DefaultValue(2.0)]
      [Category("3 - Rendering")]
      [Description("Scalar parameter for the domain projector.")]
      [AutoRenderOnConfigurationChange]
      public Double DomainProjectorS1
      {
         get
         {
            if (_DomainProjectorS1 == null)
            {
               _DomainProjectorS1 = 2.0;
            }

            return _DomainProjectorS1!.Value;
         }
         set
         {
            _DomainProjectorS1 = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Scalar parameter for the domain projector.")]
      [AutoRenderOnConfigurationChange]
      public Double DomainProjectorS2
      {
         get
         {
            if (_DomainProjectorS2 == null)
            {
               _DomainProjectorS2 = 1.0;
            }

            return _DomainProjectorS2!.Value;
         }
         set
         {
            _DomainProjectorS2 = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("MDN parameter for the domain projector.")]
      [TypeConverter(typeof(MdnTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public Mdn DomainProjectorM1
      {
         get
         {
            if (_DomainProjectorM1 == null)
            {
               _DomainProjectorM1 = new Mdn(3, GetMdnOperationFlagsDef());
            }
            return _DomainProjectorM1;
         }

         set
         {
            #region Validation

            if (value == null)
            {
               throw new ArgumentException($"{nameof(DomainProjectorM1)} is empty");
            }
            #endregion

            _DomainProjectorM1 = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("MDN parameter for the domain projector.")]
      [TypeConverter(typeof(MdnTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public Mdn DomainProjectorM2
      {
         get
         {
            if (_DomainProjectorM2 == null)
            {
               _DomainProjectorM2 = new Mdn(3, GetMdnOperationFlagsDef());
            }
            return _DomainProjectorM2;
         }

         set
         {
            #region Validation

            if (value == null)
            {
               throw new ArgumentException($"{nameof(DomainProjectorM2)} is empty");
            }
            #endregion

            _DomainProjectorM2 = value;
         }
      }

      /// <summary>
      /// Carries AutoRenderOnConfigurationChange like the other rendering settings and has no lazy
      /// default, so it stays null until set or loaded.
      /// </summary>
      [ReadOnly(true)]
      [Category("3 - Rendering")]
      [Editor(typeof(DomainProjectorScriptConfigurationEditor), typeof(UITypeEditor))]
      [AutoRenderOnConfigurationChange]
      public String DomainProjectorScriptConfiguration { get; set; }

      /// <summary>
      /// A script name is required here: the setter throws on an empty name, so this stage can
      /// never be left unnamed the way the domain projector can.
      /// </summary>
      [Category("3 - Rendering")]
      [DefaultValue(FluonGeneratorNameDef)]
      [Editor(typeof(FluonGeneratorNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public String FluonGeneratorName
      {
         get
         {
            if (_FluonGeneratorName == null)
            {
               _FluonGeneratorName = FluonGeneratorNameDef;
            }

            return _FluonGeneratorName;
         }

         set
         {
            #region Validation

            if (value.IsEmpty())
            {
               throw new ArgumentException($"{nameof(FluonGeneratorName)} is empty");
            }

            #endregion

            _FluonGeneratorName = value;
         }
      }

      [Category("3 - Rendering")]
      [ReadOnly(true)]
      [JsonIgnore]
      public String FluonGeneratorDescription { get; set; }

      [Category("3 - Rendering")]
      [DefaultValue(2.0)]
      [Description("Scalar parameter for the fluon generator.")]
      [AutoRenderOnConfigurationChange]
      public Double FluonGeneratorS1
      {
         get
         {
            if (_FluonGeneratorS1 == null)
            {
               _FluonGeneratorS1 = 2.0;
            }

            return _FluonGeneratorS1!.Value;
         }

         set
         {
            _FluonGeneratorS1 = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("Scalar parameter for the fluon generator.")]
      [AutoRenderOnConfigurationChange]
      [DefaultValue(1.0)]
      public Double FluonGeneratorS2
      {
         get
         {
            if (_FluonGeneratorS2 == null)
            {
               _FluonGeneratorS2 = 1.0;
            }

            return _FluonGeneratorS2!.Value;
         }

         set
         {
            _FluonGeneratorS2 = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("MDN parameter for the fluon generator.")]
      [TypeConverter(typeof(MdnTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public Mdn FluonGeneratorM1
      {
         get
         {
            if (_FluonGeneratorM1 == null)
            {
               _FluonGeneratorM1 = new Mdn(3, GetMdnOperationFlagsDef());
            }

            return _FluonGeneratorM1;
         }

         set
         {
            #region Validation

            if (value == null)
            {
               throw new ArgumentException($"{nameof(FluonGeneratorM1)} is empty");
            }
            #endregion

            _FluonGeneratorM1 = value;
         }
      }

      [Category("3 - Rendering")]
      [Description("MDN parameter for the fluon generator.")]
      [TypeConverter(typeof(MdnTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public Mdn FluonGeneratorM2
      {
         get
         {
            if (_FluonGeneratorM2 == null)
            {
               _FluonGeneratorM2 = new Mdn(3, GetMdnOperationFlagsDef());
            }

            return _FluonGeneratorM2;
         }

         set
         {
            #region Validation

            if (value == null)
            {
               throw new ArgumentException($"{nameof(FluonGeneratorM2)} is empty");
            }
            #endregion

            _FluonGeneratorM2 = value;
         }
      }

      [ReadOnly(true)]
      [Category("3 - Rendering")]
      [Editor(typeof(FluonGeneratorScriptConfigurationEditor), typeof(UITypeEditor))]
      [AutoRenderOnConfigurationChange]
      public String FluonGeneratorScriptConfiguration { get; set; }

      /// <summary>
      /// Validate passes this value to every animation segment's Validate. Lowering it therefore
      /// affects the segments as well as the per-pixel loop.
      /// </summary>
      [Category("3 - Rendering")]
      [Description("The maximum number of iterations that the fluon generator will go through (for every pixel).")]
      [DefaultValue(1)]
      [AutoRenderOnConfigurationChange]
      public Int32 MaximumIterations
      {
         get
         {
            if (_MaximumIterations == null)
            {
               _MaximumIterations = 1;
            }

            return _MaximumIterations!.Value;
         }

         set
         {
            #region Validation

            // Zero and negative counts throw, so at least one iteration is always configured.
            if (value <= 0)
            {
               throw new ArgumentException($"{nameof(MaximumIterations)} <= 0");
            }

            #endregion

            _MaximumIterations = value;
         }
      }

      [Category("3 - Rendering")]
      [DefaultValue(MdnEscaperNameDef)]
      [Editor(typeof(MdnEscaperNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [Description("An MDN escaper allows the iterated loop to end before the maximum number of iterations are executed. Fractals usually use the \"RadiusAbs\" escaper with an \"EscapeThreshold\" higher than 0, which means that when the radius of the codomain exceeds \"EscapeThreshold\", the loop ends.")]
      [AutoRenderOnConfigurationChange]
      public String MdnEscaperName
      {
         get
         {
            if (_MdnEscaperName == null)
            {
               _MdnEscaperName = MdnEscaperNameDef;
            }

            return _MdnEscaperName;
         }

         set
         {
            _MdnEscaperName = value;
         }
      }

      [Category("3 - Rendering")]
      [ReadOnly(true)]
      [JsonIgnore]
      public String MdnEscaperDescription { get; set; }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN escaper.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnEscaperS1
      {
         get
         {
            if (_MdnEscaperS1 == null)
            {
               _MdnEscaperS1 = 1.0;
            }

            return _MdnEscaperS1!.Value;
         }
         set
         {
            _MdnEscaperS1 = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN escaper.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnEscaperS2
      {
         get
         {
            if (_MdnEscaperS2 == null)
            {
               _MdnEscaperS2 = 1.0;
            }

            return _MdnEscaperS2!.Value;
         }
         set
         {
            _MdnEscaperS2 = value;
         }
      }

      /// <summary>
      /// The setter has no range check, so any threshold is stored. The lazy default is 0.
      /// </summary>
      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("An MDN escaper allows the iterated loop to end before the maximum number of iterations are executed. Fractals usually use the \"RadiusAbs\" escaper with an \"EscapeThreshold\" higher than 0, which means that when the radius of the codomain exceeds \"EscapeThreshold\", the loop ends. Usually, the higher this is, the less color banding is visible.")]
      [AutoRenderOnConfigurationChange]
      public Double EscapeThreshold
      {
         get
         {
            if (_EscapeThreshold == null)
            {
               _EscapeThreshold = 0;
            }

            return _EscapeThreshold!.Value;
         }

         set
         {
            _EscapeThreshold = value;
         }
      }

      [ReadOnly(true)]
      [Category("3 - Rendering")]
      [Editor(typeof(MdnEscaperScriptConfigurationEditor), typeof(UITypeEditor))]
      [AutoRenderOnConfigurationChange]
      public String MdnEscaperScriptConfiguration { get; set; }

      /// <summary>
      /// Defaults to true on first read, matching its DefaultValue attribute.
      /// </summary>
      [DefaultValue(true)]
      [Category("3 - Rendering")]
      [Description("If this value is true, the MDN escaper is also applied on the initial codomain, before the fluon generator is called. This means that, for some pixels, the fluon generator will not be applied at all.")]
      [AutoRenderOnConfigurationChange]
      public Boolean AlsoApplyMdnEscaperOnInitialCodomain
      {
         get
         {
            if (_AlsoApplyMdnEscaperOnInitialCodomain == null)
            {
               _AlsoApplyMdnEscaperOnInitialCodomain = true;
            }

            return _AlsoApplyMdnEscaperOnInitialCodomain!.Value;
         }

         set
         {
            _AlsoApplyMdnEscaperOnInitialCodomain = value;
         }
      }

      /// <summary>
      /// Required like the fluon generator name. The default comes from MdnReducerNameDef, and the
      /// setter throws on an empty value.
      /// </summary>
      [Category("3 - Rendering")]
      [DefaultValue(MdnReducerNameDef)]
      [Description("Reducer of a MDN to a scalar.")]
      [Editor(typeof(MdnReducerNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public String MdnReducerName
      {
         get
         {
            if (_MdnReducerName == null)
            {
               _MdnReducerName = MdnReducerNameDef;
            }

            return _MdnReducerName;
         }
         set
         {
            #region Validation

            if (value.IsEmpty())
            {
               throw new ArgumentException($"{nameof(MdnReducerName)} is empty");
            }

            #endregion

            _MdnReducerName = value;
         }
      }

      [Category("3 - Rendering")]
      [ReadOnly(true)]
      [JsonIgnore]
      public String MdnReducerDescription { get; set; }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN reducer.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnReducerS1
      {
         get
         {
            if (_MdnReducerS1 == null)
            {
               _MdnReducerS1 = 1.0;
            }

            return _MdnReducerS1!.Value;
         }
         set
         {
            _MdnReducerS1 = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN reducer.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnReducerS2
      {
         get
         {
            if (_MdnReducerS2 == null)
            {
               _MdnReducerS2 = 1.0;
            }

            return _MdnReducerS2!.Value;
         }
         set
         {
            _MdnReducerS2 = value;
         }
      }

      [ReadOnly(true)]
      [Category("3 - Rendering")]
      [Editor(typeof(MdnReducerScriptConfigurationEditor), typeof(UITypeEditor))]
      [AutoRenderOnConfigurationChange]
      public String MdnReducerScriptConfiguration { get; set; }

      /// <summary>
      /// Optional, with an empty default and no setter check, like the escaper and domain projector
      /// names.
      /// </summary>
      [DefaultValue(MdnPerturbatorNameDef)]
      [Category("3 - Rendering")]
      [Description("Perturbator of the accumulated reduced MDN (based on the domain and codomain).")]
      [Editor(typeof(MdnPerturbatorNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRenderOnConfigurationChange]
      public String MdnPerturbatorName
      {
         get
         {
            if (_MdnPerturbatorName == null)
            {
               _MdnPerturbatorName = MdnPerturbatorNameDef;
            }

            return _MdnPerturbatorName;
         }
         set
         {
            _MdnPerturbatorName = value;
         }
      }

      [Category("3 - Rendering")]
      [ReadOnly(true)]
      [JsonIgnore]
      public String MdnPerturbatorDescription { get; set; }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN perturbator.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnPerturbatorS1
      {
         get
         {
            if (_MdnPerturbatorS1 == null)
            {
               _MdnPerturbatorS1 = 1.0;
            }

            return _MdnPerturbatorS1!.Value;
         }
         set
         {
            _MdnPerturbatorS1 = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Parameter for the MDN perturbator.")]
      [AutoRenderOnConfigurationChange]
      public Double MdnPerturbatorS2
      {
         get
         {
            if (_MdnPerturbatorS2 == null)
            {
               _MdnPerturbatorS2 = 1.0;
            }

            return _MdnPerturbatorS2!.Value;
         }
         set
         {
            _MdnPerturbatorS2 = value;
         }
      }

      [ReadOnly(true)]
      [Category("3 - Rendering")]
      [Editor(typeof(MdnPerturbatorScriptConfigurationEditor), typeof(UITypeEditor))]
      [AutoRenderOnConfigurationChange]
      public String MdnPerturbatorScriptConfiguration { get; set; }

      /// <summary>
      /// The groups run inner, middle and outer. By their descriptions, each stage scales and then
      /// offsets the reduced MDN before its transfer function, so a scale of 2 with an offset of
      /// 0.5 turns 3 into 6.5 at that stage.
      /// </summary>
      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Scale applied on the reduced MDN, before the inner transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnInnerScale
      {
         get
         {
            if (_ReducedMdnInnerScale == null)
            {
               _ReducedMdnInnerScale = 1.0;
            }

            return _ReducedMdnInnerScale!.Value;
         }
         set
         {
            _ReducedMdnInnerScale = value;
         }
      }

      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("Offset applied to the reduced MDN, after the inner scale, before the inner transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnInnerOffset
      {
         get
         {
            if (_ReducedMdnInnerOffset == null)
            {
               _ReducedMdnInnerOffset = 0.0;
            }

            return _ReducedMdnInnerOffset!.Value;
         }
         set
         {
            _ReducedMdnInnerOffset = value;
         }
      }

      /// <summary>
      /// Enum-typed with a nullable backing field, so a file without this entry reads it as
      /// ReducedMdnInnerTransferFunctionDef.
      /// </summary>
      [DefaultValue(ReducedMdnInnerTransferFunctionDef)]
      [Category("3 - Rendering")]
      [Description("Inner transfer function applied on the reduced MDN.")]
      [AutoRenderOnConfigurationChange]
      public TransferFunction ReducedMdnInnerTransferFunction
      {
         get
         {
            if (_ReducedMdnInnerTransferFunction == null)
            {
               _ReducedMdnInnerTransferFunction = ReducedMdnInnerTransferFunctionDef;
            }

            return _ReducedMdnInnerTransferFunction!.Value;
         }
         set
         {
            _ReducedMdnInnerTransferFunction = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Scale applied on the reduced MDN, before the middle transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnMiddleScale
      {
         get
         {
            if (_ReducedMdnMiddleScale == null)
            {
               _ReducedMdnMiddleScale = 1.0;
            }

            return _ReducedMdnMiddleScale!.Value;
         }
         set
         {
            _ReducedMdnMiddleScale = value;
         }
      }

      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("Offset applied to the reduced MDN, after the middle scale, before the middle transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnMiddleOffset
      {
         get
         {
            if (_ReducedMdnMiddleOffset == null)
            {
               _ReducedMdnMiddleOffset = 0.0;
            }

            return _ReducedMdnMiddleOffset!.Value;
         }
         set
         {
            _ReducedMdnMiddleOffset = value;
         }
      }
      
      [DefaultValue(ReducedMdnMiddleTransferFunctionDef)]
      [Category("3 - Rendering")]
      [Description("Middle transfer function applied on the reduced MDN.")]
      [AutoRenderOnConfigurationChange]
      public TransferFunction ReducedMdnMiddleTransferFunction
      {
         get
         {
            if (_ReducedMdnMiddleTransferFunction == null)
            {
               _ReducedMdnMiddleTransferFunction = ReducedMdnMiddleTransferFunctionDef;
            }

            return _ReducedMdnMiddleTransferFunction!.Value;
         }
         set
         {
            _ReducedMdnMiddleTransferFunction = value;
         }
      }

      [DefaultValue(1.0)]
      [Category("3 - Rendering")]
      [Description("Scale applied on the reduced MDN, before the outer transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnOuterScale
      {
         get
         {
            if (_ReducedMdnOuterScale == null)
            {
               _ReducedMdnOuterScale = 1.0;
            }

            return _ReducedMdnOuterScale!.Value;
         }
         set
         {
            _ReducedMdnOuterScale = value;
         }
      }

      [DefaultValue(0.0)]
      [Category("3 - Rendering")]
      [Description("Offset applied to the reduced MDN, after the outer scale, before the outer transfer function is applied.")]
      [AutoRenderOnConfigurationChange]
      public Double ReducedMdnOuterOffset
      {
         get
         {
            if (_ReducedMdnOuterOffset == null)
            {
               _ReducedMdnOuterOffset = 0.0;
            }

            return _ReducedMdnOuterOffset!.Value;
         }
         set
         {
            _ReducedMdnOuterOffset = value;
         }
      }

      [DefaultValue(ReducedMdnOuterTransferFunctionDef)]
      [Category("3 - Rendering")]
      [Description("Outer transfer function applied on the reduced MDN.")]
      [AutoRenderOnConfigurationChange]
      public TransferFunction ReducedMdnOuterTransferFunction
      {
         get
         {
            if (_ReducedMdnOuterTransferFunction == null)
            {
               _ReducedMdnOuterTransferFunction = ReducedMdnOuterTransferFunctionDef;
            }

            return _ReducedMdnOuterTransferFunction!.Value;
         }
         set
         {
            _ReducedMdnOuterTransferFunction = value;
         }
      }
      #endregion

      #region Coloring

      /// <summary>
      /// HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor copies this from the other instance,
      /// so a change in this name alone does not count there as a difference.
      /// </summary>
      [DefaultValue(ScalarReducerNameDef)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Reducer of any real number to a smaller number, usually to a unitary number like [0...1] or [-1...1]. This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(ScalarReducerNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public String ScalarReducerName
      {
         get
         {
            if (_ScalarReducerName == null)
            {
               _ScalarReducerName = ScalarReducerNameDef;
            }

            return _ScalarReducerName;
         }
         set
         {
            _ScalarReducerName = value;
         }
      }

      [ReadOnly(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [JsonIgnore]
      public String ScalarReducerDescription { get; set; }

      [DefaultValue(1.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Parameter for the scalar reducer. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ScalarReducerS1
      {
         get
         {
            if (_ScalarReducerS1 == null)
            {
               _ScalarReducerS1 = 1.0;
            }

            return _ScalarReducerS1!.Value;
         }
         set
         {
            _ScalarReducerS1 = value;
         }
      }

      [DefaultValue(1.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Parameter for the scalar reducer. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ScalarReducerS2
      {
         get
         {
            if (_ScalarReducerS2 == null)
            {
               _ScalarReducerS2 = 1.0;
            }

            return _ScalarReducerS2!.Value;
         }
         set
         {
            _ScalarReducerS2 = value;
         }
      }

      [DefaultValue(false)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is true, the sign of the reduced scalar is removed. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean ScalarReducerPostAbs
      {
         get
         {
            if (_ScalarReducerPostAbs == null)
            {
               _ScalarReducerPostAbs = false;
            }

            return _ScalarReducerPostAbs!.Value;
         }
         set
         {
            _ScalarReducerPostAbs = value;
         }
      }

      /// <summary>
      /// Has no AutoRecolorOnConfigurationChange attribute, but
      /// HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor still copies it along with the other
      /// scalar reducer settings.
      /// </summary>
      [ReadOnly(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Editor(typeof(ScalarReducerScriptConfigurationEditor), typeof(UITypeEditor))]
      public String ScalarReducerScriptConfiguration { get; set; }

      /// <summary>
      /// None of the three manual limits is checked in its setter, so they can be entered in any
      /// order. Validate later requires min to be strictly below max.
      /// </summary>
      [DefaultValue(0.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Minimum limit above which a reduced scalar is considered to be in the low range; below it's in the infinite range. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ManualReducedScalarMin
      {
         get
         {
            if (_ManualReducedScalarMin == null)
            {
               _ManualReducedScalarMin = 0.0;
            }

            return _ManualReducedScalarMin!.Value;
         }

         set
         {
            _ManualReducedScalarMin = value;
         }
      }

      [DefaultValue(0.5)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Middle limit which separates the low and high range scalar reducers. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ManualReducedScalarMid
      {
         get
         {
            if (_ManualReducedScalarMid == null)
            {
               _ManualReducedScalarMid = 0.5;
            }

            return _ManualReducedScalarMid!.Value;
         }

         set
         {
            _ManualReducedScalarMid = value;
         }
      }

      [DefaultValue(1.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Maximum limit below which a reduced scalar is considered to be in the high range; above it's in the infinite range. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ManualReducedScalarMax
      {
         get
         {
            if (_ManualReducedScalarMax == null)
            {
               _ManualReducedScalarMax = 1.0;
            }

            return _ManualReducedScalarMax!.Value;
         }

         set
         {
            _ManualReducedScalarMax = value;
         }
      }

      /// <summary>
      /// Images default to the computed limits and animations default to the manual ones. The two
      /// flags are independent and each is copied separately in the recolor comparison.
      /// </summary>
      [DefaultValue(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is true, the scalar reducers use the computed min, mid and max limits instead of the manual ones, for images. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean UseComputedReducedScalarMinMidMaxForImages
      {
         get
         {
            if (_UseComputedReducedScalarMinMidMaxForImages == null)
            {
               _UseComputedReducedScalarMinMidMaxForImages = true;
            }

            return _UseComputedReducedScalarMinMidMaxForImages!.Value;
         }

         set
         {
            _UseComputedReducedScalarMinMidMaxForImages = value;
         }
      }

      [DefaultValue(false)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is true, the scalar reducers use the computed min, mid and max limits instead of the manual ones, for animations. This should be false, else the animation frames may have varying colors. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean UseComputedReducedScalarMinMidMaxForAnimations
      {
         get
         {
            if (_UseComputedReducedScalarMinMidMaxForAnimations == null)
            {
               _UseComputedReducedScalarMinMidMaxForAnimations = false;
            }

            return _UseComputedReducedScalarMinMidMaxForAnimations!.Value;
         }

         set
         {
            _UseComputedReducedScalarMinMidMaxForAnimations = value;
         }
      }

      /// <summary>
      /// For example, 0.3 is stored, while 1.5 throws and leaves the previous fraction in place.
      /// </summary>
      [DefaultValue(0.5)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Middle limit which separates the low and high range scalar reducers, used when the computed minimum and maximum limits are used. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ComputedReducedScalarMidFraction
      {
         get
         {
            if (_ComputedReducedScalarMidFraction == null)
            {
               _ComputedReducedScalarMidFraction = 0.5;
            }

            return _ComputedReducedScalarMidFraction!.Value;
         }

         set
         {
            #region Validation

            // Both ends are excluded, so 0 and 1 are rejected despite the message text.
            if ((value <= 0.0 || value >= 1.0))
            {
               throw new ArgumentException($"{nameof(ComputedReducedScalarMidFraction)} < 0 || {nameof(ComputedReducedScalarMidFraction)} > 1");
            }

            #endregion

            _ComputedReducedScalarMidFraction = value;
         }
      }

      /// <summary>
      /// ConcreteJsonConverter with LowRangeColorReducerConfiguration tells the JSON reader which
      /// class to build for this interface-typed property. Each of the three reducer properties
      /// names its own concrete class.
      /// </summary>
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [JsonConverter(typeof(ConcreteJsonConverter<LowRangeColorReducerConfiguration>))]
      [Description("Color reducer for the low range. Reducer of any real number to a unitary number (within [0...1]). This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IColorReducerConfiguration LowRangeColorReducer
      {
         get
         {
            if (_LowRangeColorReducer == null)
            {
               _LowRangeColorReducer = new LowRangeColorReducerConfiguration(LowRangeColorReducerApplyDef);
            }

            return _LowRangeColorReducer;
         }

         // The setter accepts any value, including null. A null is replaced with a new default
         // reducer on the next read, whose Apply flag comes from LowRangeColorReducerApplyDef.
         set
         {
            _LowRangeColorReducer = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [JsonConverter(typeof(ConcreteJsonConverter<HighRangeColorReducerConfiguration>))]
      [Description("Color reducer for the high range. Reducer of any real number to a unitary number (within [0...1]). This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IColorReducerConfiguration HighRangeColorReducer
      {
         get
         {
            if (_HighRangeColorReducer == null)
            {
               _HighRangeColorReducer = new HighRangeColorReducerConfiguration(HighRangeColorReducerApplyDef);
            }

            return _HighRangeColorReducer;
         }

         set
         {
            _HighRangeColorReducer = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [JsonConverter(typeof(ConcreteJsonConverter<InfiniteRangeColorReducerConfiguration>))]
      [Description("Color reducer for the infinite range. Reducer of any real number to a unitary number (within [0...1]). This must support supraunitary input values. This should be treated as a compressor or repeater function, although this isn't a requirement and it's not enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IColorReducerConfiguration InfiniteRangeColorReducer
      {
         get
         {
            if (_InfiniteRangeColorReducer == null)
            {
               // The default infinite-range reducer is active, which satisfies Validate's rule
               // that at least one reducer must be active, since the high-range default is
               // inactive.
               _InfiniteRangeColorReducer = new InfiniteRangeColorReducerConfiguration(InfiniteRangeColorReducerApplyDef, InfiniteRangeColorReducerNameDef, 1.0, 0.0, 1, 1.0);
            }

            return _InfiniteRangeColorReducer;
         }

         set
         {
            _InfiniteRangeColorReducer = value;
         }
      }

      [DefaultValue(ReducedColorOffsetDef)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The global offset of the color reducers. Only values within [0...1] are usable, but since only the fractional part of the result is used, this interval isn't enforced. If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(Real_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
      [AutoRecolorOnConfigurationChange]
      public Double ReducedColorOffset
      {
         get
         {
            if (_ReducedColorOffset == null)
            {
               _ReducedColorOffset = ReducedColorOffsetDef;
            }

            return _ReducedColorOffset!.Value;
         }

         set
         {
            _ReducedColorOffset = value;
         }
      }

      /// <summary>
      /// By the description, with mirroring on, the fractional part runs 0 to 1 and then back from
      /// 1 to 0 over the next integer, instead of jumping from 1 back to 0.
      /// </summary>
      [DefaultValue(false)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The color reducer uses a fractional part which may sometimes create discontinuities that may be resolved by mirroring the fractional part between consecutive integers: [0...1, 1...0]. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean MirrorWhenReducedColorFrequencyAndOffset
      {
         get
         {
            if (_MirrorWhenReducedColorFrequencyAndOffset == null)
            {
               _MirrorWhenReducedColorFrequencyAndOffset = false;
            }

            return _MirrorWhenReducedColorFrequencyAndOffset!.Value;
         }

         set
         {
            _MirrorWhenReducedColorFrequencyAndOffset = value;
         }
      }

      [DefaultValue(ColorExtractorNameDef)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Extractor of colors. If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(ColorExtractorNamePropertyEditor), typeof(UITypeEditor))]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public String ColorExtractorName
      {
         get
         {
            if (_ColorExtractorName == null)
            {
               _ColorExtractorName = ColorExtractorNameDef;
            }

            return _ColorExtractorName;
         }
         set
         {
            #region Validation

            if (value.IsEmpty())
            {
               throw new ArgumentException($"{nameof(ColorExtractorName)} is empty");
            }

            #endregion

            _ColorExtractorName = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [ReadOnly(true)]
      [JsonIgnore]
      public String ColorExtractorDescription { get; set; }

      [DefaultValue(0.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Parameter for the color extractor. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ColorExtractorS1
      {
         get
         {
            if (_ColorExtractorS1 == null)
            {
               _ColorExtractorS1 = 0.0;
            }

            return _ColorExtractorS1!.Value;
         }
         set
         {
            _ColorExtractorS1 = value;
         }
      }

      [DefaultValue(0.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Parameter for the color extractor. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Double ColorExtractorS2
      {
         get
         {
            if (_ColorExtractorS2 == null)
            {
               _ColorExtractorS2 = 0.0;
            }

            return _ColorExtractorS2!.Value;
         }
         set
         {
            _ColorExtractorS2 = value;
         }
      }

      [ReadOnly(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Editor(typeof(ColorExtractorScriptConfigurationEditor), typeof(UITypeEditor))]
      public String ColorExtractorScriptConfiguration { get; set; }

      /// <summary>
      /// Required: the setter throws on an empty name. The value forms the third field of
      /// ToString's output, after the file name and the generator name.
      /// </summary>
      [DefaultValue(PaletteNameDef)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("Reusable palette name. If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(PaletteNamePropertyEditor), typeof(UITypeEditor))]
      [NotifyParentProperty(true)]
      [TypeConverter(typeof(ScriptFileNameTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public String PaletteName
      {
         get
         {
            if (_PaletteName == null)
            {
               _PaletteName = PaletteNameDef;
            }

            return _PaletteName;
         }

         set
         {
            #region Validation

            if (value.IsEmpty())
            {
               throw new ArgumentException($"{nameof(PaletteName)} is empty");
            }

            #endregion

            _PaletteName = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [ReadOnly(true)]
      [JsonIgnore]
      public String PaletteDescription { get; set; }

      [ReadOnly(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Editor(typeof(PaletteScriptConfigurationEditor), typeof(UITypeEditor))]
      public String PaletteScriptConfiguration { get; set; }

      [DefaultValue(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is true, the \"PaletteOverridingConfiguration\" is used, else it's ignored. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean UsePaletteOverridingConfiguration
      {
         get
         {
            if (_UsePaletteOverridingConfiguration == null)
            {
               _UsePaletteOverridingConfiguration = true;
            }

            return _UsePaletteOverridingConfiguration!.Value;
         }
         set
         {
            _UsePaletteOverridingConfiguration = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The overriding configuration for the palette. If these values are modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IPaletteConfiguration PaletteOverridingConfiguration
      {
         get
         {
            if (_PaletteOverridingConfiguration == null)
            {
               // Created by a parameterless constructor on first read. Clone and the recolor
               // comparison replace it with a clone of another instance's value.
               _PaletteOverridingConfiguration = new PaletteOverridingConfiguration();
            }

            return _PaletteOverridingConfiguration;
         }
         set
         {
            _PaletteOverridingConfiguration = value;
         }
      }

      [DefaultValue(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is true, the \"BitonalGradientPaletteOverridingConfiguration\" is used, else it's ignored. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean UseBitonalGradientPaletteOverridingConfiguration
      {
         get
         {
            if (_UseBitonalGradientPaletteOverridingConfiguration == null)
            {
               _UseBitonalGradientPaletteOverridingConfiguration = true;
            }

            return _UseBitonalGradientPaletteOverridingConfiguration!.Value;
         }
         set
         {
            _UseBitonalGradientPaletteOverridingConfiguration = value;
         }
      }

      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The override configuration for the bitonal gradient palette; empty fields are ignored. If these values are modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IBitonalGradientPaletteConfiguration BitonalGradientPaletteOverridingConfiguration
      {
         get
         {
            if (_BitonalGradientPaletteOverridingConfiguration == null)
            {
               _BitonalGradientPaletteOverridingConfiguration = new BitonalGradientPaletteOverridingConfiguration();
            }

            return _BitonalGradientPaletteOverridingConfiguration;
         }
         set
         {
            _BitonalGradientPaletteOverridingConfiguration = value;
         }
      }

      /// <summary>
      /// default(ColorSpaceName) is the enum's zero-valued member, used for both the attribute and
      /// the lazy getter.
      /// </summary>
      [DefaultValue(default(ColorSpaceName))]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The color space for HCL colors. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public ColorSpaceName HclColorSpace
      {
         get
         {
            if (_HclColorSpace == null)
            {
               _HclColorSpace = default(ColorSpaceName);
            }

            return _HclColorSpace!.Value;
         }
         set
         {
            _HclColorSpace = value;
         }
      }

      [DefaultValue(true)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this is true, the HCL colors which are outside of the gamut of the specified color space, are forced to fit within its boundaries. HCL coloring may be very slow if this is true. If this value is modified, the fluon is recolored instead of regenerated.")]
      [AutoRecolorOnConfigurationChange]
      public Boolean BringHclInGamutOfColorSpace
      {
         get
         {
            if (_BringHclInGamutOfColorSpace == null)
            {
               _BringHclInGamutOfColorSpace = true;
            }

            return _BringHclInGamutOfColorSpace!.Value;
         }
         set
         {
            _BringHclInGamutOfColorSpace = value;
         }
      }

      /// <summary>
      /// default(UnescapedPixelRenderMode) is the enum's zero-valued member, so the attribute and
      /// the getter agree.
      /// </summary>
      [DefaultValue(default(UnescapedPixelRenderMode))]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The rendering mode for a pixel whose codomain has not escaped \"EscapeThreshold\".")]
      [AutoRecolorOnConfigurationChange]
      public UnescapedPixelRenderMode UnescapedPixelRenderMode
      {
         get
         {
            if (_UnescapedPixelRenderMode == null)
            {
               _UnescapedPixelRenderMode = default(UnescapedPixelRenderMode);
            }

            return _UnescapedPixelRenderMode!.Value;
         }

         set
         {
            _UnescapedPixelRenderMode = value;
         }
      }

      /// <summary>
      /// The default is the ColorForSkipRender member of the enum. Being an enum property, it
      /// accepts any value of that type without a check.
      /// </summary>
      [DefaultValue(PixelWithErrorRenderMode.ColorForSkipRender)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The rendering mode for a pixel that has an error.")]
      [AutoRecolorOnConfigurationChange]
      public PixelWithErrorRenderMode PixelWithErrorRenderMode
      {
         get
         {
            if (_PixelWithErrorRenderMode == null)
            {
               _PixelWithErrorRenderMode = PixelWithErrorRenderMode.ColorForSkipRender;
            }

            return _PixelWithErrorRenderMode!.Value;
         }

         set
         {
            _PixelWithErrorRenderMode = value;
         }
      }

      /// <summary>
      /// TypeableColorJsonConverter controls how this color is written to and read from JSON, and
      /// TypeableColorTypeConverter controls how the grid shows it as text.
      /// </summary>
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("The color of the pixels which are not meant to be rendered. If this value is modified, the fluon is recolored instead of regenerated.")]
      [JsonConverter(typeof(TypeableColorJsonConverter))]
      [TypeConverter(typeof(TypeableColorTypeConverter))]
      [Editor(typeof(TypeableColorPropertyEditor), typeof(UITypeEditor))]
      [AutoRecolorOnConfigurationChange]
      public ITypeableColor ColorForSkipRender
      {
         // A color whose Value is null is treated like a missing color. Either way it resets to
         // the default and drops the cached RGB so it is re-parsed.
         get
         {
            if ((_ColorForSkipRender == null) || (_ColorForSkipRender.Value == null))
            {
               // Assigns the shared static default instance rather than creating a new color.
               _ColorForSkipRender = ColorForSkipRenderDef;
               ColorForSkipRenderAsRgb = null;
            }

            return _ColorForSkipRender;
         }
         set
         {
            _ColorForSkipRender = value;
            // Invalidates the cached RGB conversion whenever the color changes.
            ColorForSkipRenderAsRgb = null;
         }
      }

      /// <summary>
      /// Cached RGB form of ColorForSkipRender, parsed lazily on first read. JsonIgnore keeps this
      /// derived value out of the file.
      /// </summary>
      [Browsable(false)]
      [JsonIgnore]
      public IRgb16Bits ColorForSkipRenderAsRgb
      {
         get
         {
            if (_ColorForSkipRenderAsRgb == null)
            {
               // Reads ColorForSkipRender through its getter, so a missing color is defaulted
               // before parsing.
               _ColorForSkipRenderAsRgb = TypeableColorConverter.ParseAnyIntoRgb16Bits(ColorForSkipRender);
            }

            return _ColorForSkipRenderAsRgb;
         }

         // Whatever value is passed, the setter only clears the cache; it exists to force a
         // re-parse.
         private set
         {
            _ColorForSkipRenderAsRgb = null;
         }
      }

      /// <summary>
      /// For example, a min of 0.2 with a max of 0.8 passes. A min of 0.8 with a max of 0.2 is
      /// stored by both setters and then rejected by Validate.
      /// </summary>
      [DefaultValue(0.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(Real_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
      [AutoRecolorOnConfigurationChange]
      public Double PaletteScalarMin
      {
         get
         {
            if (_PaletteScalarMin == null)
            {
               _PaletteScalarMin = 0.0;
            }

            return _PaletteScalarMin!.Value;
         }

         set
         {
            #region Validation

            // Only the [0, 1] range is checked here; the ordering against PaletteScalarMax is left
            // to Validate, so both values can be set one at a time.
            if ((value < 0.0) || (value > 1.0))
            {
               throw new ArgumentException($"{nameof(PaletteScalarMin)} < 0 || {nameof(PaletteScalarMin)} > 1");
            }

            #endregion

            _PaletteScalarMin = value;
         }
      }

      [DefaultValue(1.0)]
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
      [Editor(typeof(Real_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
      [AutoRecolorOnConfigurationChange]
      public Double PaletteScalarMax
      {
         get
         {
            if (_PaletteScalarMax == null)
            {
               _PaletteScalarMax = 1.0;
            }

            return _PaletteScalarMax!.Value;
         }

         set
         {
            #region Validation

            if ((value < 0.0) || (value > 1.0))
            {
               throw new ArgumentException($"{nameof(PaletteScalarMax)} < 0 || {nameof(PaletteScalarMax)} > 1");
            }

            #endregion

            _PaletteScalarMax = value;
         }
      }

      /// <summary>
      /// The JSON converter names AntialiasingConfiguration by its full namespace path, and the
      /// getter creates that same class through the shorter Processing.Configuration path.
      /// </summary>
      [Category(FluonConfiguration.CategoryNameForColoring)]
      [JsonConverter(typeof(ConcreteJsonConverter<Lanralor.Processing.Processing.Configuration.AntialiasingConfiguration>))]
      [Description("The antialiasing algorithm uses the render resolution, not a higher one, and causes little performance degradation. The result is much sharper than if the image were downsampled from a higher resolution, but has more artifacts. The colors are always inside the used color palette because the antialiasing is applied before coloring. If this value is modified, the fluon is recolored instead of regenerated.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      [AutoRecolorOnConfigurationChange]
      public IAntialiasingConfiguration Antialiasing
      {
         get
         {
            if (_Antialiasing == null)
            {
               _Antialiasing = new Processing.Configuration.AntialiasingConfiguration();
            }

            return _Antialiasing;
         }

         set
         {
            _Antialiasing = value;
         }
      }

      /// <summary>
      /// Hidden from the grid but still saved to JSON, because Browsable affects only the grid and
      /// this property has no JsonIgnore.
      /// </summary>
      [Browsable(false)]
      public Boolean UseManualPalette
      {
         get
         {
            if (_UseManualPalette == null)
            {
               _UseManualPalette = false;
            }

            return _UseManualPalette!.Value;
         }

         set
         {
            _UseManualPalette = value;
         }
      }

      /// <summary>
      /// ItemConverterType makes each element of the interface-typed list deserialize as a
      /// GradientPaletteMark.
      /// </summary>
      [Browsable(false)]
      [JsonProperty(ItemConverterType = typeof(ConcreteJsonConverter<GradientPaletteMark>))]
      public IGradientPaletteMarkList ManualPaletteGradientMarks
      {
         get
         {
            if (_ManualPaletteGradientMarks == null)
            {
               _ManualPaletteGradientMarks = new GradientPaletteMarkList();
            }

            return _ManualPaletteGradientMarks;
         }

         set
         {
            _ManualPaletteGradientMarks = value;
         }
      }
      #endregion

      #region Mosaic

      [DefaultValue(GenerateMosaicsDef)]
      [Category("4 - Mosaic")]
      [Description("If this value is true, mosaics of the generated image are also generated.")]
      public Boolean GenerateMosaics
      {
         get
         {
            if (_GenerateMosaics == null)
            {
               _GenerateMosaics = GenerateMosaicsDef;
            }

            return _GenerateMosaics!.Value;
         }

         set
         {
            _GenerateMosaics = value;
         }
      }

      /// <summary>
      /// Stored as typed, with no check. Parsing happens each time MosaicColumns is read, and
      /// Validate is one such reader.
      /// </summary>
      [DefaultValue(MosaicColumnsDef)]
      [Category("4 - Mosaic")]
      [Description("The list of number of columns of the generated mosaic images. If this is empty, the default value is: " + MosaicColumnsDef + ". The first number is for the master mosaic.")]
      public String MosaicColumnsList { get; set; }

      /// <summary>
      /// Parsed on every read. An empty list falls back to the default, each entry must lie in 5 to
      /// 1000, and the list may hold at most 10 items.
      /// </summary>
      [Browsable(false)]
      public IList<Int32> MosaicColumns => IntegerList.Parse(MosaicColumnsList, FluonConfiguration.MosaicColumnsDef, FluonConfiguration.MosaicColumnsAndRowsMin, FluonConfiguration.MosaicColumnsAndRowsMax, false, false, FluonConfiguration.MosaicColumnsAndRowsMaximumItemCount, nameof(MosaicColumnsList));

      /// <summary>
      /// Parsed through MosaicRows in the same way. Its parsed count has to equal the parsed column
      /// count when Validate runs.
      /// </summary>
      [DefaultValue(MosaicRowsDef)]
      [Category("4 - Mosaic")]
      [Description("The list of number of rows of the generated mosaic images. A value of 0 means that the number is automatically calculated to produce square mosaic pieces. If this is empty, the default value is: all 0. The first number is for the master mosaic.")]
      public String MosaicRowsList { get; set; }

      /// <summary>
      /// Unlike columns, rows pass true for the fifth argument, which goes with the documented 0
      /// meaning automatic.
      /// </summary>
      [Browsable(false)]
      public IList<Int32> MosaicRows => IntegerList.Parse(MosaicRowsList, FluonConfiguration.MosaicRowsDef, FluonConfiguration.MosaicColumnsAndRowsMin, FluonConfiguration.MosaicColumnsAndRowsMax, true, false, FluonConfiguration.MosaicColumnsAndRowsMaximumItemCount, nameof(MosaicRowsList));

      [DefaultValue(NumberOfMosaicsForEachGridSizeDef)]
      [Category("4 - Mosaic")]
      [Description("The number of mosaic images to generate for each grid size (columns-rows).")]
      public Int32 NumberOfMosaicsForEachGridSize
      {
         get
         {
            if (_NumberOfMosaicsForEachGridSize == null)
            {
               _NumberOfMosaicsForEachGridSize = NumberOfMosaicsForEachGridSizeDef;
            }

            return _NumberOfMosaicsForEachGridSize!.Value;
         }

         set
         {
            #region Validation

            // Valid values are 1 to 10 inclusive.
            if ((value < FluonConfiguration.NumberOfMosaicsForEachGridSizeMin) ||
                (value > FluonConfiguration.NumberOfMosaicsForEachGridSizeMax))
            {
               // For example, 10 is stored, while 11 throws with a message naming the property and
               // the range [1...10].
               throw new ArgumentException($"\"{nameof(NumberOfMosaicsForEachGridSize)}\" is outside [{FluonConfiguration.NumberOfMosaicsForEachGridSizeMin}...{FluonConfiguration.NumberOfMosaicsForEachGridSizeMax}]");
            }

            #endregion

            _NumberOfMosaicsForEachGridSize = value;
         }
      }
      #endregion

      #region Animation

      /// <summary>
      /// Created empty on first read. A new instance that goes through neither loading nor
      /// GetNewFilledToCapacity keeps an empty list until FillAnimationSegments runs.
      /// </summary>
      [Category("5 - Animation")]
      [Description("Segments. Segments are sequential.")]
      [TypeConverter(typeof(AnimationSegmentConfigurationListTypeConverter))]
      [JsonProperty(ItemConverterType = typeof(ConcreteJsonConverter<AnimationSegmentConfiguration>))]
      public IAnimationSegmentConfigurationList AnimationSegments
      {
         get
         {
            if (_AnimationSegments == null)
            {
               _AnimationSegments = new AnimationSegmentConfigurationList();
            }

            return _AnimationSegments;
         }

         set
         {
            _AnimationSegments = value;
         }
      }

      /// <summary>
      /// By the description, 0.5 points the poster at the middle of all frames. Values outside [0,
      /// 1] throw and leave the previous value.
      /// </summary>
      [Category("5 - Animation")]
      [Description("The fraction within the total number of frames of the animation, where the frame index for the animation poster is.")]
      [DefaultValue(AnimationPosterGlobalFrameFractionDef)]
      [Editor(typeof(Real_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
      public Double AnimationPosterGlobalFrameFraction
      {
         get
         {
            if (_AnimationPosterGlobalFrameFraction == null)
            {
               _AnimationPosterGlobalFrameFraction = AnimationPosterGlobalFrameFractionDef;
            }

            return _AnimationPosterGlobalFrameFraction!.Value;
         }

         set
         {
            #region Validation

            // Valid values are [0, 1] inclusive.
            if ((value < 0.0) || (value > 1.0))
            {
               throw new ArgumentException($"{nameof(AnimationPosterGlobalFrameFraction)} < 0 || {nameof(AnimationPosterGlobalFrameFraction)} > 1");
            }

            #endregion

            _AnimationPosterGlobalFrameFraction = value;
         }
      }

      /// <summary>
      /// Validate hands this object the frame count of each segment, so the partial range it
      /// describes is checked against the actual segments.
      /// </summary>
      [Category("5 - Animation")]
      [JsonConverter(typeof(ConcreteJsonConverter<PartialAnimationConfiguration>))]
      [Description("Generating a partial animation is useful when completing an animation takes a very long time, soit's best to split it in multiple parts.")]
      [TypeConverter(typeof(ExpandableClassTypeConverter))]
      public IPartialAnimationConfiguration PartialAnimation
      {
         get
         {
            if (_PartialAnimation == null)
            {
               _PartialAnimation = new PartialAnimationConfiguration();
            }

            return _PartialAnimation;
         }

         set
         {
            _PartialAnimation = value;
         }
      }
      #endregion

      /// <summary>
      /// Fewer than 3 marks counts as incomplete; the null branch cannot trigger through the
      /// getter, which creates an empty list.
      /// </summary>
      [Browsable(false)]
      public Boolean ManualPaletteRequiresFillingToBeValid
      {
         get
         {
            return (ManualPaletteGradientMarks == null) || (ManualPaletteGradientMarks.Count < 3);
         }
      }

      /// <summary>
      /// For example, with UseManualPalette true and 2 marks this is true. With 3 marks, or with
      /// the flag false, it is false.
      /// </summary>
      [Browsable(false)]
      public Boolean ManualPaletteIsActiveAndRequiresFilling => UseManualPalette && ManualPaletteRequiresFillingToBeValid;

      #endregion

      #region IEditableConfiguration implementation and also used by IFluonConfiguration

      /// <summary>
      /// Goes through Clone, so the editor works on a deep copy and the original stays untouched
      /// until the edit is accepted.
      /// </summary>
      public IEditableConfiguration CloneEditableConfiguration()
      {
         // The cast goes to the concrete class, which also implements IEditableConfiguration,
         // because Clone returns IFluonConfiguration.
         return (FluonConfiguration)this.Clone();
      }

      /// <summary>
      /// The context argument is not used. This overload serves the IEditableConfiguration contract
      /// and forwards to the parameterless Validate.
      /// </summary>
      public void Validate(Object validationContext = null)
      {
         Validate();
      }

      #endregion

      /// <summary>
      /// Records Dimensions at edit start, because changing Dimensions does not by itself resize
      /// the MDN parameters.
      /// </summary>
      public void OnBeginEdit()
      {
         // Reading through the getter means an unset Dimensions is stored as 3 at this point.
         InitialDimensions = this.Dimensions;
      }

      /// <summary>
      /// Resizes the MDNs only when Dimensions actually changed during the edit. Note that the
      /// resized MDNs are new instances returned by Redimension, and SetMdnOperationFlags is not
      /// re-run here.
      /// </summary>
      public void OnEndEdit()
      {
         // Only the values are compared, so changing Dimensions from 3 to 4 and back to 3 within
         // one edit skips Redimension.
         if (InitialDimensions != Dimensions)
         {
            Redimension();
         }
      }

      /// <summary>
      /// The memberwise copy shares every reference field, so each mutable member is then replaced
      /// with its own clone. A newly added reference-typed setting must be added here too, or the
      /// clone and the original will share it.
      /// </summary>
      public IFluonConfiguration Clone()
      {
         // MemberwiseClone also copies InitialDimensions and the cached ColorForSkipRenderAsRgb.
         // The cache is cleared below when ColorForSkipRender is reassigned.
         IFluonConfiguration other = (IFluonConfiguration)this.MemberwiseClone();

         // The getters create defaults, so these Clone calls never see null members.
         other.DomainOrigin = this.DomainOrigin.Clone();

         // Each MDN is replaced with its own copy, so resizing or a flag change on one
         // configuration does not reach the other.
         other.DomainProjectorM1 = this.DomainProjectorM1.Clone();
         other.DomainProjectorM2 = this.DomainProjectorM2.Clone();

         other.FluonGeneratorM1 = this.FluonGeneratorM1.Clone();
         other.FluonGeneratorM2 = this.FluonGeneratorM2.Clone();

         // The reducer, palette and antialiasing settings are interface-typed, so each one is
         // replaced through its own Clone method.
         other.LowRangeColorReducer = this.LowRangeColorReducer.Clone();
         other.HighRangeColorReducer = this.HighRangeColorReducer.Clone();
         other.InfiniteRangeColorReducer = this.InfiniteRangeColorReducer.Clone();

         other.PaletteOverridingConfiguration = this.PaletteOverridingConfiguration.Clone();
         other.BitonalGradientPaletteOverridingConfiguration = this.BitonalGradientPaletteOverridingConfiguration.Clone();

         // Going through the setter also clears the RGB cache copied by MemberwiseClone, so the
         // clone parses its own color on first use.
         other.ColorForSkipRender = this.ColorForSkipRender.Clone();

         other.Antialiasing = this.Antialiasing.Clone();

         other.ManualPaletteGradientMarks = this.ManualPaletteGradientMarks.Clone();

         // AnimationSegments and PartialAnimation use null-conditional calls, although their
         // getters also never return null.
         other.AnimationSegments = this.AnimationSegments?.Clone();

         other.PartialAnimation = this.PartialAnimation?.Clone();

         // The strings, numbers, enums and nullables copied by MemberwiseClone need no further
         // work, because strings are immutable and the rest are value types.
         return other;
      }

      /// <summary>
      /// Throws at the first inconsistency it finds. It is not purely a check: an out-of-range
      /// ManualReducedScalarMid is corrected in place instead of rejected.
      /// </summary>
      public void Validate()
      {
         // Each of the six free-text fields is checked by CleanText.ValidateForScript, and the
         // first one that fails throws.
         Libraries.CleanText.ValidateForScript(this.GenartName);
         Libraries.CleanText.ValidateForScript(this.Project);
         Libraries.CleanText.ValidateForScript(this.Author);
         Libraries.CleanText.ValidateForScript(this.NftDecryptionKeyPrefix);
         Libraries.CleanText.ValidateForScript(this.License);
         Libraries.CleanText.ValidateForScript(this.Autograph);

         // The axis indexes are zero-based, so AxisNumber 1 maps to index 0.
         // ValidateCartesianIndex checks them against the origin's dimension count, because the
         // property setters only reject values of 0 or below.
         this.DomainOrigin.ValidateCartesianIndex(this.AxisIndexForStratumWidth);
         this.DomainOrigin.ValidateCartesianIndex(this.AxisIndexForStratumHeight);

         // The horizontal and vertical rendered axes must differ, or the image plane would
         // collapse to a line.
         if (AxisNumberForStratumWidth == AxisNumberForStratumHeight)
         {
            // Cross-property rules throw InvalidOperationException, while the setters throw
            // argument exceptions for single values.
            throw new InvalidOperationException(nameof(this.AxisNumberForStratumWidth) + " == " + nameof(this.AxisNumberForStratumHeight));
         }

         // Every MDN parameter must have exactly Dimensions components. A load or edit that
         // skipped Redimension fails here.
         if (this.DomainOrigin.d != this.Dimensions)
         {
            // For example, Dimensions 4 with an origin that still holds 3 components throws here.
            throw new InvalidOperationException("Origin dimensions != Dimensions");
         }

         if (this.DomainProjectorM1.d != this.Dimensions)
         {
            throw new InvalidOperationException(nameof(this.DomainProjectorM1) + " dimensions != " + nameof(this.Dimensions));
         }
         if (this.DomainProjectorM2.d != this.Dimensions)
         {
            throw new InvalidOperationException(nameof(this.DomainProjectorM2) + " dimensions != " + nameof(this.Dimensions));
         }

         if (this.FluonGeneratorM1.d != this.Dimensions)
         {
            throw new InvalidOperationException(nameof(this.FluonGeneratorM1) + " dimensions != " + nameof(this.Dimensions));
         }
         if (this.FluonGeneratorM2.d != this.Dimensions)
         {
            throw new InvalidOperationException(nameof(this.FluonGeneratorM2) + " dimensions != " + nameof(this.Dimensions));
         }

         // Two checks are used: the near-equality test with a tolerance of 1E-12 also rejects
         // values like 0.5 and 0.5 + 1E-13, which the strict ordering test alone would let
         // through.
         if (MathLib.IsEqualWithinEps(this.ManualReducedScalarMin, this.ManualReducedScalarMax, MathLib.EqualityPrecision))
         {
            throw new InvalidOperationException(nameof(this.ManualReducedScalarMin) + " == " + nameof(this.ManualReducedScalarMax));
         }
         if (this.ManualReducedScalarMin >= this.ManualReducedScalarMax)
         {
            throw new InvalidOperationException(nameof(this.ManualReducedScalarMin) + " >= " + nameof(this.ManualReducedScalarMax));
         }

         // With the defaults (0, 1) an invalid mid is reset to 0.5; with min 2 and max 6 it would
         // become 4. This assignment goes through the setter and is persisted on the next save.
         if (this.ManualReducedScalarMid <= this.ManualReducedScalarMin || this.ManualReducedScalarMid >= this.ManualReducedScalarMax)
         {//Auto-correct if this value is out of the range given by ManualReducedScalarMin and ManualReducedScalarMax.
            ManualReducedScalarMid = (ManualReducedScalarMin + ManualReducedScalarMax) / 2.0;
         }

         // The message names the infinite-range reducer, but the check only requires at least one
         // of the three reducers to be active.
         if (!this.LowRangeColorReducer.IsActive && !this.HighRangeColorReducer.IsActive && !this.InfiniteRangeColorReducer.IsActive)
         {
            throw new InvalidOperationException("At least the infinite range color reducer must be active.");
         }

         // The bitonal override has its own Validate, which runs whether or not
         // UseBitonalGradientPaletteOverridingConfiguration is on.
         this.BitonalGradientPaletteOverridingConfiguration.Validate();

         // Same pairing as above: the palette range within [0, 1] must be strictly increasing and
         // not degenerate.
         if (MathLib.IsEqualWithinEps(this.PaletteScalarMin, this.PaletteScalarMax, MathLib.EqualityPrecision))
         {
            throw new InvalidOperationException(nameof(this.PaletteScalarMin) + " == " + nameof(this.PaletteScalarMax));
         }
         if (this.PaletteScalarMin >= this.PaletteScalarMax)
         {
            throw new InvalidOperationException(nameof(this.PaletteScalarMin) + " >= " + nameof(this.PaletteScalarMax));
         }

         //Do not call ManualPaletteGradientMarks.FillToCapacity(3) here, because this is also used by the application to validate the fluon after generating or recoloring it and that causes the ManualPaletteGradientMarks list to be saved in the GENART file which makes it impossible to recolor it successfully.

         if (this.UseManualPalette && ManualPaletteGradientMarks.Count > 0)
         {
            // Runs only when the manual palette is used and has marks, so an empty list passes
            // here even when UseManualPalette is true.
            this.ManualPaletteGradientMarks.Validate();
         }

         // Columns and rows are paired by position, so both lists need the same length. An empty
         // MosaicRowsList falls back to five zeros, matching the five default column counts.
         if (this.MosaicColumns.Count != this.MosaicRows.Count)
         {
            throw new InvalidOperationException($"{nameof(this.MosaicColumns)}.{nameof(IList<Int32>.Count)} != {nameof(this.MosaicRows)}.{nameof(IList<Int32>.Count)}");
         }

         // Each segment is validated against MaximumIterations, so lowering MaximumIterations can
         // make previously valid segments fail.
         if (this.AnimationSegments != null)
         {
            foreach (IAnimationSegmentConfiguration segment in this.AnimationSegments)
            {
               // The first segment that fails throws, and later segments are not checked.
               segment.Validate(this.MaximumIterations);
            }
         }

         // Passes each segment's frame count so the partial range can be checked against the real
         // animation length; a null segment list gives a null array.
         PartialAnimation.Validate(this.AnimationSegments?.Select(x => x.FrameCount).ToArray());
      }

      /// <summary>
      /// Sets the flag first, because filling only happens when UseManualPalette is true.
      /// </summary>
      public void ActivateManualPaletteAndFillIfRequired()
      {
         UseManualPalette = true;

         FillManualPaletteIfRequired();
      }

      /// <summary>
      /// Replaces the whole list with a valid default when it holds fewer than 3 marks; an existing
      /// list of 3 or more is left alone.
      /// </summary>
      public void FillManualPaletteIfRequired()
      {
         if (ManualPaletteIsActiveAndRequiresFilling)
         {
            ManualPaletteGradientMarks = GradientPaletteMarkList.GetValidDefault();
         }
      }

      /// <summary>
      /// True as soon as any segment reports animation; with no segments it returns false.
      /// </summary>
      public Boolean HasAnimation()
      {
         // Goes through the getter, so an unset list is created empty and the loop ends at once
         // with false.
         foreach (IAnimationSegmentConfiguration segment in this.AnimationSegments)
         {
            if (segment.HasAnimation())
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Overwrites the recolor-only properties of this instance with those of the argument, then
      /// compares. A true result therefore means a regeneration-relevant difference. This instance
      /// is mutated and keeps the copied values afterwards, so pass a copy if the original must be
      /// preserved.
      /// </summary>
      public Boolean HasChangesAfterIgnoringPropertiesThatAllowOnlyRecolor(FluonConfiguration fluonConfiguration)
      {
         // Descriptive text fields are copied too, so a change of name, author or license never by
         // itself counts as a change.
         this.GenartName = fluonConfiguration.GenartName;
         this.Project = fluonConfiguration.Project;
         this.Author = fluonConfiguration.Author;
         this.NftDecryptionKeyPrefix = fluonConfiguration.NftDecryptionKeyPrefix;
         this.License = fluonConfiguration.License;
         this.Autograph = fluonConfiguration.Autograph;

         // These values are assigned through this instance's setters, which rerun their checks.
         // Values that already passed the argument's own setters pass here too.
         this.ScalarReducerName = fluonConfiguration.ScalarReducerName;
         this.ScalarReducerScriptConfiguration = fluonConfiguration.ScalarReducerScriptConfiguration;
         this.ScalarReducerS1 = fluonConfiguration.ScalarReducerS1;
         this.ScalarReducerS2 = fluonConfiguration.ScalarReducerS2;
         this.ScalarReducerPostAbs = fluonConfiguration.ScalarReducerPostAbs;
         this.ManualReducedScalarMin = fluonConfiguration.ManualReducedScalarMin;
         this.ManualReducedScalarMid = fluonConfiguration.ManualReducedScalarMid;
         this.ManualReducedScalarMax = fluonConfiguration.ManualReducedScalarMax;
         this.UseComputedReducedScalarMinMidMaxForImages = fluonConfiguration.UseComputedReducedScalarMinMidMaxForImages;
         this.UseComputedReducedScalarMinMidMaxForAnimations = fluonConfiguration.UseComputedReducedScalarMinMidMaxForAnimations;
         this.ComputedReducedScalarMidFraction = fluonConfiguration.ComputedReducedScalarMidFraction;
         // Reference-typed settings are cloned rather than shared, so later edits to the argument
         // do not leak into this instance.
         this.LowRangeColorReducer = fluonConfiguration.LowRangeColorReducer.Clone();
         this.HighRangeColorReducer = fluonConfiguration.HighRangeColorReducer.Clone();
         this.InfiniteRangeColorReducer = fluonConfiguration.InfiniteRangeColorReducer.Clone();
         this.ReducedColorOffset = fluonConfiguration.ReducedColorOffset;
         this.MirrorWhenReducedColorFrequencyAndOffset = fluonConfiguration.MirrorWhenReducedColorFrequencyAndOffset;
         // The required names go through setters that throw on empty. The argument's getters never
         // return an empty name, because their defaults are non-empty and their own setters reject
         // empty values.
         this.ColorExtractorName = fluonConfiguration.ColorExtractorName;
         this.ColorExtractorScriptConfiguration = fluonConfiguration.ColorExtractorScriptConfiguration;
         this.ColorExtractorS1 = fluonConfiguration.ColorExtractorS1;
         this.ColorExtractorS2 = fluonConfiguration.ColorExtractorS2;
         this.PaletteName = fluonConfiguration.PaletteName;
         this.PaletteScriptConfiguration = fluonConfiguration.PaletteScriptConfiguration;
         this.PaletteOverridingConfiguration = fluonConfiguration.PaletteOverridingConfiguration.Clone();
         this.UseBitonalGradientPaletteOverridingConfiguration = fluonConfiguration.UseBitonalGradientPaletteOverridingConfiguration;
         this.BitonalGradientPaletteOverridingConfiguration = fluonConfiguration.BitonalGradientPaletteOverridingConfiguration.Clone();
         this.HclColorSpace = fluonConfiguration.HclColorSpace;
         this.BringHclInGamutOfColorSpace = fluonConfiguration.BringHclInGamutOfColorSpace;
         this.UnescapedPixelRenderMode = fluonConfiguration.UnescapedPixelRenderMode;
         this.PixelWithErrorRenderMode = fluonConfiguration.PixelWithErrorRenderMode;
         // Setting ColorForSkipRender through its setter also clears this instance's cached RGB,
         // so the copied color is parsed again when next used.
         this.ColorForSkipRender = fluonConfiguration.ColorForSkipRender.Clone();

         this.PaletteScalarMin = fluonConfiguration.PaletteScalarMin;
         this.PaletteScalarMax = fluonConfiguration.PaletteScalarMax;
         this.Antialiasing = fluonConfiguration.Antialiasing.Clone();
         this.UseManualPalette = fluonConfiguration.UseManualPalette;
         this.ManualPaletteGradientMarks = fluonConfiguration.ManualPaletteGradientMarks.Clone();

         // HasChanges is defined on the base class; by this point only properties outside the
         // recolor set can differ.
         return this.HasChanges(fluonConfiguration);
      }

      /// <summary>
      /// Redimension gives the default three-component MDNs the current Dimensions. Filling lists
      /// adds the default segments and the first thread's animation driver.
      /// </summary>
      public static FluonConfiguration GetNewFilledToCapacity(String project, String author, String nftDecryptionKeyPrefix, String license)
      {
         // Object initializer assignments run after the constructor, so the four text fields are
         // set before Redimension and the list filling.
         FluonConfiguration fluonConfiguration = new FluonConfiguration()
         {
            Project = project,
            Author = author,
            NftDecryptionKeyPrefix = nftDecryptionKeyPrefix,
            License = license
         };

         fluonConfiguration.Redimension();

         fluonConfiguration.FillListsToCapacity();

         // Validate is not called here, unlike after loading, so the caller gets the filled
         // instance without the cross-property checks.
         return fluonConfiguration;
      }

      /// <summary>
      /// Hides the base Load only to return the concrete type. SetupAfterLoading runs through the
      /// OnConfigurationLoaded override.
      /// </summary>
      public static new FluonConfiguration Load(String fileName)
      {
         // ConfigurationFile.Load is given the concrete type, and its result is cast back to
         // FluonConfiguration for the caller.
         return (FluonConfiguration)ConfigurationFile.Load(fileName, typeof(FluonConfiguration), false);
      }

      public override String ToString()
      {
         // For example, a file named spiral.flc with the default names gives "spiral.flc | Palette
         // | DragonFire".
         return System.IO.Path.GetFileName(FileName) + " | " + this.FluonGeneratorName + " | " + this.PaletteName;
      }

      protected override void OnConfigurationLoaded()
      {
         SetupAfterLoading();
      }

      #region Private methods

      /// <summary>
      /// Called from OnConfigurationLoaded. It brings a freshly deserialized file to a consistent
      /// state, and any validation failure surfaces as an exception from Load.
      /// </summary>
      private void SetupAfterLoading()
      {
         // Redimension runs before SetMdnOperationFlags because it replaces DomainOrigin and the
         // four MDN parameters with new instances; flags set first would land on objects that are
         // then thrown away.
         Redimension();//Must be NOT be the last call and it must be before SetOperationFlags, so that SetMdnOperationFlags sets the flags also for the Origin.

         SetMdnOperationFlags();

         // Fills the animation segments before validating, so Validate and
         // PartialAnimation.Validate see the full segment list. FillAnimationSegments only seeds
         // the first thread's driver when the loaded list was empty, so a loaded list with
         // segments keeps its own drivers.
         FillListsToCapacity();//Do not call it after Validation, because it would modify the loaded animation segments by adding a new one, if none exists.

         // Validation runs last so it checks the state after redimensioning, flag propagation and
         // list filling. It may also rewrite ManualReducedScalarMid when that value lies outside
         // the min-max range.
         Validate();//Must be the last call
      }

      /// <summary>
      /// This is called when the configuration is loaded or when the dimension value is changed.
      /// </summary>
      private void Redimension()
      {
         // Each result is assigned through the MDN setters, and Validate later compares every
         // component count d against Dimensions.
         this.DomainOrigin = this.DomainOrigin.Redimension(this.Dimensions);

         this.DomainProjectorM1 = this.DomainProjectorM1.Redimension(this.Dimensions);
         this.DomainProjectorM2 = this.DomainProjectorM2.Redimension(this.Dimensions);

         this.FluonGeneratorM1 = this.FluonGeneratorM1.Redimension(this.Dimensions);
         this.FluonGeneratorM2 = this.FluonGeneratorM2.Redimension(this.Dimensions);
      }

      /// <summary>
      /// Uses only the compile-time defaults, not the current property values. Lazily created MDNs
      /// therefore start with the default flags until SetMdnOperationFlags runs.
      /// </summary>
      private MdnOperationFlags GetMdnOperationFlagsDef()
      {
         // With the current default of true the result is FirstAngleMustBePositiveOnAtan alone.
         // With a false default it would be None.
         MdnOperationFlags result = MdnOperationFlags.None;

         if (MdnFirstAngleMustBePositiveOnAtanDef)
         {
            result |= MdnOperationFlags.FirstAngleMustBePositiveOnAtan;
         }

         return result;
      }

      /// <summary>
      /// Recomputes the flags from both booleans and pushes them to all five MDN parameters. The
      /// setters of these two booleans call this, so changing either updates every MDN immediately.
      /// </summary>
      private void SetMdnOperationFlags()
      {
         MdnOperationFlags operationFlags = MdnOperationFlags.None;

         if (this.MdnFirstAngleMustBePositiveOnAtan)
         {
            operationFlags |= MdnOperationFlags.FirstAngleMustBePositiveOnAtan;
         }

         if (this.MdnReduceBeforeSelectOperations)
         {
            operationFlags |= MdnOperationFlags.ReduceBeforeSelectOperations;
         }

         // For example, with both booleans true every MDN receives FirstAngleMustBePositiveOnAtan
         // | ReduceBeforeSelectOperations, the same combined value for all five.
         this.DomainOrigin.OperationFlags = operationFlags;

         this.DomainProjectorM1.OperationFlags = operationFlags;
         this.DomainProjectorM2.OperationFlags = operationFlags;

         this.FluonGeneratorM1.OperationFlags = operationFlags;
         this.FluonGeneratorM2.OperationFlags = operationFlags;
      }

      private void FillListsToCapacity()
      {
         // Only the animation segments are filled here. The manual palette marks are filled
         // separately, by FillManualPaletteIfRequired.
         this.FillAnimationSegments();
      }

      /// <summary>
      /// The emptiness flag is captured before filling, because afterwards the list is never empty.
      /// Only a list that started empty gets the default driver and parameter on its first thread.
      /// </summary>
      private void FillAnimationSegments()
      {
         Boolean segmentsWereInitiallyEmpty = AnimationSegments.Count <= 0;

         // Expected to produce at least one segment with at least one thread, since index 0 of
         // both is used right after.
         AnimationSegments.FillToCapacity(FluonConfiguration.NumberOfAnimationSegments, FluonConfiguration.NumberOfAnimationThreads);

         if (segmentsWereInitiallyEmpty)
         {
            // For example, a new configuration gets the TranslateParameter driver animating
            // DomainProjectorS1 on its first thread. The other threads keep whatever
            // FillToCapacity gave them.
            AnimationSegments[0].Threads[0].AnimationDriverName = FluonConfiguration.AnimationDriverNameDef;
            AnimationSegments[0].Threads[0].AnimatedParameter = FluonConfiguration.AnimatedParameterDef;
         }
      }
      #endregion
   }
}
