/*
 * Re-exposes every tunable of the base bitonal gradient palette configuration so that a property
 * grid can edit it, attaching a slider editor and the recolor marker to each member. Every member
 * is an override of a nullable base property written as a plain auto-property, so this class never
 * checks, clamps or defaults a value, and each one starts as null. The attributes only add editing
 * metadata. Editor picks the slider type, NotifyParentProperty has the grid refresh the containing
 * entry after an edit, and AutoRecolorOnConfigurationChange tags the member. Clone copies the
 * whole object with MemberwiseClone and hands it back through the base interface.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Lanralor.Dependz.Configuration;
using Got.Libraries.PropertyGrid;

namespace Lanralor.Processing;

/// <summary>
/// Each override is an auto-property, so it gets its own backing field in this class. Any code that
/// reads or writes one of these members through its virtual accessor, base-class code included,
/// reaches the field declared here rather than the base accessor.
/// </summary>
public class BitonalGradientPaletteOverridingConfiguration : Lanralor.Dependz.BitonalGradientPaletteConfiguration
{   
    /// <summary>
    /// The Edges hue, saturation and lightness are int? values edited with
    /// IntegerNullable_0_10000_SliderPropertyEditor. That editor is the only range limit in play,
    /// since the setter accepts any int or null.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? EdgesHue { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? EdgesSaturation { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? EdgesLightness { get; set; }
    /// <summary>
    /// MarksCountPerTone is the one numeric member with no Editor attribute, so the grid falls back
    /// to its standard converter-based text entry for int?. Nothing here enforces a positive count,
    /// and the 4 named in the description is not assigned by this type, so the property stays null
    /// until set.
    /// </summary>
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("Only for the \"Proportional\" palette variant. The edges and the tint aren't included. The default value is 4. If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? MarksCountPerTone { get; set; }
    /// <summary>
    /// This is the first tone's inflection group. Start and End are doubles on
    /// RealNullable_0_1_SliderPropertyEditor, MidX and MidY share one editor type, and ShadowsPower
    /// and HighlightsPower share another. The second tone's group repeats this layout member for
    /// member.
    /// </summary>
    [Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("The default tone inflection start for the first tone is 0.05. If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1Start { get; set; }
    /// <summary>
    /// The 0.05 and 0.45 quoted in these two descriptions are display text only. A reader of
    /// ToneInflection1Start or ToneInflection1End gets null until something assigns a value.
    /// </summary>
    [Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("The default tone inflection end for the first tone is 0.45. If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1End { get; set; }
    /// <summary>
    /// All sixteen MidX and MidY members in this class, across inflection, hue, saturation and
    /// lightness for both tones, use RealNullable_001_099_D050_SliderPropertyEditor. Swapping that
    /// editor type therefore changes how every one of them is edited.
    /// </summary>
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1MidY { get; set; }
    /// <summary>
    /// All sixteen ShadowsPower and HighlightsPower members share
    /// RealNullable_N0999_0999_SliderPropertyEditor, eight channel groups times two. As with the
    /// midpoints, one editor type governs them all.
    /// </summary>
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection1HighlightsPower { get; set; }
    /// <summary>
    /// The second tone's inflection group uses the same editor types as the first. Its descriptions
    /// give no default values, and its fields are separate from the first tone's, so editing one
    /// tone never moves the other.
    /// </summary>
    [Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("The tone inflection start for the second tone. If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2Start { get; set; }
    [Editor(typeof(RealNullable_0_1_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("The tone inflection end for the second tone. If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2End { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneInflection2HighlightsPower { get; set; }
    /// <summary>
    /// Each tone's hue channel has an integer base hue and an integer EndShift, both on
    /// IntegerNullable_0_10000_SliderPropertyEditor, followed by the shared midpoint and power
    /// members.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneHue1 { get; set; }
    /// <summary>
    /// ToneHue1EndShift is stored apart from ToneHue1 and uses the same slider type. This class
    /// never combines the two, so any relation between base hue and shift is up to the code that
    /// reads them.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneHue1EndShift { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue1MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue1MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue1ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue1HighlightsPower { get; set; }
    /// <summary>
    /// The second tone's hue group matches the first in types and editors.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneHue2 { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneHue2EndShift { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue2MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue2MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue2ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneHue2HighlightsPower { get; set; }
    /// <summary>
    /// Saturation differs from hue and lightness. Each tone has a single integer value, with no
    /// EndShift and no Start/End pair, before the same four double members.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneSaturation1 { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation1MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation1MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation1ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation1HighlightsPower { get; set; }
    /// <summary>
    /// The second tone's saturation group follows the first exactly: one integer value, then MidX,
    /// MidY, ShadowsPower and HighlightsPower.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneSaturation2 { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation2MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation2MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation2ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneSaturation2HighlightsPower { get; set; }
    /// <summary>
    /// Lightness has an integer Start and End per tone, both on the integer slider. Inflection also
    /// has endpoint pairs, but those are doubles on the 0_1 slider, while these are ints on the
    /// 0_10000 one.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneLightness1Start { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneLightness1End { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness1MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness1MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness1ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness1HighlightsPower { get; set; }
    /// <summary>
    /// The second tone's lightness group has the same layout and editors as the first.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneLightness2Start { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? ToneLightness2End { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness2MidX { get; set; }
    [Editor(typeof(RealNullable_001_099_D050_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness2MidY { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness2ShadowsPower { get; set; }
    [Editor(typeof(RealNullable_N0999_0999_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override double? ToneLightness2HighlightsPower { get; set; }
    /// <summary>
    /// UseTint is the only member with neither Editor nor NotifyParentProperty. The grid edits the
    /// bool? with its default handling, and changes to it don't ask the grid to refresh the parent
    /// entry. DefaultValue(false) only feeds the grid's reset and changed-value display. It does
    /// not initialize the property, which starts as null, and null does not equal false.
    /// </summary>
    [DefaultValue(false)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this is true, the tint is used, else it's ignored.")]
    public override bool? UseTint { get; set; }
    /// <summary>
    /// Tint hue, saturation and lightness mirror the Edges trio in type and editor. This class does
    /// not consult UseTint when these are read or written, so they keep their values whether the
    /// tint is on or off.
    /// </summary>
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? TintHue { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? TintSaturation { get; set; }
    [Editor(typeof(IntegerNullable_0_10000_SliderPropertyEditor), typeof(UITypeEditor))]
    [NotifyParentProperty(true)]
    [AutoRecolorOnConfigurationChange]
    [Description("If this value is modified, the fluon is recolored instead of regenerated.")]
    public override int? TintLightness { get; set; }
    /// <summary>
    /// MemberwiseClone makes a shallow copy of every field of the object, base-class fields
    /// included. Every field declared in this class backs a nullable value type, so the copy's
    /// values for these members change independently of the original's. The result is cast to this
    /// class and returned as the base interface.
    /// </summary>
    public override Lanralor.Dependz.IBitonalGradientPaletteConfiguration Clone() =>
        (BitonalGradientPaletteOverridingConfiguration)this.MemberwiseClone();
}
