using Newtonsoft.Json;

using Got.Libraries;




namespace Lanralor.Dependz
    {
    /// <summary>
    /// GetApplyAntialiasing chooses between these modes by whether an animation is being generated.
    /// </summary>
    public enum AntialiasingMode
        {
        /// <summary>
        /// No antialising will be performed.
        /// </summary>
        None,

        /// <summary>
        /// Antialising will be performed for both static images and animations.
        /// </summary>
        ImagesAndAnimations,

        /// <summary>
        /// Antialising will not be performed for static images, but only for animations.
        /// </summary>
        Animations
        }
    }
