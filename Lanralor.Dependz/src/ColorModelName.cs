/*
 * Enumerates five color model names; Hsl, declared first, is the default zero value.
 */
using Newtonsoft.Json;

using Got.Libraries;




namespace Lanralor.Dependz
    {
    public enum ColorModelName
        {
        Hsl,
        Hsv,
        Hcj,
        Hcl,
        Oklch
        }
    }
