using Lanralor.Dependz;

namespace Lanralor.Processing
{
    /// <summary>
    /// The scripts built for one configuration, as FluonContextManager sets them up.
    /// </summary>
    public class FluonContext : IFluonContext
    {
        public FluonContext(IFluonConfiguration fluonConfigurationAtStart)
        {
            FluonConfigurationAtStart = fluonConfigurationAtStart;
        }

        public IFluonConfiguration FluonConfigurationAtStart { get; }

        public IList<IAnimationDriversForSegment> AnimationDriversForSegments { get; } = new List<IAnimationDriversForSegment>();

        public IDomainProjector? DomainProjector { get; set; }
        public IFluonGenerator FluonGenerator { get; set; }
        public IMdnEscaper? MdnEscaper { get; set; }
        public IMdnReducer MdnReducer { get; set; }
        public IMdnPerturbator? MdnPerturbator { get; set; }
        public IScalarReducer? ScalarReducer { get; set; }
        public IColorReducer LowRangeColorReducer { get; set; }
        public IColorReducer HighRangeColorReducer { get; set; }
        public IColorReducer InfiniteRangeColorReducer { get; set; }
        public IColorExtractor ColorExtractor { get; set; }
        public IPalette ScriptPalette { get; set; }
        public IGradientPalette? ManualGradientPalette { get; set; }
        public IPalette ActivePalette { get; set; }

        /// <summary>
        /// True when segment i or any later segment animates.
        /// </summary>
        public bool HasAnimationFromSegment(int i)
        {
            return AnimationDriversForSegments.Skip(i).Any(x => x.HasAnimation());
        }

        public void InitializeFrameState(IFluonConfiguration fc)
        {
            DomainProjector?.InitializeFrameState(fc);
            FluonGenerator.InitializeFrameState(fc);
            MdnEscaper?.InitializeFrameState(fc);
            MdnReducer.InitializeFrameState(fc);
            MdnPerturbator?.InitializeFrameState(fc);
            ScalarReducer?.InitializeFrameState(fc);
            LowRangeColorReducer.InitializeFrameState(fc, fc.LowRangeColorReducer);
            HighRangeColorReducer.InitializeFrameState(fc, fc.HighRangeColorReducer);
            InfiniteRangeColorReducer.InitializeFrameState(fc, fc.InfiniteRangeColorReducer);
        }

        /// <summary>
        /// True when the MDN reducer, the scalar reducer or an active color reducer changes the
        /// support part of the color determinant.
        /// </summary>
        public bool AffectsSupportColorDeterminant()
        {
            var fc = FluonConfigurationAtStart;
            return MdnReducer.AffectsSupportColorDeterminant
                || ScalarReducer?.AffectsSupportColorDeterminant == true
                || (fc.LowRangeColorReducer.IsActive && LowRangeColorReducer.AffectsSupportColorDeterminant)
                || (fc.HighRangeColorReducer.IsActive && HighRangeColorReducer.AffectsSupportColorDeterminant)
                || (fc.InfiniteRangeColorReducer.IsActive && InfiniteRangeColorReducer.AffectsSupportColorDeterminant);
        }
    }

    /// <summary>
    /// A thread's configuration with its driver; the driver is null when no driver is named.
    /// </summary>
    public class AnimationDriverForThread : IAnimationDriverForThread
    {
        public AnimationDriverForThread(IAnimationThreadConfiguration configuration, IAnimationDriver? driver)
        {
            Configuration = configuration;
            Driver = driver;
        }

        public IAnimationThreadConfiguration Configuration { get; }

        public IAnimationDriver? Driver { get; }
    }

    /// <summary>
    /// A segment's configuration with the drivers of its threads, in thread order.
    /// </summary>
    public class AnimationDriversForSegment : IAnimationDriversForSegment
    {
        public AnimationDriversForSegment(IAnimationSegmentConfiguration configuration, IList<IAnimationDriverForThread> threads)
        {
            Configuration = configuration;
            Threads = threads;
        }

        public IAnimationSegmentConfiguration Configuration { get; }

        public IList<IAnimationDriverForThread> Threads { get; }

        /// <summary>
        /// True when a thread animates and has a driver to do it.
        /// </summary>
        public bool HasAnimation()
        {
            return Threads.Any(x => x.Driver != null && x.Configuration.HasAnimation());
        }
    }
}
