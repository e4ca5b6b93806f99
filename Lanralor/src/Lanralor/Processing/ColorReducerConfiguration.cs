/*
 * Holds the settings of one color reducer: an on/off flag, S1, S2, a frequency, an optional
 * frequency and offset for unescaped pixels, a kaleidoscope mode and a palette coverage. These are
 * meant to be edited in a property grid and saved as JSON. Subclasses supply the name and the
 * script configuration text. Settings left unset read back as their defaults. The frequency and
 * coverage setters throw ArgumentException on values outside their ranges, and Clone makes a
 * shallow copy.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Got.Libraries.PropertyGrid;
using Newtonsoft.Json;

namespace Lanralor.Processing;

public abstract class ColorReducerConfiguration : IColorReducerConfiguration, IScriptConfigurationContainer {
	public const string NameDef = "Linear";
	/// <summary>
	/// The backing fields are nullable so that an unset value can be told apart from a set one.
	/// Each getter stores its default on the first read, so from then on the field holds a concrete
	/// value.
	/// </summary>
	private bool? _IsActive = null;
	private double? _S1 = null;
	private double? _S2 = null;
	private double? _Frequency = null;
	private double? _UnescapedPixelsFrequency = null;
	private double? _PaletteCoverage = null;

	public ColorReducerConfiguration() {
	}

	public ColorReducerConfiguration(bool isActive) {
		IsActive = isActive;
	}

	public ColorReducerConfiguration(bool isActive, string name) {
		IsActive = isActive;
		Name = name;
	}

	/// <summary>
	/// The frequency comes in as an int and widens to the double property. No constructor sets the
	/// kaleidoscope or the unescaped-pixel settings, so they start as null.
	/// </summary>
	public ColorReducerConfiguration(bool isActive, string name, double s1, double s2, int frequency, double paletteCoverage) {
		IsActive = isActive;
		Name = name;
		S1 = s1;
		S2 = s2;
		Frequency = frequency;
		PaletteCoverage = paletteCoverage;
	}

	[DefaultValue(true)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("If this value is true, the color reducer is applied. If this value is modified, the fluon is recolored instead of regenerated.")]
	public bool IsActive {
		get {
			if(!_IsActive.HasValue)
				_IsActive = true;
			return _IsActive.Value;
		}
		set {
			_IsActive = value;
		}
	}

	/// <summary>
	/// JsonIgnore keeps this text out of the saved JSON, and ReadOnly shows it in the grid as not
	/// editable.
	/// </summary>
	[JsonIgnore]
	[ReadOnly(true)]
	public string Description { get; set; }

	public abstract string Name { get; set; }

	[DefaultValue(1.0)]
	[NotifyParentProperty(true)]
	[Editor(typeof(Real_N10_10_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("Parameter for the color reducer. Non-integer values may create color discontinuities in repeaters. If this value is modified, the fluon is recolored instead of regenerated.")]
	public double S1 {
		get {
			if(!_S1.HasValue)
				_S1 = 1.0;
			return _S1.Value;
		}
		set {
			_S1 = value;
		}
	}

	[DefaultValue(1.0)]
	[NotifyParentProperty(true)]
	[Editor(typeof(Real_N10_10_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("Parameter for the color reducer. Non-integer values may create color discontinuities in repeaters. If this value is modified, the fluon is recolored instead of regenerated.")]
	public double S2 {
		get {
			if(!_S2.HasValue)
				_S2 = 1.0;
			return _S2.Value;
		}
		set {
			_S2 = value;
		}
	}

	[DefaultValue(ReducedColorKaleidoscopeMode.None)]
	[NotifyParentProperty(true)]
	[AutoRecolorOnConfigurationChange]
	[Description("The kaleidoscope for the reduced color. Useful for bitonal gradient palettes (with a tint mark). If this value is modified, the fluon is recolored instead of regenerated.")]
	public ReducedColorKaleidoscopeMode? Kaleidoscope { get; set; }

	/// <summary>
	/// The declared default of 1.0 matches the fallback of 1 that the getter stores.
	/// </summary>
	[DefaultValue(1.0)]
	[NotifyParentProperty(true)]
	[Editor(typeof(Integer_1_50_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("The frequency of the color reducer. Non-integer values may create color discontinuities, especially if input mirroring is active (for the high-range color reducer). If this value is modified, the fluon is recolored instead of regenerated.")]
	public double Frequency {
		get {
			if(!_Frequency.HasValue)
				_Frequency = 1;
			return _Frequency.Value;
		}
		set {
			// Zero and negative values throw before the assignment, so the earlier frequency is
			// kept.
			if(value <= 0)
				throw new ArgumentException("Frequency <= 0");
			_Frequency = value;
		}
	}

	[NotifyParentProperty(true)]
	[Editor(typeof(IntegerNullable_1_50_D1_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("The frequency of the color reducer, for unescaped pixels. Non-integer values may create color discontinuities, especially if input mirroring is active (for the high-range color reducer). If this value is modified, the fluon is recolored instead of regenerated.")]
	public double? UnescapedPixelsFrequency {
		// There is no fallback here: when this was never set, null comes back as is.
		get {
			return _UnescapedPixelsFrequency;
		}
		set {
			// Null passes the pattern and clears the value, while a present value of zero or less
			// throws; for example, -2 throws and 0.5 is stored.
			if(value is not null and <= 0)
				throw new ArgumentException("UnescapedPixelsFrequency <= 0");
			_UnescapedPixelsFrequency = value;
		}
	}

	[NotifyParentProperty(true)]
	[Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("The offset of the color reducer, for unescaped pixels. Only values within [0...1] are usable, but since only the fractional part of the result is used, this interval isn't enforced. A non-zero value may create color discontinuities, especially if input mirroring is active (for the high-range color reducer). If this value is modified, the fluon is recolored instead of regenerated.")]
	public double? UnescapedPixelsReducedColorOffset { get; set; }

	[DefaultValue(1.0)]
	[NotifyParentProperty(true)]
	[Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
	[AutoRecolorOnConfigurationChange]
	[Description("The coverage of the palette that a reduced color can have. If this value is modified, the fluon is recolored instead of regenerated.")]
	public double PaletteCoverage {
		get {
			if(!_PaletteCoverage.HasValue)
				_PaletteCoverage = 1;
			return _PaletteCoverage.Value;
		}
		set {
			// The allowed range is open at zero and closed at one: 0 and 1.2 throw, while 0.3 and
			// 1 are stored.
			if(value <= 0 || value > 1)
				throw new ArgumentException("PaletteCoverage <= 0 || PaletteCoverage > 1");
			_PaletteCoverage = value;
		}
	}

	public abstract string ScriptConfiguration { get; set; }

	public IColorReducerConfiguration Clone() {
		// MemberwiseClone copies the fields one by one, and the fields declared here are nullable
		// values and a string. Changing the copy's settings through these setters therefore leaves
		// the original alone, and fields still unset stay null in both objects.
		return (ColorReducerConfiguration)MemberwiseClone();
	}

	public override string ToString() {
		// The frequency is labelled P, and the kaleidoscope, coverage and unescaped-pixel settings
		// are left out. For example, an active "Linear" reducer with S1 0.5, S2 2 and frequency 3
		// gives "On | Linear | S1 0.5 | S2 2 | P 3".
		return $"{(IsActive ? "On" : "Off")} | {Name} | S1 {S1:0.#} | S2 {S2:0.#} | P {Frequency:0.#}";
	}
}
