using System;

namespace Got.Libraries
{
    /// <summary>
    /// Experimental operations on MPFs that generators play with.
    /// </summary>
    public class MpfPlay
    {
        private readonly Mpf Value;

        public MpfPlay(Mpf mpf)
        {
            Value = mpf ?? throw new ArgumentNullException(nameof(mpf));
        }

        /// <summary>
        /// The square done the naive, wrong way: the radius and every angle are squared, where the
        /// true square (Mpf.Sqr) doubles the angles.
        /// </summary>
        public Mpf WrongSqr()
        {
            double[] angles = new double[Value.Dimensions - 1];
            for (int i = 0; i < angles.Length; i++)
            {
                angles[i] = MathLib.Sqr(Value.Angles[i]);
            }
            return new Mpf(MathLib.Sqr(Value.Radius), angles, Value.OperationFlags);
        }
    }
}
