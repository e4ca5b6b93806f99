using ColorManagement.ColorModels;

namespace Got.Libraries
{
    /// <summary>
    /// Chooses which ends of a range get acceleration; None, the first member, is the default
    /// value.
    /// </summary>
    public enum BoundariesAccelerationMode
    {
        /// <summary>
        /// No acceleration is applied.
        /// </summary>
        None,

        /// <summary>
        /// Acceleration is applied at the beginning and at the end of the range.
        /// </summary>
        BeginningEnd,

        /// <summary>
        /// Acceleration is applied at the beginning only.
        /// </summary>
        Beginning,

        /// <summary>
        /// Acceleration is applied at the end only.
        /// </summary>
        End
    }

    /// <summary>
    /// Selects how negative inputs are handled; Absolute is the default value.
    /// </summary>
    public enum NegativeMode
    {
        Absolute,
        SignedOfAbsolute
    }

    /// <summary>
    /// Lists the curves that can shape a value; Unchanged is the default value.
    /// </summary>
    public enum TransferFunction
    {
        Unchanged,
        Abs,
        Invert,
        PhiAlways1,
        PhiOutside1,
        Acos,
        Asin,
        Atan,
        AcosU,
        AsinU,
        AtanU,
        Cos,
        Sin,
        Tan,
        Exp,
        /// <summary>
        /// A trailing A or S pairs with the two NegativeMode members, Absolute and
        /// SignedOfAbsolute.
        /// </summary>
        LnA,
        LnS,
        LnLnA,
        LnLnS,
        LnLnLnA,
        LnLnLnS,
        /// <summary>
        /// Underscores stand for decimal points, so 1_5 means 1.5.
        /// </summary>
        Power1_5A,
        Power1_5S,
        PowerRoot1_5A,
        PowerRoot1_5S,
        Power2,
        PowerRoot2A,
        PowerRoot2S,
        Power3,
        PowerRoot3A,
        PowerRoot3S,
        Power4,
        PowerRoot4A,
        PowerRoot4S,
        Power8,
        PowerRoot8A,
        PowerRoot8S
    }
}
