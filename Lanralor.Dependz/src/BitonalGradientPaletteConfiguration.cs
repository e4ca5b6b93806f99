/*
 * Holds the nullable settings of a two-tone gradient palette: edge colour, marks per tone, two
 * inflection curves, per-tone hue, saturation and lightness curves, and an optional tint. A null
 * property means the value is unset, and Validate lets nulls pass because a lifted comparison with
 * null is false. Override merges this instance with another one into a new instance through the
 * Override extension, and InitializeDefault sets each stored property in place, with
 * GetInitializedDefault wrapping it for a fresh object. MakeMonotonal rewrites tone 2 from tone 1,
 * mirroring the inflection start and end. Computed members marked JsonIgnore are left out of JSON
 * and hidden from property browsers.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Each stored setting is a virtual nullable auto-property, so any of them can be left unset
    /// and a subclass can override any of them.
    /// </summary>
    public class BitonalGradientPaletteConfiguration : IBitonalGradientPaletteConfiguration
    {
        // ----------------------------------------------------------- CONSTANTS

        public const int MarksCountPerToneMax = 20;
        /// <summary>
        /// InitializeDefault assigns this value to MarksCountPerTone, and Validate accepts 1
        /// through MarksCountPerToneMax, 20, inclusive.
        /// </summary>
        public const int MarksCountPerToneDef = 4;

        /// <summary>
        /// Default for every MidX and MidY; 0.5 lies inside the open range from -1 to 1 that
        /// Validate enforces for them.
        /// </summary>
        public const double MidPoint = 0.5;

        // -------------------------------------------------------- LAYER SAMPLE

        public virtual int? EdgesHue { get; set; }

        /// <summary>
        /// Edge colour components, like EdgesHue above, must lie from 0 to 10000 inclusive when
        /// set; EdgesHue is also the first choice of the two derived edge-hue fallbacks below.
        /// </summary>
        public virtual int? EdgesSaturation { get; set; }

        public virtual int? EdgesLightness { get; set; }

        /// <summary>
        /// Validate accepts 1 through 20 here; null passes the check, and InitializeDefault puts 4.
        /// </summary>
        public virtual int? MarksCountPerTone { get; set; }

        // -------------------------------------------------------- LAYER MATERIAL

        public virtual double? ToneInflection1Start { get; set; }

        /// <summary>
        /// Start and End of each inflection are checked in the closed range 0 to 1, so both 0 and 1
        /// pass. Only Start drives HasEdge1 and HasEdge2, and MakeMonotonal mirrors tone 1's Start
        /// and End onto tone 2 as 1 minus each value.
        /// </summary>
        public virtual double? ToneInflection1End { get; set; }

        /// <summary>
        /// MidX, MidY and the two powers of each curve must lie strictly between -1 and 1, so
        /// exactly -1 or 1 throws; InitializeDefault sets them to 0.5, 0.5, 0 and 0.
        /// </summary>
        public virtual double? ToneInflection1MidX { get; set; }

        public virtual double? ToneInflection1MidY { get; set; }

        public virtual double? ToneInflection1ShadowsPower { get; set; }

        public virtual double? ToneInflection1HighlightsPower { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneInflection2Start { get; set; }

        public virtual double? ToneInflection2End { get; set; }

        public virtual double? ToneInflection2MidX { get; set; }

        public virtual double? ToneInflection2MidY { get; set; }

        public virtual double? ToneInflection2ShadowsPower { get; set; }

        public virtual double? ToneInflection2HighlightsPower { get; set; }

        // ------------------------------------------------------ TONE HUES

        public virtual int? ToneHue1 { get; set; }

        /// <summary>
        /// Added to ToneHue1 by TintHueOrToneHue1OrToneHue2 when TintHue is unset. Unlike the hues,
        /// the end shifts get no range check in Validate, so negative values or values above 10000
        /// pass.
        /// </summary>
        public virtual int? ToneHue1EndShift { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneHue1MidX { get; set; }

        public virtual double? ToneHue1MidY { get; set; }

        public virtual double? ToneHue1ShadowsPower { get; set; }

        public virtual double? ToneHue1HighlightsPower { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual int? ToneHue2 { get; set; }

        /// <summary>
        /// MakeMonotonal overwrites this with ToneHue1EndShift while setting ToneHue2 itself to
        /// null.
        /// </summary>
        public virtual int? ToneHue2EndShift { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneHue2MidX { get; set; }

        public virtual double? ToneHue2MidY { get; set; }

        public virtual double? ToneHue2ShadowsPower { get; set; }

        public virtual double? ToneHue2HighlightsPower { get; set; }

        // ------------------------------------------------------  TONE SATURATIONS

        public virtual int? ToneSaturation1 { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneSaturation1MidX { get; set; }

        public virtual double? ToneSaturation1MidY { get; set; }

        public virtual double? ToneSaturation1ShadowsPower { get; set; }

        public virtual double? ToneSaturation1HighlightsPower { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual int? ToneSaturation2 { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneSaturation2MidX { get; set; }

        public virtual double? ToneSaturation2MidY { get; set; }

        public virtual double? ToneSaturation2ShadowsPower { get; set; }

        public virtual double? ToneSaturation2HighlightsPower { get; set; }

        // ------------------------------------------------------  TONE LIGHTNESSES

        public virtual int? ToneLightness1Start { get; set; }

        /// <summary>
        /// Lightness start and end are integers in 0 to 10000, unlike the inflection start and end,
        /// which are fractions in 0 to 1.
        /// </summary>
        public virtual int? ToneLightness1End { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneLightness1MidX { get; set; }

        public virtual double? ToneLightness1MidY { get; set; }

        public virtual double? ToneLightness1ShadowsPower { get; set; }

        public virtual double? ToneLightness1HighlightsPower { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual int? ToneLightness2Start { get; set; }

        public virtual int? ToneLightness2End { get; set; }

        // ––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––––

        public virtual double? ToneLightness2MidX { get; set; }

        public virtual double? ToneLightness2MidY { get; set; }

        public virtual double? ToneLightness2ShadowsPower { get; set; }

        public virtual double? ToneLightness2HighlightsPower { get; set; }

        // -------------------------------------------------------- TINT

        public virtual bool? UseTint { get; set; }

        /// <summary>
        /// Tint components are range checked like the other colour values, while UseTint has no
        /// check. MakeMonotonal clears TintHue to null, which makes TintHueOrToneHue1OrToneHue2
        /// fall back to the tone hues.
        /// </summary>
        public virtual int? TintHue { get; set; }

        public virtual int? TintSaturation { get; set; }

        public virtual int? TintLightness { get; set; }

        /// <summary>
        /// True when ToneInflection1Start is unset or above 0: null gives true, 0 gives false, 0.2
        /// gives true. After InitializeDefault the start is null, so both HasEdge1 and HasEdge2
        /// read true.
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public bool HasEdge1
        {
            // The negated type pattern short-circuits: a null start makes the whole expression
            // true and the comparison is never evaluated.
            get => !(ToneInflection1Start is double start) || start > default(double);
        }

        /// <summary>
        /// Counterpart of HasEdge1 at the other end: true when ToneInflection2Start is unset or
        /// below 1. With a tone 1 start of 0.2, MakeMonotonal sets this start to 0.8 and both
        /// properties read true; a tone 1 start of 0 becomes 1 here, and both read false.
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public bool HasEdge2
        {
            get => !(ToneInflection2Start is double start) || start < 1;
        }

        // -------------------------------------------------- DERIVE

        [JsonIgnore]
        [Browsable(false)]
        public int? EdgesHueOrToneHue1OrToneHue2
        {
            // First non-null of EdgesHue, ToneHue1 and ToneHue2, or null if all three are unset;
            // for example EdgesHue null, ToneHue1 null and ToneHue2 7000 yields 7000.
            get => EdgesHue ?? ToneHue1 ?? ToneHue2;
        }

        [JsonIgnore]
        [Browsable(false)]
        public int? EdgesHueOrToneHue2OrToneHue1
        {
            // Same chain with the tone hues swapped, so when EdgesHue is null and both hues are
            // set, ToneHue2 wins here while ToneHue1 wins in the property above.
            get => EdgesHue ?? ToneHue2 ?? ToneHue1;
        }

        [JsonIgnore]
        [Browsable(false)]
        public int? TintHueOrToneHue1OrToneHue2
        {
            // Prefers TintHue; otherwise ToneHue1 plus ToneHue1EndShift, then ToneHue2 plus
            // ToneHue2EndShift, with a missing shift counted as 0, else null. Example: TintHue
            // null, ToneHue1 3000 and shift 500 give 3500; ToneHue1 null, ToneHue2 9800 and shift
            // 500 give 10300, because the sum is neither wrapped nor clamped to the 0 to 10000
            // range Validate uses.
            get => TintHue ?? (ToneHue1 is int toneHue1 ? toneHue1 + (ToneHue1EndShift ?? default)
                : ToneHue2 is int toneHue2 ? toneHue2 + (ToneHue2EndShift ?? default)
                : default(int?));
        }

        [JsonIgnore]
        [Browsable(false)]
        public int BrightStandardValue => 10000;

        [JsonIgnore]
        [Browsable(false)]
        public int BrightHalfStandardValue => BrightStandardValue / 2;

        /// <summary>
        /// Static shortcut that creates an instance and applies InitializeDefault; since
        /// InitializeDefault returns this, the result is that new object.
        /// </summary>
        public static IBitonalGradientPaletteConfiguration GetInitializedDefault()
        {
            return new BitonalGradientPaletteConfiguration().InitializeDefault();
        }

        /// <summary>
        /// MemberwiseClone copies each backing field, and the fields declared here all hold
        /// nullable value types, so the copy's settings change independently of the source. It
        /// keeps the runtime type, so the cast also succeeds for a subclass.
        /// </summary>
        public virtual IBitonalGradientPaletteConfiguration Clone()
        {
            return (BitonalGradientPaletteConfiguration)MemberwiseClone();
        }

        /// <summary>
        /// Checks each set property against its range in declaration order and throws
        /// ArgumentException for the first one out of range, with the failing condition as the
        /// message. An unset property passes because a lifted comparison with null is false: with
        /// EdgesHue null, both EdgesHue &lt; 0 and EdgesHue &gt; max are false. The end shifts and
        /// UseTint are not checked, nor is any relation between two properties, such as Start
        /// against End.
        /// </summary>
        public void Validate()
        {
            // Inclusive upper bound for integer colour and lightness values: 10000 passes, 10001
            // throws.
            var max = 10000;

            if (EdgesHue < default(int) || EdgesHue > max) throw new ArgumentException("EdgesHue < 0 || EdgesHue > max");
            if (EdgesSaturation < default(int) || EdgesSaturation > max) throw new ArgumentException("EdgesSaturation < 0 || EdgesSaturation > max");
            if (EdgesLightness < default(int) || EdgesLightness > max) throw new ArgumentException("EdgesLightness < 0 || EdgesLightness > max");

            // MarksCountPerTone 0 or 21 throws; 1 and 20 pass.
            if (MarksCountPerTone < 1 || MarksCountPerTone > MarksCountPerToneMax) throw new ArgumentException("MarksCountPerTone < 1 || MarksCountPerTone > MarksCountPerToneMax");

            // Inflection start and end use a closed range, so 0 and 1 both pass here.
            if (ToneInflection1Start < default(double) || ToneInflection1Start > 1) throw new ArgumentException("ToneInflection1Start < 0 || ToneInflection1Start > 1");
            if (ToneInflection1End < default(double) || ToneInflection1End > 1) throw new ArgumentException("ToneInflection1End < 0 || ToneInflection1End > 1");
            // Curve shape values use an open range: -0.99 and 0.99 pass, -1 and 1 throw.
            if (ToneInflection1MidX <= -1 || ToneInflection1MidX >= 1) throw new ArgumentException("ToneInflection1MidX <= -1 || ToneInflection1MidX >= 1");
            if (ToneInflection1MidY <= -1 || ToneInflection1MidY >= 1) throw new ArgumentException("ToneInflection1MidY <= -1 || ToneInflection1MidY >= 1");
            if (ToneInflection1ShadowsPower <= -1 || ToneInflection1ShadowsPower >= 1) throw new ArgumentException("ToneInflection1ShadowsPower <= -1 || ToneInflection1ShadowsPower >= 1");
            if (ToneInflection1HighlightsPower <= -1 || ToneInflection1HighlightsPower >= 1) throw new ArgumentException("ToneInflection1HighlightsPower <= -1 || ToneInflection1HighlightsPower >= 1");

            if (ToneInflection2Start < default(double) || ToneInflection2Start > 1) throw new ArgumentException("ToneInflection2Start < 0 || ToneInflection2Start > 1");
            if (ToneInflection2End < default(double) || ToneInflection2End > 1) throw new ArgumentException("ToneInflection2End < 0 || ToneInflection2End > 1");
            if (ToneInflection2MidX <= -1 || ToneInflection2MidX >= 1) throw new ArgumentException("ToneInflection2MidX <= -1 || ToneInflection2MidX >= 1");
            if (ToneInflection2MidY <= -1 || ToneInflection2MidY >= 1) throw new ArgumentException("ToneInflection2MidY <= -1 || ToneInflection2MidY >= 1");
            if (ToneInflection2ShadowsPower <= -1 || ToneInflection2ShadowsPower >= 1) throw new ArgumentException("ToneInflection2ShadowsPower <= -1 || ToneInflection2ShadowsPower >= 1");
            if (ToneInflection2HighlightsPower <= -1 || ToneInflection2HighlightsPower >= 1) throw new ArgumentException("ToneInflection2HighlightsPower <= -1 || ToneInflection2HighlightsPower >= 1");

            // Only the base hue is checked; ToneHue1EndShift is added to it elsewhere without a
            // check.
            if (ToneHue1 < default(int) || ToneHue1 > max) throw new ArgumentException("ToneHue1 < 0 || ToneHue1 > max");
            if (ToneHue1MidX <= -1 || ToneHue1MidX >= 1) throw new ArgumentException("ToneHue1MidX <= -1 || ToneHue1MidX >= 1");
            if (ToneHue1MidY <= -1 || ToneHue1MidY >= 1) throw new ArgumentException("ToneHue1MidY <= -1 || ToneHue1MidY >= 1");
            if (ToneHue1ShadowsPower <= -1 || ToneHue1ShadowsPower >= 1) throw new ArgumentException("ToneHue1ShadowsPower <= -1 || ToneHue1ShadowsPower >= 1");
            if (ToneHue1HighlightsPower <= -1 || ToneHue1HighlightsPower >= 1) throw new ArgumentException("ToneHue1HighlightsPower <= -1 || ToneHue1HighlightsPower >= 1");

            if (ToneHue2 < default(int) || ToneHue2 > max) throw new ArgumentException("ToneHue2 < 0 || ToneHue2 > max");
            if (ToneHue2MidX <= -1 || ToneHue2MidX >= 1) throw new ArgumentException("ToneHue2MidX <= -1 || ToneHue2MidX >= 1");
            if (ToneHue2MidY <= -1 || ToneHue2MidY >= 1) throw new ArgumentException("ToneHue2MidY <= -1 || ToneHue2MidY >= 1");
            if (ToneHue2ShadowsPower <= -1 || ToneHue2ShadowsPower >= 1) throw new ArgumentException("ToneHue2ShadowsPower <= -1 || ToneHue2ShadowsPower >= 1");
            if (ToneHue2HighlightsPower <= -1 || ToneHue2HighlightsPower >= 1) throw new ArgumentException("ToneHue2HighlightsPower <= -1 || ToneHue2HighlightsPower >= 1");

            if (ToneSaturation1 < default(int) || ToneSaturation1 > max) throw new ArgumentException("ToneSaturation1 < 0 || ToneSaturation1 > max");
            if (ToneSaturation1MidX <= -1 || ToneSaturation1MidX >= 1) throw new ArgumentException("ToneSaturation1MidX <= -1 || ToneSaturation1MidX >= 1");
            if (ToneSaturation1MidY <= -1 || ToneSaturation1MidY >= 1) throw new ArgumentException("ToneSaturation1MidY <= -1 || ToneSaturation1MidY >= 1");
            if (ToneSaturation1ShadowsPower <= -1 || ToneSaturation1ShadowsPower >= 1) throw new ArgumentException("ToneSaturation1ShadowsPower <= -1 || ToneSaturation1ShadowsPower >= 1");
            if (ToneSaturation1HighlightsPower <= -1 || ToneSaturation1HighlightsPower >= 1) throw new ArgumentException("ToneSaturation1HighlightsPower <= -1 || ToneSaturation1HighlightsPower >= 1");

            if (ToneSaturation2 < default(int) || ToneSaturation2 > max) throw new ArgumentException("ToneSaturation2 < 0 || ToneSaturation2 > max");
            if (ToneSaturation2MidX <= -1 || ToneSaturation2MidX >= 1) throw new ArgumentException("ToneSaturation2MidX <= -1 || ToneSaturation2MidX >= 1");
            if (ToneSaturation2MidY <= -1 || ToneSaturation2MidY >= 1) throw new ArgumentException("ToneSaturation2MidY <= -1 || ToneSaturation2MidY >= 1");
            if (ToneSaturation2ShadowsPower <= -1 || ToneSaturation2ShadowsPower >= 1) throw new ArgumentException("ToneSaturation2ShadowsPower <= -1 || ToneSaturation2ShadowsPower >= 1");
            if (ToneSaturation2HighlightsPower <= -1 || ToneSaturation2HighlightsPower >= 1) throw new ArgumentException("ToneSaturation2HighlightsPower <= -1 || ToneSaturation2HighlightsPower >= 1");

            if (ToneLightness1Start < default(int) || ToneLightness1Start > max) throw new ArgumentException("ToneLightness1Start < 0 || ToneLightness1Start > max");
            if (ToneLightness1End < default(int) || ToneLightness1End > max) throw new ArgumentException("ToneLightness1End < 0 || ToneLightness1End > max");
            if (ToneLightness1MidX <= -1 || ToneLightness1MidX >= 1) throw new ArgumentException("ToneLightness1MidX <= -1 || ToneLightness1MidX >= 1");
            if (ToneLightness1MidY <= -1 || ToneLightness1MidY >= 1) throw new ArgumentException("ToneLightness1MidY <= -1 || ToneLightness1MidY >= 1");
            if (ToneLightness1ShadowsPower <= -1 || ToneLightness1ShadowsPower >= 1) throw new ArgumentException("ToneLightness1ShadowsPower <= -1 || ToneLightness1ShadowsPower >= 1");
            if (ToneLightness1HighlightsPower <= -1 || ToneLightness1HighlightsPower >= 1) throw new ArgumentException("ToneLightness1HighlightsPower <= -1 || ToneLightness1HighlightsPower >= 1");

            if (ToneLightness2Start < default(int) || ToneLightness2Start > max) throw new ArgumentException("ToneLightness2Start < 0 || ToneLightness2Start > max");
            if (ToneLightness2End < default(int) || ToneLightness2End > max) throw new ArgumentException("ToneLightness2End < 0 || ToneLightness2End > max");
            if (ToneLightness2MidX <= -1 || ToneLightness2MidX >= 1) throw new ArgumentException("ToneLightness2MidX <= -1 || ToneLightness2MidX >= 1");
            if (ToneLightness2MidY <= -1 || ToneLightness2MidY >= 1) throw new ArgumentException("ToneLightness2MidY <= -1 || ToneLightness2MidY >= 1");
            if (ToneLightness2ShadowsPower <= -1 || ToneLightness2ShadowsPower >= 1) throw new ArgumentException("ToneLightness2ShadowsPower <= -1 || ToneLightness2ShadowsPower >= 1");
            if (ToneLightness2HighlightsPower <= -1 || ToneLightness2HighlightsPower >= 1) throw new ArgumentException("ToneLightness2HighlightsPower <= -1 || ToneLightness2HighlightsPower >= 1");

            // UseTint, a bool?, has no check; only the three tint numbers are ranged.
            if (TintHue < default(int) || TintHue > max) throw new ArgumentException("TintHue < 0 || TintHue > max");
            if (TintSaturation < default(int) || TintSaturation > max) throw new ArgumentException("TintSaturation < 0 || TintSaturation > max");
            if (TintLightness < default(int) || TintLightness > max) throw new ArgumentException("TintLightness < 0 || TintLightness > max");
        }

        /// <summary>
        /// Sets each stored property in place and returns this, so calls can be chained. The
        /// default literal on an int?, double? or bool? property is null, not 0, so the edge, hue,
        /// saturation, lightness and tint values and the inflection start and end all end up unset.
        /// MarksCountPerTone becomes 4, each MidX and MidY 0.5, each power 0 and UseTint true, and
        /// this state passes Validate.
        /// </summary>
        public IBitonalGradientPaletteConfiguration InitializeDefault()
        {
            // The target-typed default for int? is null, so EdgesHue is unset rather than 0, and
            // the edge-hue fallbacks go on to the tone hues, which are also null after this
            // method.
            EdgesHue = default;
            EdgesSaturation = default;
            EdgesLightness = default;

            MarksCountPerTone = MarksCountPerToneDef;

            // Null here, so HasEdge1 and HasEdge2 both read true after defaults.
            ToneInflection1Start = default;
            ToneInflection1End = default;

            ToneInflection1MidX = MidPoint;
            ToneInflection1MidY = MidPoint;

            // The powers get an explicit 0.0, a real zero, unlike the nulls from default above.
            ToneInflection1ShadowsPower = 0.0;
            ToneInflection1HighlightsPower = 0.0;

            ToneInflection2Start = default;
            ToneInflection2End = default;

            ToneInflection2MidX = MidPoint;
            ToneInflection2MidY = MidPoint;

            ToneInflection2ShadowsPower = 0.0;
            ToneInflection2HighlightsPower = 0.0;

            ToneHue1 = default;
            ToneHue1EndShift = default;

            ToneHue1MidX = MidPoint;
            ToneHue1MidY = MidPoint;

            ToneHue1ShadowsPower = 0.0;
            ToneHue1HighlightsPower = 0.0;

            ToneHue2 = default;
            ToneHue2EndShift = default;

            ToneHue2MidX = MidPoint;
            ToneHue2MidY = MidPoint;

            ToneHue2ShadowsPower = 0.0;
            ToneHue2HighlightsPower = 0.0;

            ToneSaturation1 = default;

            ToneSaturation1MidX = MidPoint;
            ToneSaturation1MidY = MidPoint;

            ToneSaturation1ShadowsPower = 0.0;
            ToneSaturation1HighlightsPower = 0.0;

            ToneSaturation2 = default;

            ToneSaturation2MidX = MidPoint;
            ToneSaturation2MidY = MidPoint;

            ToneSaturation2ShadowsPower = 0.0;
            ToneSaturation2HighlightsPower = 0.0;

            ToneLightness1Start = default;
            ToneLightness1End = default;

            ToneLightness1MidX = MidPoint;
            ToneLightness1MidY = MidPoint;

            ToneLightness1ShadowsPower = 0.0;
            ToneLightness1HighlightsPower = 0.0;

            ToneLightness2Start = default;
            ToneLightness2End = default;

            ToneLightness2MidX = MidPoint;
            ToneLightness2MidY = MidPoint;

            ToneLightness2ShadowsPower = 0.0;
            ToneLightness2HighlightsPower = 0.0;

            // The tint switch is the only property given a non-null boolean by default.
            UseTint = true;

            TintHue = default;
            TintSaturation = default;
            TintLightness = default;

            return this;
        }

        /// <summary>
        /// Builds a new instance and makes no assignment to this one. Each stored property is
        /// passed through the Override extension, with this instance's value as the receiver and
        /// the argument's matching value as the parameter. Derived JsonIgnore members are not set,
        /// because they are computed from the stored ones. A null argument throws
        /// NullReferenceException on the first property read. The result is a plain
        /// BitonalGradientPaletteConfiguration even when either input is a subclass.
        /// </summary>
        public IBitonalGradientPaletteConfiguration Override(IBitonalGradientPaletteConfiguration overridingConfiguration)
        {
            return new BitonalGradientPaletteConfiguration
            {
                EdgesHue = EdgesHue.Override(overridingConfiguration.EdgesHue),
                EdgesSaturation = EdgesSaturation.Override(overridingConfiguration.EdgesSaturation),
                EdgesLightness = EdgesLightness.Override(overridingConfiguration.EdgesLightness),
                MarksCountPerTone = MarksCountPerTone.Override(overridingConfiguration.MarksCountPerTone),

                ToneInflection1Start = ToneInflection1Start.Override(overridingConfiguration.ToneInflection1Start),
                ToneInflection1End = ToneInflection1End.Override(overridingConfiguration.ToneInflection1End),
                ToneInflection1MidX = ToneInflection1MidX.Override(overridingConfiguration.ToneInflection1MidX),
                ToneInflection1MidY = ToneInflection1MidY.Override(overridingConfiguration.ToneInflection1MidY),
                ToneInflection1ShadowsPower = ToneInflection1ShadowsPower.Override(overridingConfiguration.ToneInflection1ShadowsPower),
                ToneInflection1HighlightsPower = ToneInflection1HighlightsPower.Override(overridingConfiguration.ToneInflection1HighlightsPower),

                ToneInflection2Start = ToneInflection2Start.Override(overridingConfiguration.ToneInflection2Start),
                ToneInflection2End = ToneInflection2End.Override(overridingConfiguration.ToneInflection2End),
                ToneInflection2MidX = ToneInflection2MidX.Override(overridingConfiguration.ToneInflection2MidX),
                ToneInflection2MidY = ToneInflection2MidY.Override(overridingConfiguration.ToneInflection2MidY),
                ToneInflection2ShadowsPower = ToneInflection2ShadowsPower.Override(overridingConfiguration.ToneInflection2ShadowsPower),
                ToneInflection2HighlightsPower = ToneInflection2HighlightsPower.Override(overridingConfiguration.ToneInflection2HighlightsPower),

                ToneHue1 = ToneHue1.Override(overridingConfiguration.ToneHue1),
                ToneHue1EndShift = ToneHue1EndShift.Override(overridingConfiguration.ToneHue1EndShift),
                ToneHue1MidX = ToneHue1MidX.Override(overridingConfiguration.ToneHue1MidX),
                ToneHue1MidY = ToneHue1MidY.Override(overridingConfiguration.ToneHue1MidY),
                ToneHue1ShadowsPower = ToneHue1ShadowsPower.Override(overridingConfiguration.ToneHue1ShadowsPower),
                ToneHue1HighlightsPower = ToneHue1HighlightsPower.Override(overridingConfiguration.ToneHue1HighlightsPower),

                ToneHue2 = ToneHue2.Override(overridingConfiguration.ToneHue2),
                ToneHue2EndShift = ToneHue2EndShift.Override(overridingConfiguration.ToneHue2EndShift),
                ToneHue2MidX = ToneHue2MidX.Override(overridingConfiguration.ToneHue2MidX),
                ToneHue2MidY = ToneHue2MidY.Override(overridingConfiguration.ToneHue2MidY),
                ToneHue2ShadowsPower = ToneHue2ShadowsPower.Override(overridingConfiguration.ToneHue2ShadowsPower),
                ToneHue2HighlightsPower = ToneHue2HighlightsPower.Override(overridingConfiguration.ToneHue2HighlightsPower),

                ToneSaturation1 = ToneSaturation1.Override(overridingConfiguration.ToneSaturation1),
                ToneSaturation1MidX = ToneSaturation1MidX.Override(overridingConfiguration.ToneSaturation1MidX),
                ToneSaturation1MidY = ToneSaturation1MidY.Override(overridingConfiguration.ToneSaturation1MidY),
                ToneSaturation1ShadowsPower = ToneSaturation1ShadowsPower.Override(overridingConfiguration.ToneSaturation1ShadowsPower),
                ToneSaturation1HighlightsPower = ToneSaturation1HighlightsPower.Override(overridingConfiguration.ToneSaturation1HighlightsPower),

                ToneSaturation2 = ToneSaturation2.Override(overridingConfiguration.ToneSaturation2),
                ToneSaturation2MidX = ToneSaturation2MidX.Override(overridingConfiguration.ToneSaturation2MidX),
                ToneSaturation2MidY = ToneSaturation2MidY.Override(overridingConfiguration.ToneSaturation2MidY),
                ToneSaturation2ShadowsPower = ToneSaturation2ShadowsPower.Override(overridingConfiguration.ToneSaturation2ShadowsPower),
                ToneSaturation2HighlightsPower = ToneSaturation2HighlightsPower.Override(overridingConfiguration.ToneSaturation2HighlightsPower),

                ToneLightness1Start = ToneLightness1Start.Override(overridingConfiguration.ToneLightness1Start),
                ToneLightness1End = ToneLightness1End.Override(overridingConfiguration.ToneLightness1End),
                ToneLightness1MidX = ToneLightness1MidX.Override(overridingConfiguration.ToneLightness1MidX),
                ToneLightness1MidY = ToneLightness1MidY.Override(overridingConfiguration.ToneLightness1MidY),
                ToneLightness1ShadowsPower = ToneLightness1ShadowsPower.Override(overridingConfiguration.ToneLightness1ShadowsPower),
                ToneLightness1HighlightsPower = ToneLightness1HighlightsPower.Override(overridingConfiguration.ToneLightness1HighlightsPower),

                ToneLightness2Start = ToneLightness2Start.Override(overridingConfiguration.ToneLightness2Start),
                ToneLightness2End = ToneLightness2End.Override(overridingConfiguration.ToneLightness2End),
                ToneLightness2MidX = ToneLightness2MidX.Override(overridingConfiguration.ToneLightness2MidX),
                ToneLightness2MidY = ToneLightness2MidY.Override(overridingConfiguration.ToneLightness2MidY),
                ToneLightness2ShadowsPower = ToneLightness2ShadowsPower.Override(overridingConfiguration.ToneLightness2ShadowsPower),
                ToneLightness2HighlightsPower = ToneLightness2HighlightsPower.Override(overridingConfiguration.ToneLightness2HighlightsPower),

                UseTint = UseTint.Override(overridingConfiguration.UseTint),
                TintHue = TintHue.Override(overridingConfiguration.TintHue),
                TintSaturation = TintSaturation.Override(overridingConfiguration.TintSaturation),
                TintLightness = TintLightness.Override(overridingConfiguration.TintLightness)
            };
        }

        /// <summary>
        /// Rewrites tone 2 from tone 1 in place: inflection start and end are mirrored, the other
        /// inflection, hue, saturation and lightness settings are copied, and TintHue and ToneHue2
        /// are cleared to null. Tone 1, the edge values, MarksCountPerTone, UseTint and the tint
        /// saturation and lightness stay as they are, and Validate is not called.
        /// </summary>
        public void MakeMonotonal()
        {
            // With TintHue null, TintHueOrToneHue1OrToneHue2 uses ToneHue1 plus its shift, or null
            // when ToneHue1 is unset.
            TintHue = default;

            // Mirrored as 1 minus the value, which keeps the result in 0 to 1: a start of 0.2
            // becomes 0.8, the same distance from 1 as tone 1's start is from 0. When tone 1's
            // start or end is null, tone 2's value keeps what it held before instead of becoming
            // null.
            if (ToneInflection1Start is double starting) ToneInflection2Start = 1 - starting;
            if (ToneInflection1End is double ending) ToneInflection2End = 1 - ending;
            ToneInflection2MidX = ToneInflection1MidX;
            ToneInflection2MidY = ToneInflection1MidY;
            ToneInflection2ShadowsPower = ToneInflection1ShadowsPower;
            ToneInflection2HighlightsPower = ToneInflection1HighlightsPower;

            // ToneHue2 becomes null while ToneHue2EndShift takes tone 1's shift, so among the tone
            // hues the derived hue properties can now draw only on ToneHue1.
            ToneHue2 = default;
            ToneHue2EndShift = ToneHue1EndShift;
            ToneHue2MidX = ToneHue1MidX;
            ToneHue2MidY = ToneHue1MidY;
            ToneHue2ShadowsPower = ToneHue1ShadowsPower;
            ToneHue2HighlightsPower = ToneHue1HighlightsPower;

            // Saturation is copied directly, not mirrored.
            ToneSaturation2 = ToneSaturation1;
            ToneSaturation2MidX = ToneSaturation1MidX;
            ToneSaturation2MidY = ToneSaturation1MidY;
            ToneSaturation2ShadowsPower = ToneSaturation1ShadowsPower;
            ToneSaturation2HighlightsPower = ToneSaturation1HighlightsPower;

            // Lightness start and end are copied as they are, unlike the inflection start and end
            // above, so both tones run over the same lightness span.
            ToneLightness2Start = ToneLightness1Start;
            ToneLightness2End = ToneLightness1End;
            ToneLightness2MidX = ToneLightness1MidX;
            ToneLightness2MidY = ToneLightness1MidY;
            ToneLightness2ShadowsPower = ToneLightness1ShadowsPower;
            ToneLightness2HighlightsPower = ToneLightness1HighlightsPower;
        }

        /// <summary>
        /// Short summary of the two tone hues and the tint values; an unset value interpolates as
        /// empty text, so with only ToneHue2 set at 7000 the text begins with H1 followed by two
        /// spaces, then | H2 7000.
        /// </summary>
        public override string ToString()
        {
            return $"H1 {ToneHue1} | H2 {ToneHue2} | TiH {TintHue} | TiS {TintSaturation} | TiL {TintLightness}";
        }
    }
}
