/*
 * Builds the ordered mark list for a two-tone gradient palette: an edge mark at inflection 0, the
 * tone-one marks, a tint mark, the tone-two marks and an edge mark at 1, added in that order. Edge
 * and tint marks may be null when configuration disables them. GetMarksWithVariant picks the
 * source of the marks from the palette variant. The source is either a proportional layout
 * generated from a per-tone mark count, a fixed table split by the constructor into edges, tint
 * and two tone lists, or tone lists set directly. GetMarkListFromDatas then derives the listed
 * ranges from the tone lists, applies configuration overrides and inflection bounds, and stores
 * the results in the calculated properties. The per-mark methods read those properties, so they
 * only give meaningful results after it has run.
 */
using Got.Libraries;

using System;
using System.Linq;

namespace Lanralor.Dependz;

/// <summary>
/// Holds one variant's edge, tint and tone values and turns them into marks. An instance is filled
/// by the table constructor, by object initializers in GetMarksWithVariant, or by
/// GetProportionalMarkList.
/// </summary>
public class BitonalGradientPaletteVariant
{
    /// <summary>
    /// It is a good idea to avoid having an inflection too close to the tint inflection. A close tint may look too bright.
    /// </summary>
    public const double MinimumInflectionBetweenMarks = 0.01;

    // Not always usable
    // === === === === === === === === === === === === === === === === === === === === === === === === === ===
    public IFluonConfiguration FluonConfiguration { get; }
    /// <summary>
    /// Supplies OC.ColorModel, which every edge, tint and tone mark is built with.
    /// </summary>
    public IPaletteContext PX { get; }
    /// <summary>
    /// Supplies the edge, tint and tone settings, the inflection and lightness overrides and the
    /// curve parameters read while building marks.
    /// </summary>
    public BitonalGradientPaletteContext GPX { get; }

    // === === === === === === === === === === === === === === === === === === === === === === === === === ===
    
    public int? EdgeHue1 { get; set; }
    public int? EdgeHue2 { get; set; }
    /// <summary>
    /// Edge values stay null unless an initializer sets them or a table has a row at exactly 0 or
    /// 1. The edge mark methods pass them to Override together with a base value and the shared
    /// edge configuration.
    /// </summary>
    public int? EdgeSaturation1 { get; set; }
    public int? EdgeSaturation2 { get; set; }
    public int? EdgeLightness1 { get; set; }
    public int? EdgeLightness2 { get; set; }
    
    /// <summary>
    /// Preferred tint position. The tint mark uses it only when it lies more than
    /// MinimumInflectionBetweenMarks inside both effective tone ends; otherwise the midpoint of the
    /// ends is used.
    /// </summary>
    public double? TintInflection { get; set; }
    public int? TintHue { get; set; }
    public int? TintSaturation { get; set; }
    public int? TintLightness { get; set; }
    
    /// <summary>
    /// When false, tone marks keep their listed lightness instead of being rescaled into the
    /// effective lightness range. Several tables pass false.
    /// </summary>
    public bool LightnessCanBeScaled { get; set; } = true;
    
    /// <summary>
    /// Every source in this class fills both lists in ascending inflection order: Tone1 runs from
    /// edge 0 toward the tint and Tone2 from the tint toward edge 1. The Start/End readings in
    /// GetMarkListFromDatas rely on that order.
    /// </summary>
    public BitonalGradientPaletteToneMarkDatas Tone1 { get; set; }
    public BitonalGradientPaletteToneMarkDatas Tone2 { get; set; }

    // === === === === === === === === === === === === === === === === === === === === === === === === === ===

    // Calculated later
    
    public int MarksCountPerTone { get; private set; }
    /// <summary>
    /// Set by GetMarkListFromDatas by combining the first Tone1 hue and the first Tone2 hue through
    /// Override. Either value may stay null.
    /// </summary>
    public int? ListedToneHue1 { get; private set; }
    public int? ListedToneHue2 { get; private set; }
    
    /// <summary>
    /// Listed inflection ranges as read from the tone lists. For Tone2 the Start is its last entry
    /// (nearest 1) and the End its first (nearest the tint), so both tones run from their edge
    /// toward the tint.
    /// </summary>
    public double ListedToneInflection1Start { get; private set; }
    public double ListedToneInflection1End { get; private set; }
    public double ListedToneInflection2Start { get; private set; }
    public double ListedToneInflection2End { get; private set; }
    
    /// <summary>
    /// Lowest and highest listed lightness in each tone. They come from Min and Max rather than
    /// from the first and last entries, because a tone's lightness need not be monotonic.
    /// </summary>
    public int ListedToneLightness1Start { get; private set; }
    public int ListedToneLightness1End { get; private set; }
    public int ListedToneLightness2Start { get; private set; }
    public int ListedToneLightness2End { get; private set; }
    
