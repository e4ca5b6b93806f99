/*
 * Base class for palettes that precompute a fixed-size color table over the unit range. Load
 * copies the configuration, chooses the full or quick size, then validates and initializes global
 * state, context and the subclass cache in that order, and finally clears the table. The table is
 * rebuilt lazily under a lock on the first lookup, by sampling ComputeColor at evenly spaced
 * scalars. Lookups by index and by unit scalar both read that table.
 */
using Lanralor.Dependz.Color;
using Got.Libraries;

namespace Lanralor.Dependz;

public abstract class Palette<TScriptConfiguration> : ScriptBase<TScriptConfiguration>, IPalette
    where TScriptConfiguration : class, IScriptConfiguration
{
    public const int SizeMin = 100;
    public const int SizeMax = 262144; // 512x512.

    public abstract int FullSize { get; }
    public abstract int QuickSize { get; }
    public bool UseFullPaletteSize { get; private set; }
    public IPaletteContext PX { get; private set; } = null!;

    protected int ActualSize { get; private set; }

    /// <summary>
    /// Holds the clone taken in Load. CacheColors uses this clone, not the configuration passed to
    /// the other methods.
    /// </summary>
    private IFluonConfiguration FluonConfiguration = null!;

    protected abstract void InitializeCache(IFluonConfiguration fc);

    protected abstract PixelRgbColor ComputeColor(IFluonConfiguration fc, double scalar);
     
    private readonly object CacheColorsLock = new();
    private IList<PixelRgbColor>? _Colors;
    private IList<PixelRgbColor> Colors
    {
        get
        {
            // The lock makes concurrent first readers build the table only once; the setter does
            // not take the lock.
            lock (CacheColorsLock)
            {
                _Colors ??= CacheColors();
                return _Colors;
            }
        }
        set => _Colors = value;
    }

    public virtual void Validate(IFluonConfiguration fc)
    {
        // ActualSize must already be set, which is why Load assigns it before calling Validate.
        if (ActualSize is < SizeMin or > SizeMax)
        {
            throw new InvalidOperationException("ActualSize < SizeMin || ActualSize > SizeMax");
        }
    }

    public virtual void InitializeGlobalState(IFluonConfiguration fc, bool useFullPaletteSize) {}

    public virtual void Load(IFluonConfiguration fluonConfiguration, bool useFullPaletteSize)
    {
        UseFullPaletteSize = useFullPaletteSize;
        FluonConfiguration = fluonConfiguration.Clone();
        ActualSize = useFullPaletteSize ? FullSize : QuickSize;

        // The initialization steps receive the caller's configuration, not the stored clone.
        Validate(fluonConfiguration);
        InitializeGlobalState(fluonConfiguration, useFullPaletteSize);
        InitializeContext(fluonConfiguration);
        InitializeCache(fluonConfiguration);

        // Clearing the table last means the next lookup rebuilds it with the new size, context and
        // cache.
        Colors = null!;
    }

    public virtual PixelRgbColor GetColor(int colorIndex)
    {
        if (colorIndex is < 0 || colorIndex >= ActualSize)
        {
            throw new InvalidOperationException("colorIndex < 0 || colorIndex >= Size");
        }

        return Colors[colorIndex];
    }

    public virtual int GetColorIndex(double colorScalar)
    {
        MathLib.ValidateUnitaryScalar(colorScalar);

        // Maps a unit scalar to an index from 0 to ActualSize - 1.
        return MathLib.ScaleUnitaryToInt(colorScalar, ActualSize - 1);
    }

    public virtual PixelRgbColor GetColorFromScalar(double colorScalar)
    {
        var index = GetColorIndex(colorScalar);
        return Colors[index];
    }

    public PixelRgbColor GetColorForShowcase(double colorScalar)
    {
        return GetColorFromScalar(colorScalar);
    }

    protected override string? GetScriptConfigurationText(IFluonConfiguration fc, IScriptConfigurationContainer container)
    {
        return fc.PaletteScriptConfiguration;
    }

    protected override void SetScriptConfigurationText(IFluonConfiguration fc, IScriptConfigurationContainer container, string? configuration)
    {
        fc.PaletteScriptConfiguration = configuration;
    }

    protected virtual IPaletteConfiguration GetPaletteConfiguration(IFluonConfiguration fc)
    {
        return PaletteConfiguration.GetInitializedDefault();
    }

    protected virtual void InitializeContext(IFluonConfiguration fluonConfiguration)
    {
        // Each Load builds a new context and replaces PX.
        var paletteContext = new PaletteContext();
        var configurationFromDefaults = GetPaletteConfiguration(fluonConfiguration);
        paletteContext.OverriddenConfiguration = fluonConfiguration.UsePaletteOverridingConfiguration
            ? configurationFromDefaults.Override(fluonConfiguration.PaletteOverridingConfiguration)
            : configurationFromDefaults.Clone();
        PX = paletteContext;
    }

    protected virtual IList<PixelRgbColor> CacheColors()
    {
        var colors = new List<PixelRgbColor>();

        for (var i = 0; i < ActualSize; i++)
        {
            // The last index maps exactly to 1. For example, with ActualSize 100, i=0 gives 0,
            // i=50 gives 50/99 (about 0.505), and i=99 gives 1. SizeMin keeps the divisor
            // positive.
            var scalar = (double)i / (ActualSize - 1);
            var color = ComputeColor(FluonConfiguration, scalar);
            colors.Add(color);
        }

        return colors;
    }
}
