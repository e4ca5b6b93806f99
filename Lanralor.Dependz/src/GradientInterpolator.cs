/*
 * Enumerates six gradient interpolation choices; Rgb, declared first, is the default zero value.
 */
using Newtonsoft.Json;

using Got.Libraries;

using ColorManagement.ColorModels;




namespace Lanralor.Dependz
    {
    public enum GradientInterpolator
        {
        Rgb,

        Jab,

        Lab,
        
        Luv,

        Xyz,

        JabLinear
        }
    }
