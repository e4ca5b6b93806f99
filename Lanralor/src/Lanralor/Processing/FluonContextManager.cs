/*
 * Builds a context of initialized script components from a fluon configuration. GetContext clones
 * the configuration and hands the clone to GetFluonContext, which calls one private getter per
 * component kind and stores each result in a new FluonContext. Each getter maps a name to a
 * deployed script path, loads it through ScriptManager, throws if nothing is found, then calls
 * InitializeFluonGenerationContext, Validate when asked, and InitializeGlobalState, in that order.
 * Drivers, domain projector, MDN escaper, MDN perturbator and scalar reducer are optional, while
 * the generator, MDN reducer, color reducers, color extractor and palette are required. The color
 * extractor is built only after all three color reducers, and a final cross-component check runs
 * last.
 */
using Lanralor.Dependz;
using Lanralor.Processing.Libraries;
using Got.Libraries;
using System;
using System.Collections.Generic;

namespace Lanralor.Processing
{
    /// <summary>
    /// Has only static members and keeps no state of its own; everything flows through parameters
    /// into the returned context.
    /// </summary>
    public class FluonContextManager
    {
        /// <summary>
        /// Works on a clone, so script initialization and validation can't alter the caller's
        /// configuration.
        /// </summary>
        public static IFluonContext GetContext(IFluonConfiguration fluonConfiguration, bool validate, bool useFullPaletteSize)
        {
            // Checked before Clone, which is called on this argument and would otherwise fail
            // without naming it.
            if (fluonConfiguration == null)
            {
                throw new ArgumentNullException(nameof(fluonConfiguration));
            }

            // The same clone is passed to every component and to the FluonContext constructor, so
            // the context and all its scripts share one copy, and later edits to the caller's
            // object don't reach them.
            IFluonConfiguration fluonConfigurationCopy = fluonConfiguration.Clone();

            // validate gates both the per-component Validate calls and the final cross-check;
            // useFullPaletteSize only reaches the palette setup.
            return GetFluonContext(fluonConfigurationCopy, validate, useFullPaletteSize);
        }

        /// <summary>
        /// An empty driver name means the thread runs without a driver and null is returned; a name
        /// that resolves to no script is an error.
        /// </summary>
        private static IAnimationDriver? GetAnimationDriverInterface(string animationDriverName, IFluonConfiguration fluonConfiguration, IAnimationSegmentConfiguration segmentConfiguration, IAnimationThreadConfiguration threadConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(animationDriverName))
            {
                return null;
            }

            // The name becomes a deployed file path before loading, so a name with no matching
            // script yields null here and is reported with the driver name rather than the path.
            IAnimationDriver? animationDriver = ScriptManager.Get<IAnimationDriver>(DeployedScriptsLib.GetAnimationDriverFilePath(animationDriverName));
            if (animationDriver == null)
            {
                throw new InvalidOperationException("Can't find the animation driver interface \"" + animationDriverName + "\".");
            }

            // The generation context is set before validation and global state, since both may
            // rely on it; keep this order in every getter.
            animationDriver.InitializeFluonGenerationContext(fluonConfiguration, threadConfiguration, validate);
            // Only the Validate call depends on the flag; generation context and global state are
            // set up either way.
            if (validate)
            {
                // Drivers alone are validated against the segment and thread as well as the fluon
                // configuration, since one driver is built per thread.
                animationDriver.Validate(fluonConfiguration, segmentConfiguration, threadConfiguration);
            }

            // Runs after validation, so with validate set an invalid thread throws before any
            // global state is initialized.
            animationDriver.InitializeGlobalState(fluonConfiguration, segmentConfiguration, threadConfiguration);

            return animationDriver;
        }

        /// <summary>
        /// Optional like the driver: an empty name yields null, leaving the context's
        /// DomainProjector unset.
        /// </summary>
        private static IDomainProjector? GetDomainProjectorInterface(string domainProjectorName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(domainProjectorName))
            {
                return null;
            }

            IDomainProjector? domainProjector = ScriptManager.Get<IDomainProjector>(DeployedScriptsLib.GetDomainProjectorFilePath(domainProjectorName));
            if (domainProjector == null)
            {
                throw new InvalidOperationException("Can't find the domain projector interface \"" + domainProjectorName + "\".");
            }

