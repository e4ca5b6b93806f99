/*
 * Holds one segment's settings with lazy defaults: each getter writes its default into a null
 * backing field on first read, so a value absent from deserialized JSON reads as that default,
 * while the setters reject out-of-range values. Validate checks the highlight range against
 * FrameCount and passes FrameCount on to each thread's own check. GetFrameCount gives the number
 * of frames to render, optionally reduced, and the static GetGlobalFrameCountForAnimation adds
 * that up over the animated segments. Clone copies every field and gives the copy its own thread
 * list.
 */
using Got.Libraries;
using Got.Libraries.PropertyGrid;
using Lanralor.Dependz;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Lanralor.Processing
{
    /// <summary>
    /// Settings of one animation segment, edited in a property grid and serialized with
    /// Newtonsoft.Json: its frame count, whether the frames are played back in reverse after the
    /// forward ones, which frames are kept as highlights and its animation threads. Every stored
    /// setting is a nullable backing field that the getter fills with its default on first read.
    /// </summary>
    public class AnimationSegmentConfiguration : IAnimationSegmentConfiguration
    {
        public const int FrameCountMin = 1;
        public const int FrameCountDef = 60;
        /// <summary>
        /// Reduced frames keep one frame in ReducedFrameCountDivisor, but never fewer than
        /// ReducedFrameCountMin (nor more than the frame count).
        /// </summary>
        public const int ReducedFrameCountDivisor = 20;
        public const int ReducedFrameCountMin = 2;

        /// <summary>
        /// Null means the value was never set or read; the first read stores the default here, so
        /// later reads return that stored value.
        /// </summary>
        private int? _FrameCount;
        private bool? _IncludeReverseFrames;
        private int? _HighlightsFrameIndexStart;
        private int? _HighlightsFrameIndexEnd;
        private int? _HighlightsFrameIndexStride;
        private IAnimationThreadConfigurationList _Threads;

        [DefaultValue(FrameCountDef)]
        [NotifyParentProperty(true)]
        [Description("The number of frames of the segment, without the reverse frames.")]
        public int FrameCount
        {
            get
            {
                if (!_FrameCount.HasValue)
                {
                    _FrameCount = FrameCountDef;
                }

                return _FrameCount.Value;
            }
            set
            {
                // Only the lower bound is enforced here; a FrameCount at or below
                // HighlightsFrameIndexEnd is caught later by Validate, not by this setter.
                if (value < FrameCountMin)
                {
                    throw new ArgumentException($"FrameCount < {FrameCountMin}");
                }

                _FrameCount = value;
            }
        }

        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        [Description("If this is true, the frames of the segment are followed by the same frames in reverse order, so the segment ends where it began.")]
        public bool IncludeReverseFrames
        {
            get
            {
                if (!_IncludeReverseFrames.HasValue)
                {
                    _IncludeReverseFrames = false;
                }

                return _IncludeReverseFrames.Value;
            }
            set
            {
                _IncludeReverseFrames = value;
            }
        }

        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        [Description("The index (in the segment) of the first highlight frame. Highlight frames are saved apart for animation NFTs.")]
        public int HighlightsFrameIndexStart
        {
            get
            {
                if (!_HighlightsFrameIndexStart.HasValue)
                {
                    _HighlightsFrameIndexStart = 0;
                }

                return _HighlightsFrameIndexStart.Value;
            }
            set
            {
                // The start is not compared with the end or FrameCount here, so the highlight
                // settings can be assigned in any order without an exception; Validate checks them
                // together.
                if (value < 0)
                {
                    throw new ArgumentException("HighlightsFrameIndexStart < 0");
                }

                _HighlightsFrameIndexStart = value;
            }
        }

        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        [Description("The index (in the segment) of the last highlight frame.")]
        public int HighlightsFrameIndexEnd
        {
            get
            {
                if (!_HighlightsFrameIndexEnd.HasValue)
                {
                    _HighlightsFrameIndexEnd = 0;
                }

                return _HighlightsFrameIndexEnd.Value;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("HighlightsFrameIndexEnd < 0");
                }

                _HighlightsFrameIndexEnd = value;
            }
        }

        [DefaultValue(1)]
        [NotifyParentProperty(true)]
        [Description("Every this many frames from the first highlight frame, a frame is a highlight frame.")]
        public int HighlightsFrameIndexStride
        {
            get
            {
                if (!_HighlightsFrameIndexStride.HasValue)
                {
                    _HighlightsFrameIndexStride = 1;
                }

                return _HighlightsFrameIndexStride.Value;
            }
            set
            {
                // Zero is rejected because ShouldSaveHighlightFrame takes the offset modulo the
                // stride, and a zero divisor would throw there.
                if (value <= 0)
                {
                    throw new ArgumentException("HighlightsFrameIndexStride <= 0");
                }

                _HighlightsFrameIndexStride = value;
            }
        }

        [NotifyParentProperty(true)]
        [Description("Threads. The threads of a segment animate at the same time.")]
        [TypeConverter(typeof(AnimationThreadConfigurationListTypeConverter))]
        [JsonProperty(ItemConverterType = typeof(ConcreteJsonConverter<AnimationThreadConfiguration>))]
        public IAnimationThreadConfigurationList Threads
        {
            get
            {
                // The created list is stored, so edits made through the returned list persist in
                // this segment.
                if (_Threads == null)
                {
                    _Threads = new AnimationThreadConfigurationList();
                }

                return _Threads;
            }
            set
            {
                _Threads = value;
            }
        }

        public IAnimationSegmentConfiguration Clone()
        {
            // MemberwiseClone copies the nullable value fields but would leave both objects on the
            // same thread list, so the copy's list is replaced by the result of Threads.Clone();
            // reading Threads first also creates a list on this object if it had none.
            var clone = (AnimationSegmentConfiguration)MemberwiseClone();
            clone._Threads = Threads.Clone();
            return clone;
        }

        public void FillToCapacity(int capacity)
        {
            Threads.FillToCapacity(capacity);
        }

        /// <summary>
        /// The highlight range must lie within the frames and run forward; each thread is checked
        /// against the iteration limit and the frame count.
        /// </summary>
        public void Validate(int maximumIterations)
        {
            // Example: with FrameCount 60 and start 10, end 59 passes but end 60 fails, since the
            // last index is 59. Start is not compared with FrameCount directly, but start <= end <
            // FrameCount bounds it as well.
            if (HighlightsFrameIndexEnd < HighlightsFrameIndexStart || HighlightsFrameIndexEnd >= FrameCount)
            {
                throw new ArgumentException($"HighlightsFrameIndexEnd < HighlightsFrameIndexStart || HighlightsFrameIndexEnd >= {FrameCount}");
            }

            foreach (var thread in Threads)
            {
                thread.Validate(maximumIterations, FrameCount);
            }
        }

        public bool HasAnimation()
        {
            // An empty thread list gives false.
            return Threads.Any(x => x.HasAnimation());
        }

        public int GetFrameCount(bool reduceAnimationFrames)
        {
            if (!reduceAnimationFrames)
            {
                return FrameCount;
            }

            // Example: FrameCount 60 gives 60 / 20 = 3 frames; 59 gives 2 by integer division; 30
            // gives 1, raised to 2; FrameCount 1 gives 0, raised to 2, then cut back to 1.
            return MathLib.Lowest(FrameCount, MathLib.Highest(FrameCount / ReducedFrameCountDivisor, ReducedFrameCountMin));
        }

        public bool ShouldSaveHighlightFrame(int segmentFrameIndex)
        {
            // Example: start 10, end 20, stride 4 saves indices 10, 14 and 18; 22 lies past the
            // end, and 12 fails the stride test.
            return segmentFrameIndex >= HighlightsFrameIndexStart
                && segmentFrameIndex <= HighlightsFrameIndexEnd
                && (segmentFrameIndex - HighlightsFrameIndexStart) % HighlightsFrameIndexStride == 0;
        }

        /// <summary>
        /// Counts the frames of the animated segments: the frames to render, and the frames of
        /// the whole animation, where a segment with reverse frames counts twice.
        /// </summary>
        public static (int NumberOfFramesToGenerate, int GlobalFrameCount) GetGlobalFrameCountForAnimation(IList<IAnimationDriversForSegment> animationDriversForSegments, bool reduceAnimationFrames)
        {
            var numberOfFramesToGenerate = 0;
            var globalFrameCount = 0;
            foreach (var animationDriversForSegment in animationDriversForSegments)
            {
                // Segments without animation add nothing to either total.
                if (animationDriversForSegment.HasAnimation())
                {
                    var frameCount = animationDriversForSegment.Configuration.GetFrameCount(reduceAnimationFrames);
                    numberOfFramesToGenerate += frameCount;
                    // The reverse half counts only toward the global total: a segment of 3 frames
                    // with reverse frames adds 3 to the first total and 6 to the second.
                    globalFrameCount += animationDriversForSegment.Configuration.IncludeReverseFrames ? 2 * frameCount : frameCount;
                }
            }

            return (numberOfFramesToGenerate, globalFrameCount);
        }

        public override string ToString()
        {
            // Example: an animated 60-frame segment with reverse frames prints "True | 60 +
            // reverse".
            return $"{HasAnimation()} | {FrameCount}{(IncludeReverseFrames ? " + reverse" : "")}";
        }
    }
}
