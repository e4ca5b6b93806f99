/*
 * Holds the antialiasing settings edited in a property grid. Each setting sits in a nullable field
 * that stays null until first read or set; the getter then stores the default constant and returns
 * it. Setters check ranges and throw ArgumentException on bad values. GetApplyAntialiasing turns
 * the mode into a yes/no decision for one run.
 */
using System.ComponentModel;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing.Processing.Configuration;

public class AntialiasingConfiguration : IAntialiasingConfiguration
{
	public const AntialiasingMode ModeDef = AntialiasingMode.None;

	public const Int32 BlockWidthMax = 100;
	public const Int32 BlockWidthDef = 3;

	public const Double ColorDistanceDef = 0.1d;

	public const Int32 SkipWhenPixelsBelowColorDistanceDef = 2;

	private AntialiasingMode? _Mode;
	private Int32?            _BlockWidth;
	private Double?           _ColorDistance;
	private Int32?            _SkipWhenPixelsBelowColorDistance;

	[DefaultValue(ModeDef)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("The application mode of the antialiasing.")]
	public AntialiasingMode Mode
	{
		get
		{
			if(!_Mode.HasValue) _Mode = ModeDef;
			return _Mode.Value;
		}
		set { _Mode = value;}
	}

	[Editor(typeof(IntegerNullable_3_100_D3_SliderPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue(BlockWidthDef)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("The number of neighbor pixels, vertically and horizontally, surrounding each pixel of the stratum (with the pixel in the center), that form the block of neighbor pixels that will determine whether antialiasing will be applied or skipped for the pixel. The total number of pixels from the entire block is \"BlockWidth ^ 2\". The higher this is, the less detail there will be after the antialiasing is applied.")]
	public Int32 BlockWidth
	{
		get
		{
			if(!_BlockWidth.HasValue) _BlockWidth = BlockWidthDef;
			return _BlockWidth.Value;
		}
		set
		{
			// Accepts 3 to BlockWidthMax (100) inclusive. Values such as 2 or 101 throw and leave
			// the previous value in place.
			if(value < 3 || value > BlockWidthMax) throw new ArgumentException($"BlockWidth < 3 || BlockWidth > {BlockWidthMax}");
			_BlockWidth = value;
		}
	}

	[Editor(typeof(RealNullable_001_1_D050_SliderPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue(ColorDistanceDef)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("The color distance above which the reduced colors of the neighbor pixels from a block must be in order for antialiasing to be applied. The smaller this is, the more antialiasing is applied.")]
	public Double ColorDistance
	{
		get
		{
			if(!_ColorDistance.HasValue) _ColorDistance = ColorDistanceDef;
			return _ColorDistance.Value;
		}
		set
		{
			// Zero, negatives and anything above 1 throw; 1 itself is allowed.
			if(value <= 0 || value > 1) throw new ArgumentException($"ColorDistance <= 0 || ColorDistance > 1");
			_ColorDistance = value;
		}
	}

	[Editor(typeof(IntegerNullable_1_50_D1_SliderPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue(SkipWhenPixelsBelowColorDistanceDef)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("The minimum number of neighbor pixels from a block whose reduced colors must be below the color distance in order for the antialiasing to be skipped. The higher this is, the more antialiasing is applied. This should be less than half of \"BlockWidth ^ 2\".")]
	public Int32 SkipWhenPixelsBelowColorDistance
	{
		get
		{
			if(!_SkipWhenPixelsBelowColorDistance.HasValue) _SkipWhenPixelsBelowColorDistance = SkipWhenPixelsBelowColorDistanceDef;
			return _SkipWhenPixelsBelowColorDistance.Value;
		}
		set
		{
			// Any positive count passes, whatever BlockWidth is. With the default BlockWidth of 3,
			// a block has 9 pixels.
			if(value <= 0) throw new ArgumentException($"SkipWhenPixelsBelowColorDistance <= 0");
			_SkipWhenPixelsBelowColorDistance = value;
		}
	}

	/// <summary>
	/// MemberwiseClone copies the four nullable value fields, so the clone can change without
	/// affecting this instance. Fields that are still unset stay unset in the copy.
	/// </summary>
	public IAntialiasingConfiguration Clone()
	{
		return (AntialiasingConfiguration)MemberwiseClone();
	}

	/// <summary>
	/// With all defaults this gives "None | BW 3 | CD 0.1 | SPI 2", using the current culture's
	/// decimal separator. Reading the properties here also fixes any unset fields to their
	/// defaults.
	/// </summary>
	public override String ToString()
	{
		return $"{Mode} | BW {BlockWidth} | CD {ColorDistance:0.##} | SPI {SkipWhenPixelsBelowColorDistance}";
	}

	/// <summary>
	/// ImagesAndAnimations always applies, and Animations applies only when generateAnimation is
	/// true. Any other mode, including the default None, gives false.
	/// </summary>
	public Boolean GetApplyAntialiasing(Boolean generateAnimation)
	{
		return Mode == AntialiasingMode.ImagesAndAnimations || (generateAnimation && Mode == AntialiasingMode.Animations);
	}
}