            // Passes null as the second context argument, where the driver passes its thread
            // configuration and a color reducer its own range configuration.
            domainProjector.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                domainProjector.Validate(fluonConfiguration);
            }

            domainProjector.InitializeGlobalState(fluonConfiguration);

            return domainProjector;
        }

        /// <summary>
        /// Unlike the optional projector, escaper, perturbator and scalar reducer, the generator is
        /// required and an empty name throws.
        /// </summary>
        private static IFluonGenerator GetFluonGeneratorInterface(string fluonGeneratorName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            // Required: an empty name throws ArgumentNullException instead of returning null.
            if (TextUtil.IsEmpty(fluonGeneratorName))
            {
                throw new ArgumentNullException(nameof(fluonGeneratorName));
            }

            IFluonGenerator? fluonGenerator = ScriptManager.Get<IFluonGenerator>(DeployedScriptsLib.GetFluonGeneratorFilePath(fluonGeneratorName));
            if (fluonGenerator == null)
            {
                throw new InvalidOperationException("Can't find the fluon generator interface \"" + fluonGeneratorName + "\".");
            }

            // Same initialization order as the driver getter: generation context, optional
            // validation, then global state.
            fluonGenerator.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                fluonGenerator.Validate(fluonConfiguration);
            }

            fluonGenerator.InitializeGlobalState(fluonConfiguration);

            return fluonGenerator;
        }

        /// <summary>
        /// Optional: an empty name returns null, so later code must tolerate a missing escaper.
        /// </summary>
        private static IMdnEscaper? GetMdnEscaperInterface(string mdnEscaperName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(mdnEscaperName))
            {
                return null;
            }

            IMdnEscaper? mdnEscaper = ScriptManager.Get<IMdnEscaper>(DeployedScriptsLib.GetMdnEscaperFilePath(mdnEscaperName));
            if (mdnEscaper == null)
            {
                throw new InvalidOperationException("Can't find the MDN escaper interface \"" + mdnEscaperName + "\".");
            }

            mdnEscaper.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                mdnEscaper.Validate(fluonConfiguration);
            }

            mdnEscaper.InitializeGlobalState(fluonConfiguration);

            return mdnEscaper;
        }

        /// <summary>
        /// Required like the generator; the return type is non-nullable and an empty name throws.
        /// </summary>
        private static IMdnReducer GetMdnReducerInterface(string mdnReducerName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(mdnReducerName))
            {
                throw new ArgumentNullException(nameof(mdnReducerName));
            }

            IMdnReducer? mdnReducer = ScriptManager.Get<IMdnReducer>(DeployedScriptsLib.GetMdnReducerFilePath(mdnReducerName));
            if (mdnReducer == null)
            {
                throw new InvalidOperationException("Can't find the MDN reducer interface \"" + mdnReducerName + "\".");
            }

            mdnReducer.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                mdnReducer.Validate(fluonConfiguration);
            }

            mdnReducer.InitializeGlobalState(fluonConfiguration);

            return mdnReducer;
        }

        /// <summary>
        /// Optional: an empty name returns null, leaving MdnPerturbator unset in the context.
        /// </summary>
        private static IMdnPerturbator? GetMdnPerturbatorInterface(string mdnPerturbatorName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(mdnPerturbatorName))
            {
                return null;
            }

            IMdnPerturbator? mdnPerturbator = ScriptManager.Get<IMdnPerturbator>(DeployedScriptsLib.GetMdnPerturbatorFilePath(mdnPerturbatorName));
            if (mdnPerturbator == null)
            {
                throw new InvalidOperationException("Can't find the MDN perturbator interface \"" + mdnPerturbatorName + "\".");
            }

            mdnPerturbator.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                mdnPerturbator.Validate(fluonConfiguration);
            }

            mdnPerturbator.InitializeGlobalState(fluonConfiguration);

            return mdnPerturbator;
        }

        /// <summary>
        /// Optional: an empty name returns null, leaving ScalarReducer unset in the context.
        /// </summary>
        private static IScalarReducer? GetScalarReducerInterface(string scalarReducerName, IFluonConfiguration fluonConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(scalarReducerName))
            {
                return null;
            }

            IScalarReducer? scalarReducer = ScriptManager.Get<IScalarReducer>(DeployedScriptsLib.GetScalarReducerFilePath(scalarReducerName));
            if (scalarReducer == null)
            {
                throw new InvalidOperationException("Can't find the scalar reducer interface \"" + scalarReducerName + "\".");
            }

            scalarReducer.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                scalarReducer.Validate(fluonConfiguration);
            }

            scalarReducer.InitializeGlobalState(fluonConfiguration);

            return scalarReducer;
        }

        /// <summary>
        /// Called once per range, low, high and infinite, each with its own range configuration,
        /// which reaches all three initialization calls so one script name can be set up
        /// differently per range.
        /// </summary>
        private static IColorReducer GetColorReducerInterface(string colorReducerName, IFluonConfiguration fluonConfiguration, IColorReducerConfiguration colorReducerConfiguration, bool validate)
        {
            if (TextUtil.IsEmpty(colorReducerName))
            {
                throw new ArgumentNullException(nameof(colorReducerName));
            }

            IColorReducer? colorReducer = ScriptManager.Get<IColorReducer>(DeployedScriptsLib.GetColorReducerFilePath(colorReducerName));
            if (colorReducer == null)
            {
                throw new InvalidOperationException("Can't find the color reducer interface \"" + colorReducerName + "\".");
            }

            // Unlike the other single-script getters, the range configuration is passed here in
            // place of null.
            colorReducer.InitializeFluonGenerationContext(fluonConfiguration, colorReducerConfiguration, validate);
            if (validate)
            {
                colorReducer.Validate(fluonConfiguration, colorReducerConfiguration);
            }

            colorReducer.InitializeGlobalState(fluonConfiguration, colorReducerConfiguration);

            return colorReducer;
        }

        /// <summary>
        /// affectsSupportColorDeterminant is computed by the caller from the already-built color
        /// reducers and forwarded to both Validate and InitializeGlobalState.
        /// </summary>
        private static IColorExtractor GetColorExtractorInterface(string colorExtractorName, IFluonConfiguration fluonConfiguration, bool affectsSupportColorDeterminant, bool validate)
        {
            if (TextUtil.IsEmpty(colorExtractorName))
            {
                throw new ArgumentNullException(nameof(colorExtractorName));
            }

            IColorExtractor? colorExtractor = ScriptManager.Get<IColorExtractor>(DeployedScriptsLib.GetColorExtractorFilePath(colorExtractorName));
            if (colorExtractor == null)
            {
                throw new InvalidOperationException("Can't find the color extractor interface \"" + colorExtractorName + "\".");
            }

            // The extractor gets null as its second context argument; the determinant flag reaches
            // it only through the later calls.
            colorExtractor.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            if (validate)
            {
                colorExtractor.Validate(fluonConfiguration, affectsSupportColorDeterminant);
            }

            colorExtractor.InitializeGlobalState(fluonConfiguration, affectsSupportColorDeterminant);

            return colorExtractor;
        }

        /// <summary>
        /// The palette script is loaded and initialized even when a manual gradient palette exists,
        /// since the context keeps both.
        /// </summary>
        private static (IPalette scriptPalette, ManualGradientPalette manualGradientPalette) GetPaletteInterface(string paletteName, IFluonConfiguration fluonConfiguration, bool validate, bool useFullPaletteSize)
        {
            // Required: an empty palette name throws before any script is looked up.
            if (TextUtil.IsEmpty(paletteName))
            {
                throw new ArgumentNullException(nameof(paletteName));
            }

            IPalette? scriptPalette = ScriptManager.Get<IPalette>(DeployedScriptsLib.GetPaletteFilePath(paletteName));
            if (scriptPalette == null)
            {
                // The message names the configured palette rather than the argument; both are the
                // same value at the only call shown.
                throw new InvalidOperationException("Can't find palette \"" + fluonConfiguration.PaletteName + "\".");
            }

            // The palette is never passed to Validate; the validate flag only reaches its
            // generation context. Load runs between context setup and global state, all with the
            // same useFullPaletteSize.
            scriptPalette.InitializeFluonGenerationContext(fluonConfiguration, null, validate);
            scriptPalette.Load(fluonConfiguration, useFullPaletteSize);
            scriptPalette.InitializeGlobalState(fluonConfiguration, useFullPaletteSize);

            // This may be null; the caller then falls back to the script palette as the active
            // one.
            ManualGradientPalette manualGradientPalette = fluonConfiguration.GetManualGradientPalette(useFullPaletteSize);

            return (scriptPalette, manualGradientPalette);
        }

        private static IFluonContext GetFluonContext(IFluonConfiguration fluonConfiguration, bool validate, bool useFullPaletteSize)
        {
            // The context wraps the cloned configuration and starts with an empty per-segment
            // driver list that the loop below fills.
            FluonContext fluonContext = new FluonContext(fluonConfiguration);

            // Drivers are built per thread in configuration order, so the per-segment lists line
            // up index for index with the thread configurations.
            foreach (var segmentConfiguration in fluonConfiguration.AnimationSegments)
            {
                // A fresh list per segment keeps each segment's drivers separate.
                var animationDriversForThreads = new List<IAnimationDriverForThread>();
                foreach (var threadConfiguration in segmentConfiguration.Threads)
                {
                    // A thread with an empty driver name gets a null driver but is still wrapped
                    // and added, so a segment with three threads, the second without a driver,
                    // yields three entries with a null driver in the middle.
                    IAnimationDriver? animationDriver = GetAnimationDriverInterface(threadConfiguration.AnimationDriverName, fluonConfiguration, segmentConfiguration, threadConfiguration, validate);
                    AnimationDriverForThread animationDriverForThread = new AnimationDriverForThread(threadConfiguration, animationDriver);
                    animationDriversForThreads.Add(animationDriverForThread);
                }
                // Pairs the segment configuration with its driver list, index for index with its
                // threads.
                AnimationDriversForSegment animationDriversForSegment = new AnimationDriversForSegment(segmentConfiguration, animationDriversForThreads);
                // Segments are appended in configuration order, so the context's list matches
                // AnimationSegments by index.
                fluonContext.AnimationDriversForSegments.Add(animationDriversForSegment);
            }

            // Components are built in a fixed order after all drivers; any getter that throws
            // aborts the whole build and no context is returned.
            fluonContext.DomainProjector = GetDomainProjectorInterface(fluonConfiguration.DomainProjectorName, fluonConfiguration, validate);

            // Assigned without a null check, as the generator getter either returns an instance or
            // throws.
            fluonContext.FluonGenerator = GetFluonGeneratorInterface(fluonConfiguration.FluonGeneratorName, fluonConfiguration, validate);

            fluonContext.MdnEscaper = GetMdnEscaperInterface(fluonConfiguration.MdnEscaperName, fluonConfiguration, validate);

            // The MDN reducer sits between the optional escaper and perturbator but, unlike them,
            // is required.
            fluonContext.MdnReducer = GetMdnReducerInterface(fluonConfiguration.MdnReducerName, fluonConfiguration, validate);

            fluonContext.MdnPerturbator = GetMdnPerturbatorInterface(fluonConfiguration.MdnPerturbatorName, fluonConfiguration, validate);

            fluonContext.ScalarReducer = GetScalarReducerInterface(fluonConfiguration.ScalarReducerName, fluonConfiguration, validate);

            // Each range reads its script name from its own reducer configuration and passes that
            // same configuration on.
            fluonContext.LowRangeColorReducer = GetColorReducerInterface(fluonConfiguration.LowRangeColorReducer.Name, fluonConfiguration, fluonConfiguration.LowRangeColorReducer, validate);
            fluonContext.HighRangeColorReducer = GetColorReducerInterface(fluonConfiguration.HighRangeColorReducer.Name, fluonConfiguration, fluonConfiguration.HighRangeColorReducer, validate);
            fluonContext.InfiniteRangeColorReducer = GetColorReducerInterface(fluonConfiguration.InfiniteRangeColorReducer.Name, fluonConfiguration, fluonConfiguration.InfiniteRangeColorReducer, validate);

            // Every color reducer is set before this check, since the color extractor setup
            // depends on its result.
            bool affectsSupportColorDeterminant = fluonContext.AffectsSupportColorDeterminant();
            // Built after AffectsSupportColorDeterminant is evaluated, so that check sees all
            // three reducers in place.
            fluonContext.ColorExtractor = GetColorExtractorInterface(fluonConfiguration.ColorExtractorName, fluonConfiguration, affectsSupportColorDeterminant, validate);

            (fluonContext.ScriptPalette, fluonContext.ManualGradientPalette) = GetPaletteInterface(fluonConfiguration.PaletteName, fluonConfiguration, validate, useFullPaletteSize);
            // A manual gradient palette, when present, takes precedence over the script palette.
            fluonContext.ActivePalette = fluonContext.ManualGradientPalette ?? fluonContext.ScriptPalette;

            // The cross-component check needs every component built, so it runs last and only when
            // validation is requested.
            if (validate)
            {
                // Any failure here throws after all scripts have already been initialized, and the
                // context is discarded.
                Validate(fluonConfiguration, fluonContext);
            }

            return fluonContext;
        }

        /// <summary>
        /// Holds rules that involve a component and the configuration together, beyond what each
        /// script's own Validate checks.
        /// </summary>
        private static void Validate(IFluonConfiguration fluonConfiguration, IFluonContext fluonContext)
        {
            // Runs only after all components exist; the null-forgiving access relies on the
            // infinite range reducer having been built above.
            if (fluonConfiguration.InfiniteRangeColorReducer.IsActive && !fluonContext.InfiniteRangeColorReducer!.SupportsSupraunitaryInputValues)
            {
                // An inactive infinite range reducer skips this check even if it lacks
                // supraunitary support.
                throw new InvalidOperationException("The infinite range color reducer \"" + fluonConfiguration.InfiniteRangeColorReducer.Name + "\" must support supraunitary input values.");
            }
        }
    }
}