    /// <summary>
    /// Effective inflection bounds after configuration overrides and limits. Tone mark inflections
    /// are rescaled from the listed ranges into these.
    /// </summary>
    public double ToneInflection1Start { get; private set; }
    public double ToneInflection1End { get; private set; }
    public double ToneInflection2Start { get; private set; }
    public double ToneInflection2End { get; private set; }
    
    /// <summary>
    /// Effective lightness bounds: the listed Min/Max combined with configuration overrides, with
    /// no limits applied.
    /// </summary>
    public double ToneLightness1Start { get; private set; }
    public double ToneLightness1End { get; private set; }
    public double ToneLightness2Start { get; private set; }
    public double ToneLightness2End { get; private set; }

    // === === === === === === === === === === === === === === === === === === === === === === === === === ===
    
    public BitonalGradientPaletteVariant(IFluonConfiguration fc, IPaletteContext px, BitonalGradientPaletteContext gpx) 
    {
        FluonConfiguration = fc;
        PX = px;
        GPX = gpx;
    }
    
    /// <summary>
    /// Splits an ordered table into an optional edge at each end, an optional tint and the two tone
    /// lists.
    /// </summary>
    public BitonalGradientPaletteVariant(IFluonConfiguration fc, IPaletteContext px, BitonalGradientPaletteContext gpx, BitonalGradientPaletteToneMarkDatas datas, bool lightnessCanBeScaled = true) 
        : this(fc, px, gpx) 
    {
        LightnessCanBeScaled = lightnessCanBeScaled;

        var valuesForEdge1 = datas[0];
        // The first row counts as edge 1 only if its inflection is exactly 0. Otherwise it stays
        // in the tone loop below and the edge-1 values remain null.
        var hasEdge1 = valuesForEdge1.Inflection == 0;
        
        var valuesForEdge2 = datas[^1];
        // Likewise, the last row becomes edge 2 only when its inflection is exactly 1.
        var hasEdge2 = valuesForEdge2.Inflection == 1;

        if (hasEdge1)
        {
            EdgeHue1 = valuesForEdge1.Hue;
            EdgeSaturation1 = valuesForEdge1.Saturation;
            EdgeLightness1 = valuesForEdge1.Lightness;
        }

        if (hasEdge2)
        {
            EdgeHue2 = valuesForEdge2.Hue;
            EdgeSaturation2 = valuesForEdge2.Saturation;
            EdgeLightness2 = valuesForEdge2.Lightness;
        }

        // A negative index leaves all tint values null. Otherwise the tint row's inflection, hue,
        // saturation and lightness are copied for the tint mark to use.
        var tintIndex = datas.FindTintMarkIndex();
        if (tintIndex >= 0)
        {
            var valuesForTint = datas[tintIndex];
            TintInflection = valuesForTint.Inflection;
            TintHue = valuesForTint.Hue;
            TintSaturation = valuesForTint.Saturation;
            TintLightness = valuesForTint.Lightness;
        }

        Tone1 = new();
        Tone2 = new();
        {
            // The loop skips the rows already taken as edges. Rows strictly before the tint index
            // go to Tone1, rows after it go to Tone2, and the tint row goes to neither. Example:
            // nine rows with edges at 0 and 1 and a tint index of 4 give i from 1 to 7, so Tone1
            // gets indices 1–3 and Tone2 gets 5–7. With a negative tint index every row satisfies
            // i > tintIndex and lands in Tone2, leaving Tone1 empty, so GetMarkListFromDatas
            // throws.
            var i = hasEdge1 ? 1 : 0;
            var end = hasEdge2 ? datas.Count - 2 : datas.Count - 1;
            for (; i <= end; i++)
            {
                if (i < tintIndex)
                {
                    Tone1.Add(datas[i]);
                }
                else if (i > tintIndex)
                {
                    Tone2.Add(datas[i]);
                }
            }
        }
        
    }

