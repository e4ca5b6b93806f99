/*
 * Holds the settings of one animation thread: whether it runs, which driver varies a fluon
 * configuration parameter from TargetValueBeginning to TargetValueEnd across a segment's frames,
 * the driver scalars S1 and S2, the zoom anchors and how the boundaries accelerate. Most values
 * sit in nullable backing fields that the getter fills with a default on first read, so an unset
 * field reads the same as the [DefaultValue] the property grid compares against. HasAnimation
 * decides whether the thread takes part, and Clone gives the field-by-field copy that the list's
 * Clone collects.
 */
using Lanralor.Dependz;
using Lanralor.Dependz.Configuration;
using Lanralor.Processing.Libraries;
using Got.Libraries;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Lanralor.Processing
{
    public class AnimationThreadConfiguration : InMemoryIdentifiedObject, IAnimationThreadConfiguration
    {
        /// <summary>
        /// Marked JsonIgnore, so Newtonsoft.Json neither writes nor reads it, and ReadOnly keeps it
        /// from being edited in the property grid.
        /// </summary>
        [JsonIgnore]
        [ReadOnly(true)]
        public string Description { get; set; }

        /// <summary>
        /// Null means never set; the getter turns that into true, so a new object or JSON without
        /// this key reads as active.
        /// </summary>
        private bool? _IsActive;
        [DefaultValue(true)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("If this is false, the thread is ignored during the animation.")]
        public bool IsActive
        {
            get
            {
                // Lazy default: the first read stores true, so later reads take the stored value.
                if (!_IsActive.HasValue)
                {
                    _IsActive = true;
                }

                return _IsActive.Value;
            }
            set
            {
                _IsActive = value;
            }
        }

        private string _AnimationDriverName;
        /// <summary>
        /// An empty name means no driver, which makes HasAnimation return false.
        /// </summary>
        public const string AnimationDriverNameDef = "";
        [DefaultValue(AnimationDriverNameDef)]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(AnimationDriverNamePropertyEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ScriptFileNameTypeConverter))]
        [Description("Animation driver. This varies a property of the fluon configuration between a beginning and an end value, throughout the frames of a segment / thread. MaximumIterations: each frame number adds a step to the maximum iterations. RotateXXX: TargetValueXXX encompass the angle which describes the ellipse; value 1 represents a full circular rotation. OrbitXXX: TargetValueXXX encompass the angle which describes the ellipse; value 1 represents a full elliptical rotation. S1 and S2 are the horizontal and vertical radiuses. ZoomXXX: a positive value represents zoom in, a negative value represents zoom out.")]
        public string AnimationDriverName
        {
            get
            {
                // Assigning null resets the name to "" on the next read, so callers never get null
                // back.
                if (_AnimationDriverName == null)
                {
                    _AnimationDriverName = AnimationDriverNameDef;
                }

                return _AnimationDriverName;
            }
            set
            {
                _AnimationDriverName = value;
            }
        }

        /// <summary>
        /// Used by generic drivers that need a target parameter; an unset field reads as Position.
        /// </summary>
        public const AnimatedConfigurationParameter AnimatedParameterDef = AnimatedConfigurationParameter.Position;
        private AnimatedConfigurationParameter? _AnimatedParameter;
        [DefaultValue(AnimatedParameterDef)]
        [Description("The fluon configuration parameter to animate. This is used for generic animation drivers that need a parameter.")]
        public AnimatedConfigurationParameter AnimatedParameter
        {
            get
            {
                if (!_AnimatedParameter.HasValue)
                {
                    _AnimatedParameter = AnimatedParameterDef;
                }

                return _AnimatedParameter.Value;
            }
            set
            {
                _AnimatedParameter = value;
            }
        }

        /// <summary>
        /// Unset reads as 1; for the Orbit drivers the description names S1 and S2 as the
        /// horizontal and vertical radiuses.
        /// </summary>
        private double? _S1;
        [DefaultValue(1d)]
        [Description("Scalar parameter for the animation driver.")]
        public double S1
        {
            get
            {
                if (!_S1.HasValue)
                {
                    _S1 = 1;
                }

                return _S1.Value;
            }
            set
            {
                _S1 = value;
            }
        }

        private double? _S2;
        [DefaultValue(1d)]
        [Description("Scalar parameter for the animation driver.")]
        public double S2
        {
            get
            {
                if (!_S2.HasValue)
                {
                    _S2 = 1;
                }

                return _S2.Value;
            }
            set
            {
                _S2 = value;
            }
        }

        /// <summary>
        /// An auto-property with no lazy default, so unlike its neighbours it can read as null.
        /// </summary>
        [ReadOnly(true)]
        [Editor(typeof(AnimationThreadScriptConfigurationEditor), typeof(UITypeEditor))]
        [AutoRecolorOnConfigurationChange]
        public string ScriptConfiguration { get; set; }

        /// <summary>
        /// Beginning and end default to 0 and 1, so an untouched thread sweeps its target value
        /// over the unit range.
        /// </summary>
        private double? _TargetValueBeginning;
        [DefaultValue(0d)]
        [Description("The value that the animated property will have at the beginning of the segment / thread.")]
        public double TargetValueBeginning
        {
            get
            {
                if (!_TargetValueBeginning.HasValue)
                {
                    _TargetValueBeginning = 0;
                }

                return _TargetValueBeginning.Value;
            }
            set
            {
                _TargetValueBeginning = value;
            }
        }

        private double? _TargetValueEnd;
        [DefaultValue(1d)]
        [Description("The value that the animated property will have at the end of the segment / thread.")]
        public double TargetValueEnd
        {
            get
            {
                if (!_TargetValueEnd.HasValue)
                {
                    _TargetValueEnd = 1;
                }

                return _TargetValueEnd.Value;
            }
            set
            {
                _TargetValueEnd = value;
            }
        }

        /// <summary>
        /// Unset reads as 1.
        /// </summary>
        private int? _IntegerProgressStep;
        [DefaultValue(1)]
        [Description("An integer progress is increased with this value at every frame.")]
        public int IntegerProgressStep
        {
            get
            {
                if (!_IntegerProgressStep.HasValue)
                {
                    _IntegerProgressStep = 1;
                }

                return _IntegerProgressStep.Value;
            }
            set
            {
                _IntegerProgressStep = value;
            }
        }

        /// <summary>
        /// Both zoom anchors default to 0, the cartesian origin.
        /// </summary>
        private double? _ZoomStratumWidthCartesianAnchor;
        [DefaultValue(0d)]
        [Description("The cartesian coordinate toward which zooming the stratum width is performed.")]
        public double ZoomStratumWidthCartesianAnchor
        {
            get
            {
                if (!_ZoomStratumWidthCartesianAnchor.HasValue)
                {
                    _ZoomStratumWidthCartesianAnchor = 0;
                }

                return _ZoomStratumWidthCartesianAnchor.Value;
            }
            set
            {
                _ZoomStratumWidthCartesianAnchor = value;
            }
        }

        private double? _ZoomStratumHeightCartesianAnchor;
        [DefaultValue(0d)]
        [Description("The cartesian coordinate toward which zooming the stratum height is performed.")]
        public double ZoomStratumHeightCartesianAnchor
        {
            get
            {
                if (!_ZoomStratumHeightCartesianAnchor.HasValue)
                {
                    _ZoomStratumHeightCartesianAnchor = 0;
                }

                return _ZoomStratumHeightCartesianAnchor.Value;
            }
            set
            {
                _ZoomStratumHeightCartesianAnchor = value;
            }
        }

        /// <summary>
        /// Unset reads as End.
        /// </summary>
        public const BoundariesAccelerationMode BoundariesAccelerationModeDef = BoundariesAccelerationMode.End;
        private BoundariesAccelerationMode? _BoundariesAccelerationMode;
        [DefaultValue(BoundariesAccelerationModeDef)]
        [Description("The segment / thread boundaries to decelerate. Acceleration doesn't affect: MaximumIterations, ZoomXXX.")]
        public BoundariesAccelerationMode BoundariesAccelerationMode
        {
            get
            {
                if (!_BoundariesAccelerationMode.HasValue)
                {
                    _BoundariesAccelerationMode = BoundariesAccelerationModeDef;
                }

                return _BoundariesAccelerationMode.Value;
            }
            set
            {
                _BoundariesAccelerationMode = value;
            }
        }

        /// <summary>
        /// The default -0.5 lies inside the range the setter enforces, so the lazy default never
        /// passes through that check.
        /// </summary>
        public const double BoundariesAccelerationDef = -0.5;
        private double? _BoundariesAcceleration;
        [DefaultValue(BoundariesAccelerationDef)]
        [Description("The segment / thread boundaries acceleration.")]
        public double BoundariesAcceleration
        {
            get
            {
                if (!_BoundariesAcceleration.HasValue)
                {
                    _BoundariesAcceleration = BoundariesAccelerationDef;
                }

                return _BoundariesAcceleration.Value;
            }
            set
            {
                // The open interval (-1, 1) is enforced: 0.99 or -0.99 is stored, while -1 or 1
                // throws ArgumentException and leaves the previous value in place. Newtonsoft.Json
                // assigns through this setter, so an out-of-range value in saved JSON makes
                // loading throw.
                if (value <= -1 || value >= 1)
                {
                    throw new ArgumentException("BoundariesAcceleration <= -1 || BoundariesAcceleration >= 1");
                }

                _BoundariesAcceleration = value;
            }
        }

        public IAnimationThreadConfiguration Clone()
        {
            // ForceGuid runs before the copy, so the field-by-field copy is taken after it has run
            // on this instance.
            ForceGuid();
            // MemberwiseClone is shallow, but the fields this class declares are nullable values
            // and strings, so the copy shares no mutable state through them.
            return (AnimationThreadConfiguration)MemberwiseClone();
        }

        public void Validate(int maximumIterations, int frameCount)
        {
        }

        public bool HasAnimation()
        {
            // Both conditions are needed: a name of "   " with IsActive true gives false, and so
            // does a real driver name with IsActive false.
            return !string.IsNullOrWhiteSpace(AnimationDriverName) && IsActive;
        }

        public override string ToString()
        {
            // Reads the getters, so an unset configuration shows "False | " rather than a null.
            return $"{HasAnimation()} | {AnimationDriverName}";
        }
    }
}
