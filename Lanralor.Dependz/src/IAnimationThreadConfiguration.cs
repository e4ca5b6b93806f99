/*
 * Settings of one animation thread: the driver name, the animated parameter, the target range, and
 * the acceleration settings that drivers pass to AnimationLib.GetProgress with that range.
 */
using Newtonsoft.Json;

using Got.Libraries;




namespace Lanralor.Dependz
    {
    public interface IAnimationThreadConfiguration : IInMemoryIdentifiedObject, IScriptConfigurationContainer
        {
        bool   IsActive { get; set; }

        string AnimationDriverName { get; set; }

        AnimatedConfigurationParameter AnimatedParameter { get; set; }

        double S1 { get; set; }

        double S2 { get; set; }

        /// <summary>
        /// The zoom driver requires Beginning to be 0 and End to lie outside (-1, 1);
        /// TranslateInteger requires both to be positive integers.
        /// </summary>
        double TargetValueBeginning { get; set; }
        
        double TargetValueEnd { get; set; }

        /// <summary>
        /// TranslateInteger adds or subtracts index * step from Beginning; for example, Beginning
        /// 10, End 2, step 2 at frame 3 gives 10 - 6 = 4.
        /// </summary>
        int IntegerProgressStep { get; set; }

        double ZoomStratumWidthCartesianAnchor { get; set; }

        double ZoomStratumHeightCartesianAnchor { get; set; }

        BoundariesAccelerationMode BoundariesAccelerationMode { get; set; }

        double BoundariesAcceleration { get; set; }

        IAnimationThreadConfiguration Clone();

        void Validate( int maximumIterations, int frameCount );

        bool HasAnimation();
        }
    }