    public static IGradientPaletteMarkList GetMarksWithVariant(IFluonConfiguration fc, IPaletteContext px, BitonalGradientPaletteContext gpx)
    {
        // Read from the px argument. Any variant without a case below throws.
        var variant = px.OC.PaletteVariant;
        
        // This will be kind of an enum switch.
        
        switch(variant)
        {
            // Both variants generate evenly spaced marks from the configured count per tone
            // instead of using a fixed table.
            case PaletteVariant.Specific:
            case PaletteVariant.Proportional:
                // Can be legacy behavior.
                return GetProportionalMarkList(fc, px, gpx);

            // Table variants: each row goes to the collection's four-argument Add with the
            // inflection first. Rows at exactly 0 and 1 become edges, the row chosen by
            // FindTintMarkIndex becomes the tint, and the rest are split into the tones.
            case PaletteVariant.CaramelLava:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.00, 10000, 0000,  false },
                    { 0.05, 10000, 1500,  false },
                    { 0.13, 10000, 2800,  false },
                    { 0.20,  8400, 4300,  false },
                    { 0.40, 10000, 10000, true },
                    { 0.55, 10000, 7650,  false },
                    { 0.76, 10000, 2700,  false },
                    { 0.90, 10000, 1100,  false },
                    { 1.00, 10000, 0000,  false },
                }).ToMarkList();

            // lightnessCanBeScaled: false keeps the listed lightness values of these rows, so the
            // configured tone lightness bounds do not stretch them.
            case PaletteVariant.ChocolateDusk:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000, 10000, false },
                    { 0.0250, 10000,  9600, false },
                    { 0.1500,  9000,  4400, false },
                    { 0.1900,  9000,  1650, false },
                    { 0.2365, 10000,   480, false },
                    { 0.2500, 10000,     0, false },
                    { 0.2635, 10000,   480, false },
                    { 0.3100, 10000,  2100, false },
                    { 0.3500,  9000,  4400, false },
                    { 0.4750, 10000,  9600, false },
                    { 0.5000, 10000, 10000, true },
                    { 0.5900, 10000,  6700, false },
                    { 0.6500, 10000,  4300, false },
                    { 0.7000, 10000,  2300, false },
                    { 0.7365, 10000,   600, false },
                    { 0.7500, 10000,     0, false },
                    { 0.7635, 10000,   600, false },
                    { 0.8000, 10000,  2300, false },
                    { 0.8500, 10000,  4300, false },
                    { 0.9100, 10000,  6700, false },
                    { 1.0000, 10000, 10000, false },
                }, 
                lightnessCanBeScaled: false).ToMarkList();
                
            case PaletteVariant.ChocolateEclipse:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000,     0, false },
                    { 0.0270, 10000,   740, false },
                    { 0.1200, 10000,  2400, false },
                    { 0.2000,  9000,  4400, false },
                    { 0.4500, 10000,  9600, false },
                    { 0.5000, 10000, 10000, true },
                    { 0.6800, 10000,  6700, false },
                    { 0.8000, 10000,  4300, false },
                    { 0.9000, 10000,  2300, false },
                    { 0.9730, 10000,   600, false },
                    { 1.0000, 10000,     0, false },
                }).ToMarkList();
                
            case PaletteVariant.ChocolateMidnight:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000, 10000, false },
                    { 0.0250, 10000,  9600, false },
                    { 0.1500,  9000,  4400, false },
                    { 0.2100, 10000,     0, false },
                    { 0.3000, 10000,  2100, false },
                    { 0.3500,  9000,  4400, false },
                    { 0.4750, 10000,  9600, false },
                    { 0.5000, 10000, 10000, true },
                    { 0.5900, 10000,  6700, false },
                    { 0.6500, 10000,  4300, false },
                    { 0.7000, 10000,  2300, false },
                    { 0.7350, 10000,   600, false },
                    { 0.7500, 10000,     0, false },
                    { 0.7650, 10000,   600, false },
                    { 0.8000, 10000,  2300, false },
                    { 0.8500, 10000,  4300, false },
                    { 0.9100, 10000,  6700, false },
                    { 1.0000, 10000, 10000, false },
                }, 
                lightnessCanBeScaled: false).ToMarkList();
                
            case PaletteVariant.ChocolateNight:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000, 10000, false },
                    { 0.0750, 10000,  6000, false },
                    { 0.1500, 10000,  3800, false },
                    { 0.2000, 10000,  2500, false },
                    { 0.2500, 10000,     0, false },
                    { 0.3000, 10000,  2500, false },
                    { 0.3500, 10000,  3800, false },
                    { 0.4250, 10000,  6000, false },
                    { 0.5000, 10000, 10000, true },
                    { 0.5750, 10000,  6000, false },
                    { 0.6500, 10000,  3800, false },
                    { 0.7000, 10000,  2500, false },
                    { 0.7500, 10000,     0, false },
                    { 0.8000, 10000,  2500, false },
                    { 0.8500, 10000,  3800, false },
                    { 0.9250, 10000,  6000, false },
                    { 1.0000, 10000, 10000, false },
                }, 
                lightnessCanBeScaled: false).ToMarkList();
                
            case PaletteVariant.ChocolateSunset:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000,     0, false },
                    { 0.0270, 10000,   480, false },
                    { 0.1200, 10000,  2100, false },
                    { 0.2000,  9000,  4400, false },
                    { 0.4500, 10000,  9600, false },
                    { 0.5000, 10000, 10000, true },
                    { 0.6800, 10000,  6700, false },
                    { 0.8000, 10000,  4300, false },
                    { 0.9000, 10000,  2300, false },
                    { 0.9730, 10000,   600, false },
                    { 1.0000, 10000,     0, false },
                }).ToMarkList();
                
            case PaletteVariant.DragonFire:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000,     0, false },
                    { 0.1000, 10000,   680, false },
                    { 0.2167, 10000,  2950, false },
                    { 0.3333, 10000,  6200, false },
                    { 0.4500, 10000,  9050, false },
                    { 0.6000, 10000, 10000, true },
                    { 0.7500, 10000,  6750, false },
                    { 0.8167,  8500,  4750, false },
                    { 0.8833, 10000,  3000, false },
                    { 0.9500, 10000,  1450, false },
                    { 1.0000, 10000,     0, false },
                }).ToMarkList();
                
            case PaletteVariant.DragonLava:
                return new BitonalGradientPaletteVariant(fc, px, gpx, new() 
                {
                    { 0.0000, 10000,     0, false },
                    { 0.1000, 10000,   650, false },
                    { 0.2167, 10000,  3050, false },
                    { 0.3333, 10000,  7600, false },
                    { 0.6000, 10000, 10000, true },
                    { 0.7500, 10000,  7100, false },
                    { 0.8167,  7200,  5200, false },
                    { 0.8833, 10000,  3200, false },
                    { 0.9500, 10000,  1600, false },
                    { 1.0000, 10000,     0, false },
                }).ToMarkList();

            // Tone-only variants set no edge or tint values, so those marks come only from base
            // values and configuration. Their rows use a three-argument Add with the inflection
            // first.
            case PaletteVariant.EdgesBleak:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.05, 900, false },
                        { 0.20, 2800, false },
                        { 0.35, 5400, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.65, 6800, false },
                        { 0.80, 3800, false },
                        { 0.95, 1800, false },
                    } 
                }.GetMarkListFromDatas();

            case PaletteVariant.EdgesDarkHue1NarrowHue2Wide:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.02,  1200, false },
                        { 0.10,  4000, false },
                        { 0.20,  5500, false },
                        { 0.35,  7600, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.60,  7000, false },
                        { 0.70,  4500, false },
                        { 0.85,  2500, false },
                        { 0.95,  1200, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesDarkMiddleSharp:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.1, 1400, false },
                        { 0.2, 4300, false },
                        { 0.4, 6700, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.6, 6700, false },
                        { 0.8, 4300, false },
                        { 0.9, 1400, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesDarkMiddleSoft:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.05, 1200, false },
                        { 0.20, 3800, false },
                        { 0.35, 7000, false },
                        { 0.45, 9500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.55, 9500, false },
                        { 0.65, 7000, false },
                        { 0.80, 3800, false },
                        { 0.95, 1200, false },
                    }, 
                }.GetMarkListFromDatas();

            case PaletteVariant.EdgesLightMiddleSharp:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.10, 2500, false },
                        { 0.20, 3800, false },
                        { 0.35, 6000, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.65, 6000, false },
                        { 0.80, 3800, false },
                        { 0.90, 2500, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesLightMiddleSoft:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.05, 2500, false },
                        { 0.20, 3800, false },
                        { 0.35, 7000, false },
                        { 0.45, 9500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.55, 9500, false },
                        { 0.65, 7000, false },
                        { 0.80, 3800, false },
                        { 0.95, 2500, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesBrightMiddleSharp:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.10, 4000, false },
                        { 0.35, 6000, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.65, 6000, false },
                        { 0.90, 4000, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesBrightMiddleSoft:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    Tone1 = new() 
                    {
                        { 0.10, 4000, false },
                        { 0.35, 7300, false },
                        { 0.45, 9500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.55, 9500, false },
                        { 0.65, 7300, false },
                        { 0.90, 4000, false },
                    }, 
                }.GetMarkListFromDatas();

            // Feeds 5000 into both edge lightness Overrides, whose base is otherwise 0.
            case PaletteVariant.EdgesFullMiddleSharp:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    EdgeLightness1 = 5000,
                    EdgeLightness2 = 5000,
                    Tone1 = new() 
                    {
                        { 0.10, 5500, false },
                        { 0.35, 6500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.65, 6500, false },
                        { 0.90, 5500, false },
                    }, 
                }.GetMarkListFromDatas();
                
            case PaletteVariant.EdgesFullMiddleSoft:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    EdgeLightness1 = 5000,
                    EdgeLightness2 = 5000,
                    Tone1 = new() 
                    {
                        { 0.15, 6500, false },
                        { 0.35, 8300, false },
                        { 0.45, 9500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.55, 9500, false },
                        { 0.65, 8300, false },
                        { 0.85, 6500, false },
                    }, 
                }.GetMarkListFromDatas();

            // Also sets TintLightness, which enters the tint lightness Override next to its base
            // of 10000.
            case PaletteVariant.Enlighten:
                return new BitonalGradientPaletteVariant(fc, px, gpx) 
                {
                    EdgeLightness1 = 10000,
                    EdgeLightness2 = 10000,

                    TintLightness = 6500,

                    Tone1 = new() 
                    {
                        { 0.15, 6500, false },
                        { 0.35, 8300, false },
                        { 0.45, 9500, false },
                    },
                    Tone2 = new() 
                    {
                        { 0.55, 9500, false },
                        { 0.65, 8300, false },
                        { 0.85, 6500, false },
                    }, 
                }.GetMarkListFromDatas();

            // Every variant without its own case fails here instead of yielding a palette.
            default:
                throw new InvalidOperationException($"Unhandled palette variant \"{variant}\".");
        }
    }
    
    //  === === === === === === === === === === === === === === === === === === === === === === === === === ===

    public IGradientPaletteMarkList ToMarkList() 
    {
        // Entry point for instances built by the table constructor. It relies on both tone lists
        // being non-empty.
        return GetMarkListFromDatas();
    }
    
    //  === === === === === === === === === === === === === === === === === === === === === === === === === ===

    private static IGradientPaletteMarkList GetProportionalMarkList(IFluonConfiguration fc, IPaletteContext px, BitonalGradientPaletteContext gpx) 
    {
        // !.Value throws when MarksCountPerTone is unset. a spaces n marks per half without
        // touching 0 or 0.5: with n = 3, a = 0.125, so Tone1 sits at 0.125, 0.25 and 0.375.
        var n = gpx.OC.MarksCountPerTone!.Value;
        var a = 0.5 / (n + 1);
        // Both operands are int, so the division truncates before conversion to double. n = 2
        // gives 3333, not 3333.33, and lightness values 3333 and 6666. With n = 3 the step is
        // 2500, giving Tone1 lightness 2500, 5000 and 7500.
        double lightnessStep = 10000 / (n + 1);

        var v = new BitonalGradientPaletteVariant(fc, px, gpx);
        
        BitonalGradientPaletteToneMarkDatas tone1Datas = new();
        for (int i = 1; i <= n; i++)
        {
            var infl = a * i;
            // Every entry gets the same saturation: the 10000 base combined with ToneSaturation1
            // through Override.
            var sat = PaletteExtensions.Override(10000, gpx.OC.ToneSaturation1);
            var lightness = Got.Libraries.MathLib.RoundInt(lightnessStep * i);
            var toneMarkData = new BitonalGradientPaletteToneMarkData(infl, sat, lightness);
            tone1Datas.Add(toneMarkData);
        }
        
        BitonalGradientPaletteToneMarkDatas tone2Datas = new();
        // Counting down mirrors Tone1 around 0.5 while keeping ascending inflections. With n = 3
        // the entries are (0.625, 7500), (0.75, 5000) and (0.875, 2500), falling in lightness
        // toward edge 2.
        for (int i = n; i >= 1; i--)
        {
            var infl = 1 - a * i;
            // Tone2 uses ToneSaturation2 the same way Tone1 uses ToneSaturation1.
            var sat = PaletteExtensions.Override(10000, gpx.OC.ToneSaturation2);
            var lightness = Got.Libraries.MathLib.RoundInt(lightnessStep * i);
            var toneMarkData = new BitonalGradientPaletteToneMarkData(infl, sat, lightness);
            tone2Datas.Add(toneMarkData);
        }

        v.Tone1 = tone1Datas;
        v.Tone2 = tone2Datas;
        
        // Builds through the same path as the table and initializer variants, so the same
        // overrides and limits apply.
        return v.GetMarkListFromDatas();
    }
    
    //   === === === === === === === === === === === === === === === === === === === === === === === === === ===

    private IGradientPaletteMarkList GetMarkListFromDatas()
    {
        // Both lists must be non-empty because their first and last entries are read below; an
        // empty list throws InvalidOperationException here instead.
        if (Tone1.Count < 1)
        {
            throw new InvalidOperationException("Tone1.Count < 1");
        }

        if (Tone2.Count < 1)
        {
            throw new InvalidOperationException("Tone2.Count < 1");
        }

        // Records only the Tone1 count; Tone2 may hold a different number of entries.
        MarksCountPerTone = Tone1.Count;
        
        var vt1Start = Tone1[0];
        var vt1End = Tone1[^1];

        var vt2Start = Tone2[0];
        var vt2End = Tone2[^1];

        // Tone1 takes start and end in list order, while Tone2 is swapped. With Tone2 inflections
        // 0.65, 0.80 and 0.95, the listed start is 0.95 and the listed end is 0.65.
        ListedToneInflection1Start = vt1Start.Inflection;
        ListedToneInflection1End = vt1End.Inflection;
        ListedToneInflection2Start = vt2End.Inflection;
        ListedToneInflection2End = vt2Start.Inflection;
        
        // Each listed hue combines the first hue of one tone with the first hue of the other
        // through Override.
        ListedToneHue1 = vt2Start.Hue.Override(vt1Start.Hue);
        ListedToneHue2 = vt1Start.Hue.Override(vt2End.Hue);

        // Min and Max give the full listed span that the lightness rescale in the tone mark
        // methods maps from, whatever order the values come in.
        ListedToneLightness1Start = Tone1.Min(t => t.Lightness);
        ListedToneLightness1End = Tone1.Max(t => t.Lightness);

        ListedToneLightness2Start = Tone2.Min(t => t.Lightness);
        ListedToneLightness2End = Tone2.Max(t => t.Lightness);
        
        //   === === === === === === === === === === === === === === === === === === === === === === === === === ===
        // Apply inflection boundaries.

        ToneInflection1Start = ListedToneInflection1Start.Override(GPX.OC.ToneInflection1Start);
        // Each lower limit uses the value computed just before it, so this order matters: Start1,
        // End1, End2, Start2, with gaps of at least 0.01, 0.02 and 0.01. With listed 0.05, 0.35,
        // 0.65 and 0.95 and no overrides, the ranges are [0, 0.97], [0.06, 0.98], [0.37, 0.99] and
        // [0.66, 1], so all four values stay unchanged.
        ToneInflection1Start = ToneInflection1Start.Limit(0, 0.97);
        
        ToneInflection1End = ListedToneInflection1End.Override(GPX.OC.ToneInflection1End);
        ToneInflection1End =  ToneInflection1End.Limit(ToneInflection1Start + MinimumInflectionBetweenMarks, 0.98);
        
        ToneInflection2End = ListedToneInflection2End.Override(GPX.OC.ToneInflection2End);
        // The tint check needs strictly more than 0.01 on each side. At exactly this 0.02 gap, no
        // stored TintInflection can pass it, and the midpoint is used.
        ToneInflection2End = ToneInflection2End.Limit(ToneInflection1End + .02, 0.99);

        ToneInflection2Start = ListedToneInflection2Start.Override(GPX.OC.ToneInflection2Start);
        ToneInflection2Start = ToneInflection2Start.Limit(ToneInflection2End + MinimumInflectionBetweenMarks, 1);
        
        //   === === === === === === === === === === === === === === === === === === === === === === === === === ===
        // Apply other boundaries. 

        ToneLightness1Start = ListedToneLightness1Start.Override(GPX.OC.ToneLightness1Start);
        // Lightness bounds take configuration overrides without limits. They only affect tone
        // marks when LightnessCanBeScaled is true.
        ToneLightness1End = ListedToneLightness1End.Override(GPX.OC.ToneLightness1End);

        ToneLightness2Start = ListedToneLightness2Start.Override(GPX.OC.ToneLightness2Start);
        ToneLightness2End = ListedToneLightness2End.Override(GPX.OC.ToneLightness2End);

        //   === === === === === === === === === === === === === === === === === === === === === === === === === ===
        
        // Gather marks.

        GradientPaletteMarkList markList = new();

        // Marks are added in inflection order. The edge and tint methods return null when GPX.OC
        // disables them, and that null is still passed to AddMark.
        markList.AddMark(GetMarkFromTypeableColorEdge1()); // Force 0.

        foreach (var toneMarkData in Tone1) // Tone1's inflection is commonly between 0 and Tint.
        {
            var mark = GetMarkFromTypeableColorTone1(toneMarkData.Inflection, toneMarkData.Hue, toneMarkData.Saturation, toneMarkData.Lightness);
            markList.AddMark(mark);
        }

        // The tint reads only the effective bounds computed above, not the Tone1 marks just added.
        markList.AddMark(GetMarkFromTypeableColorTint()); // Force Middle.
        
        foreach (var toneMarkData in Tone2) // Tone2's inflection is commonly between Tint and 100.
        {
            var mark = GetMarkFromTypeableColorTone2(toneMarkData.Inflection, toneMarkData.Hue, toneMarkData.Saturation, toneMarkData.Lightness);
            markList.AddMark(mark);
        }

        // Always placed at inflection 1 regardless of the Tone2 entries.
        markList.AddMark(GetMarkFromTypeableColorEdge2()); // Force 1.

        return markList;
    }

    //   === === === === === === === === === === === === === === === === === === === === === === === === === ===
    
    private IGradientPaletteMark GetMarkFromTypeableColorEdge1()
    {
        // Placed at inflection 0 whatever the tones hold. HasEdge1 false drops it.
        if(!GPX.OC.HasEdge1) return null;

        // !.Value throws when ListedToneHue1, EdgeHue1 and the configured edges hue combine to
        // null.
        var h = ListedToneHue1.Override(EdgeHue1, GPX.OC.EdgesHueOrToneHue1OrToneHue2)!.Value;
        // The bases 10000 for saturation and 0 for lightness go into Override with this edge's
        // values and the edge configuration, which both edges share.
        var s = PaletteExtensions.Override(10000, EdgeSaturation1, GPX.OC.EdgesSaturation);
        var l = PaletteExtensions.Override(0, EdgeLightness1, GPX.OC.EdgesLightness);
        return PaletteExtensions.GetMarkFromTypeableColorForEdgeOrTint(0, h, s, l, PX.OC.ColorModel!.Value);
    }
    
    private IGradientPaletteMark GetMarkFromTypeableColorEdge2()
    {
        // Mirrors edge 1 at inflection 1, using ListedToneHue2, EdgeHue2 and
        // EdgesHueOrToneHue2OrToneHue1.
        if(!GPX.OC.HasEdge2) return null;

        var h = ListedToneHue2.Override(EdgeHue2, GPX.OC.EdgesHueOrToneHue2OrToneHue1)!.Value;
        var s = PaletteExtensions.Override(10000, EdgeSaturation2, GPX.OC.EdgesSaturation);
        var l = PaletteExtensions.Override(0, EdgeLightness2, GPX.OC.EdgesLightness);
        return PaletteExtensions.GetMarkFromTypeableColorForEdgeOrTint(1, h, s, l, PX.OC.ColorModel!.Value);
    }
    
    private IGradientPaletteMark GetMarkFromTypeableColorTint()
    {
        // UseTint must be set: !.Value throws when it is null, and false drops the tint mark.
        if (!GPX.OC.UseTint!.Value) return null;
        
        // The default position is the midpoint of the effective tone ends: with ends 0.35 and 0.65
        // it is 0.5.
        var infl = (ToneInflection1End + ToneInflection2End) / 2;

        double inflC = infl;
        if(TintInflection is double vTintInflection)
        {
            // A stored TintInflection replaces the midpoint only when it is strictly more than
            // 0.01 inside both ends. With ends 0.35 and 0.65, 0.40 is used, while 0.355 or 0.645
            // fall back to 0.5.
            bool tintInflectionFitsBetweenTones = vTintInflection > ToneInflection1End + MinimumInflectionBetweenMarks &&
                                                  vTintInflection < ToneInflection2End - MinimumInflectionBetweenMarks;
            
            if(tintInflectionFitsBetweenTones)
            {
                inflC = infl.Override(TintInflection);
            }
        }

        // This is lifted int? addition: a null ListedToneHue1 makes the sum null, leaving the hue
        // to TintHue and configuration. An unset ToneHue1EndShift goes through Override with base
        // 0.
        var listedTone1EndHue = ListedToneHue1 + PaletteExtensions.Override(0, GPX.OC.ToneHue1EndShift);
        
        // !.Value throws when the shifted hue, TintHue and the configured tint hue combine to
        // null.
        var h = listedTone1EndHue.Override(TintHue, GPX.OC.TintHueOrToneHue1OrToneHue2)!.Value;
        var s = PaletteExtensions.Override(10000, TintSaturation, GPX.OC.TintSaturation);
        // The tint lightness base is 10000, unlike the edges' base of 0.
        var l = PaletteExtensions.Override(10000, TintLightness, GPX.OC.TintLightness);

        return PaletteExtensions.GetMarkFromTypeableColorForEdgeOrTint(inflC, h, s, l, PX.OC.ColorModel!.Value, isTint: true);
    }

    private IGradientPaletteMark GetMarkFromTypeableColorTone1(double inflection, int? h, int s, int l)
    {
        // ScaleFromToRange maps the inflection from the listed Tone1 range onto the effective
        // range. When no override applies and no limit moves a bound, the two ranges are equal.
        inflection = Got.Libraries.MathLib.ScaleFromToRange(inflection, ListedToneInflection1Start, ListedToneInflection1End, ToneInflection1Start, ToneInflection1End);

        // Lightness is mapped the same way, from the listed Min..Max onto the effective lightness
        // bounds, then rounded to int. With LightnessCanBeScaled false the listed value is kept.
        if (LightnessCanBeScaled)
        {
            l = Got.Libraries.MathLib.RoundInt(
                Got.Libraries.MathLib.ScaleFromToRange(l, 
                    ListedToneLightness1Start, ListedToneLightness1End,
                    ToneLightness1Start, ToneLightness1End));
        }
        
        // The entry's own hue sits between ToneHue2 and ToneHue1 in the Override chain. !.Value
        // throws when the whole chain is null.
        var h0 = ListedToneHue1.Override(GPX.OC.ToneHue2!, h, GPX.OC.ToneHue1!)!.Value;
        // Combines the entry's saturation with ToneSaturation1.
        s = s.Override(GPX.OC.ToneSaturation1!);
        
        // The tone builder also gets the effective Tone1 inflection range and the Tone1 curve
        // settings for hue, inflection, saturation and lightness. Each !.Value throws
        // InvalidOperationException when that setting is unset in GPX.OC.
        return PaletteExtensions.GetMarkFromTypeableColorForTone(
            inflection,
            h0,
            PaletteExtensions.Override(0, GPX.OC.ToneHue1EndShift), 
            GPX.OC.ToneHue1MidX!.Value,
            GPX.OC.ToneHue1MidY!.Value, 
            GPX.OC.ToneHue1ShadowsPower!.Value, 
            GPX.OC.ToneHue1HighlightsPower!.Value, 
            s,
            l,
            PX.OC.ColorModel!.Value, 
            ToneInflection1Start, 
            ToneInflection1End, 
            GPX.OC.ToneInflection1MidX!.Value, 
            GPX.OC.ToneInflection1MidY!.Value,
            GPX.OC.ToneInflection1ShadowsPower!.Value, 
            GPX.OC.ToneInflection1HighlightsPower!.Value,
            GPX.OC.ToneSaturation1MidX!.Value,
            GPX.OC.ToneSaturation1MidY!.Value,
            GPX.OC.ToneSaturation1ShadowsPower!.Value,
            GPX.OC.ToneSaturation1HighlightsPower!.Value,
            GPX.OC.ToneLightness1MidX!.Value,
            GPX.OC.ToneLightness1MidY!.Value,
            GPX.OC.ToneLightness1ShadowsPower!.Value,
            GPX.OC.ToneLightness1HighlightsPower!.Value);
    }
    
    private IGradientPaletteMark GetMarkFromTypeableColorTone2(double inflection, int? h, int s, int l)
    {
        // Same as Tone1 but with the Tone2 ranges. Because the listed and effective Start are the
        // outer bounds near 1 and End the inner ones near the tint, the mapping keeps the marks
        // between the tint side and edge 2.
        inflection = Got.Libraries.MathLib.ScaleFromToRange(inflection, ListedToneInflection2Start, ListedToneInflection2End, ToneInflection2Start, ToneInflection2End);

        // Scaling uses the Tone2 lightness Min..Max and effective bounds and is skipped under the
        // same flag as Tone1.
        if (LightnessCanBeScaled)
        {
            l = Got.Libraries.MathLib.RoundInt(
                Got.Libraries.MathLib.ScaleFromToRange(
                    l, ListedToneLightness2Start, ListedToneLightness2End,
                    ToneLightness2Start, ToneLightness2End));
        }
        
        // This chain mirrors Tone1: ToneHue1 first, then the entry's hue, then ToneHue2.
        var h0 = ListedToneHue2.Override(GPX.OC.ToneHue1!, h, GPX.OC.ToneHue2!)!.Value;
        // Combines the entry's saturation with ToneSaturation2.
        s = s.Override(GPX.OC.ToneSaturation2!);
        
        // ToneHue2EndShift is passed to the builder instead of being added here, and the Tone2
        // curve settings must all be set.
        return PaletteExtensions.GetMarkFromTypeableColorForTone(
            inflection,
            h0,
            PaletteExtensions.Override(0, GPX.OC.ToneHue2EndShift), 
            GPX.OC.ToneHue2MidX!.Value,
            GPX.OC.ToneHue2MidY!.Value, 
            GPX.OC.ToneHue2ShadowsPower!.Value, 
            GPX.OC.ToneHue2HighlightsPower!.Value, 
            s,
            l,
            PX.OC.ColorModel!.Value, 
            ToneInflection2Start, 
            ToneInflection2End, 
            GPX.OC.ToneInflection2MidX!.Value, 
            GPX.OC.ToneInflection2MidY!.Value,
            GPX.OC.ToneInflection2ShadowsPower!.Value, 
            GPX.OC.ToneInflection2HighlightsPower!.Value,
            GPX.OC.ToneSaturation2MidX!.Value,
            GPX.OC.ToneSaturation2MidY!.Value,
            GPX.OC.ToneSaturation2ShadowsPower!.Value,
            GPX.OC.ToneSaturation2HighlightsPower!.Value,
            GPX.OC.ToneLightness2MidX!.Value,
            GPX.OC.ToneLightness2MidY!.Value,
            GPX.OC.ToneLightness2ShadowsPower!.Value,
            GPX.OC.ToneLightness2HighlightsPower!.Value);
    }
}
