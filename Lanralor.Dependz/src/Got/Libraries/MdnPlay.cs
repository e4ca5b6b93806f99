using System;

namespace Got.Libraries
{
    /// <summary>
    /// Experimental products of MDNs that generators play with; it converts back to an Mdn.
    /// </summary>
    public class MdnPlay
    {
        private readonly Mdn Value;

        public MdnPlay(Mdn mdn)
        {
            Value = mdn ?? throw new ArgumentNullException(nameof(mdn));
        }

        public static implicit operator Mdn(MdnPlay mdnPlay)
        {
            return mdnPlay.Value;
        }

        /// <summary>
        /// The quaternion (Hamilton) product, with the axes 0 to 3 as the real, i, j and k parts.
        /// Fewer than four dimensions count the missing parts as 0 and drop them from the result;
        /// so 2D is the complex product. More than four dimensions have no Hamilton product.
        /// </summary>
        public MdnPlay HamiltonMul(MdnPlay mdnPlay)
        {
            Mdn m1 = Value, m2 = mdnPlay.Value;
            m1.ValidateEqualDimensions(m2);
            int dimensions = m1.Dimensions;
            if (dimensions > 4)
            {
                throw new ArgumentException($"The Hamilton product needs 4 dimensions at most, not {dimensions}.");
            }

            double a1 = m1[0], b1 = m1[1], c1 = dimensions > 2 ? m1[2] : 0, d1 = dimensions > 3 ? m1[3] : 0;
            double a2 = m2[0], b2 = m2[1], c2 = dimensions > 2 ? m2[2] : 0, d2 = dimensions > 3 ? m2[3] : 0;
            double[] product =
            {
                a1 * a2 - b1 * b2 - c1 * c2 - d1 * d2,
                a1 * b2 + b1 * a2 + c1 * d2 - d1 * c2,
                a1 * c2 - b1 * d2 + c1 * a2 + d1 * b2,
                a1 * d2 + b1 * c2 - c1 * b2 + d1 * a2,
            };
            double[] cartesians = new double[dimensions];
            Array.Copy(product, cartesians, dimensions);
            return new MdnPlay(new Mdn(cartesians, m1.OperationFlags));
        }

        /// <summary>
        /// The product decomposed into complex products in the consecutive planes (0, 1), (1, 2),
        /// …, applied in that order; in 2D it is the complex product.
        /// </summary>
        public Mdn MulDecomposed1(Mdn mdn)
        {
            var planes = new Tuple<int, int>[Value.Dimensions - 1];
            for (int d = 0; d < planes.Length; d++)
            {
                planes[d] = Tuple.Create(d, d + 1);
            }
            return Value.MultiplyInPlanes(mdn, planes);
        }
    }
}
