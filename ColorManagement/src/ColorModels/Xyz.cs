namespace ColorManagement.ColorModels
{
    /// <summary>
    /// xyz color representation space
    /// </summary>
    public class Xyz : ColorModel, IXyz
    {
        /// <summary>
        /// x
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// y
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// z
        /// </summary>
        public double Z { get; set; }

        /// <summary>
        /// Leaves X, Y and Z at 0.0, the default for double fields.
        /// </summary>
        public Xyz()
        {
        }

        /// <summary>
        /// Stores the three components as given, with no range check or normalisation.
        /// </summary>
        public Xyz(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
