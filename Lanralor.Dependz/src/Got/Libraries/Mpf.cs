/*
 * Holds an N-dimensional number as a radius and N−1 angles and does arithmetic on that polar form,
 * returning new instances rather than changing the operands. Multiplication, division, powers and
 * roots work directly on the radius and angles. Exp, the trigonometric functions, addition and
 * subtraction go through the cartesian Mdn form. That form is built on demand from this number and
 * cached in _CartesianForm until a radius or angle setter clears it. Ln and Log results come back
 * as Mdn and are turned back into polar form by the implicit conversion, which runs Set(Mdn).
 * Reduced and RelationalSolution form a pair: Reduced normalizes the radius and angles and records
 * the whole turns and mirror flips it removed, and RelationalSolution replays such records onto a
 * number.
 */
using System;
using System.ComponentModel;

using Newtonsoft.Json;

namespace Got.Libraries
{
    /// <summary>
    /// Also known as MDPN (Multi-Dimensional-Polar-Number).
    /// Is an N-Dimensional polar number, a number composed by a Radius (vector) scaling factor
    /// and a set of N-1 Angles.
    /// There are the polar equivalents of the core operations.
    /// </summary>
    public class Mpf
    {
        public const MdnOperationFlags OperationFlagsDef
            = MdnOperationFlags.None;

        /// <summary>
        /// Default tolerance for the IsEqual...WithinEps methods; IsZeroWithinEps uses
        /// MathLib.EqualityPrecision instead.
        /// </summary>
        public const double EqualityPrecision = 1e-9;

        /// <summary>
        /// Set to the angle count plus one whenever Angles is assigned, so the two stay in step.
        /// </summary>
        protected int _Dimensions;

        /// <summary>
        /// May be negative; Reduced makes a negative radius positive and reports the sign change
        /// through radiusPropagation.
        /// </summary>
        protected double _Radius;

        protected double[] _Angles;

        // This value is calculated and cached when needed.
        protected Mdn _CartesianForm;

        /// <summary>
        /// Leaves Angles null and Dimensions zero, so a derived class that uses it must assign
        /// Angles before any other member is used.
        /// </summary>
        protected Mpf()
        {
        }

        /// <summary>
        /// Creates radius 0 with every angle 0; for example, 3 dimensions gives two angles.
        /// </summary>
        public Mpf(int dimensions,
            MdnOperationFlags operationFlags = MdnOperationFlags.None)
        {
            ValidateDimensions(dimensions);

            OperationFlags = operationFlags;
            Angles = new double[dimensions - 1];
        }

        public Mpf(int dimensions,
            double radius,
            MdnOperationFlags operationFlags = MdnOperationFlags.None)
        {
            ValidateDimensions(dimensions);

            OperationFlags = operationFlags;

            Radius = radius;
            Angles = new double[dimensions - 1];
        }

        /// <summary>
        /// The dimension count comes from angles.Length + 1. The array is stored as given, not
        /// copied, so the caller and this number share it.
        /// </summary>
        public Mpf(double radius,
            double[] angles,
            MdnOperationFlags operationFlags = MdnOperationFlags.None)
        {
            OperationFlags = operationFlags;

            Radius = radius;
            Angles = angles;
        }

        public Mpf(Mpf mpf)
        {
            if (mpf == null)
            {
                throw new ArgumentNullException("mpf");
            }

            _Dimensions = mpf.Dimensions;

            OperationFlags = mpf.OperationFlags;

            Radius = mpf.Radius;
            // The angle values are copied into a new array so the two numbers don't share storage.
            // The source's cached cartesian form is not carried over and is rebuilt on demand.
            Angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                Angles[i] = mpf.Angles[i];
            }
        }

        public Mpf(Mdn mdn)
        {
            if (mdn is null)
            {
                throw new ArgumentNullException("mdn");
            }

            // _Dimensions and Angles must exist before Set runs, because Set compares against
            // Dimensions and writes into Angles element by element.
            _Dimensions = mdn.Dimensions;

            Angles = new double[Dimensions - 1];

            Set(mdn);
        }

        // CONVERSION //

        public static implicit operator Mpf(Mdn mdn)
        {
            // Lets an Mdn be used wherever an Mpf is expected. MulDnD1, DivDnD1 and the like rely
            // on this to turn the Mdn from FromValueD1 or FromValueD2 into polar form before Mul
            // or Div.
            return new Mpf(mdn);
        }

        // CREATION //

        public Mpf Clone()
        {
            // The angles are copied so the clone is independent; the cached cartesian form is left
            // behind and rebuilt when needed.
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = Angles[i];
            }

            return new Mpf(Radius, angles, OperationFlags);
        }

        public Mpf Clone(double radius)
        {
            Mpf pn = Clone();
            pn.Radius = radius;
            return pn;
        }

        public static Mpf FromError(int dimensions,
            MdnOperationFlags operationFlags =
            MdnOperationFlags.None)
        {
            ValidateDimensions(dimensions);

            // Marks a failed result with NaN in the radius and in every angle.
            double[] angles = new double[dimensions - 1];
            for (int i = 0; i < dimensions - 1; i++)
            {
                angles[i] = double.NaN;
            }

            return new Mpf(double.NaN, angles, operationFlags);
        }

        // CONVERT TO MDN //

        public Mdn FromValueD1(double value)
        {
            // Builds an Mdn of this number's dimension and flags from a scalar. It serves as the
            // second operand in MulDnD1, DivDnD1 and the scalar * and / operators.
            return Mdn.FromValueD1(Dimensions, value, OperationFlags);
        }

        public Mdn FromValueD2(double value)
        {
            // Same as FromValueD1 but through Mdn.FromValueD2; used by MulDnD2, DivDnD2, Sin and
            // Cos.
            return Mdn.FromValueD2(Dimensions, value, OperationFlags);
        }

        // PROPERTIES //

        public double this[int index]
        {
            // No dimension check here: an out-of-range index throws the array's own
            // IndexOutOfRangeException. The setter clears the cached cartesian form.
            get
            {
                return Angles[index];
            }
            set
            {
                Angles[index] = value;
                ClearCartesianForm();
            }
        }

        /// <summary>
        /// Dimensions and d have no setter; the count changes only through the Angles setter or the
        /// constructors.
        /// </summary>
        [JsonIgnore]
        public int Dimensions
        {
            get
            {
                return _Dimensions;
            }
        }

        [JsonIgnore]
        public int d
        {
            get
            {
                return _Dimensions;
            }
        }

        [JsonIgnore]
        public double Radius
        {
            get
            {
                return _Radius;
            }
            set
            {
                // Any radius change invalidates the cached cartesian form.
                _Radius = value;
                ClearCartesianForm();
            }
        }

        [JsonIgnore]
        public double RadiusA
        {
            get
            {
                return MathLib.Abs(Radius);
            }
        }

        /// <summary>
        /// Unlike Radius, r has no JsonIgnore, so the radius is written to JSON under this name.
        /// Assigning r goes through Radius and so clears the cache.
        /// </summary>
        public double r
        {
            get
            {
                return Radius;
            }
            set
            {
                Radius = value;
            }
        }

        [JsonIgnore]
        public double ra
        {
            get
            {
                return RadiusA;
            }
        }

        [JsonIgnore]
        [Browsable(false)]
        public MdnOperationFlags OperationFlags { get; set; }

        //// LOCAL PROPERTIES ////

        [JsonIgnore]
        public double[] Angles
        {
            // Returns the live array. Writing an element through it changes this number without
            // clearing the cached cartesian form, unlike the indexer and SetAngle.
            get
            {
                return _Angles;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Angles");
                }

                // For example, a two-element array makes a 3-dimensional number. The dimension
                // count follows the array length, within Mdn's limits.
                int dimensions = value.Length + 1;
                ValidateDimensions(dimensions);

                _Dimensions = dimensions;

                _Angles = value;
                ClearCartesianForm();
            }
        }

        /// <summary>
        /// Same as Angles.
        /// </summary>
        public double[] u
        {
            // Like r, u carries no JsonIgnore, so the angles go to JSON under this name.
            get
            {
                return Angles;
            }
            set
            {
                Angles = value;
            }
        }

        public bool HasCartesianForm
        {
            get
            {
                return _CartesianForm is not null;
            }
        }

        public bool HasNoCartesianForm
        {
            get
            {
                return _CartesianForm is null;
            }
        }

        [JsonIgnore]
        public Mdn CartesianForm
        {
            // Built from this number on first read and reused until a setter or ClearCartesianForm
            // drops it. Exp, Add, the indirect functions and the + and − operators all read
            // through here.
            get
            {
                if (HasNoCartesianForm)
                {
                    _CartesianForm = new Mdn(this);
                }

                return _CartesianForm;
            }
            // Protected so Set can store a cartesian form it already has instead of rebuilding it.
            protected set
            {
                _CartesianForm = value;
            }
        }

        public void ClearCartesianForm()
        {
            _CartesianForm = null;
        }

        //// LOCAL METHODS ////

        public void ValidateAngleIndex(int index)
        {
            // Valid angle indices run from 0 to Dimensions − 2; for example, 3 dimensions allows 0
            // and 1.
            if (index < 0 || index >= Dimensions - 1)
            {
                throw new ArgumentException(
                    string.Format("Invalid angle index {0}. Dimensions {1}.",
                    index, Dimensions));
            }
        }

        public void ValidateAnglePeriodIndex(int index)
        {
            if (index < 0 || index >= Dimensions - 1)
            {
                throw new ArgumentException(
                    string.Format("Invalid angle period index {0}. Dimensions {1}.",
                    index, Dimensions));
            }
        }

        public void ValidateAnglePeriods(int[] anglePeriods)
        {
            if (anglePeriods == null)
            {
                // A null array raises ArgumentException here, not ArgumentNullException;
                // RelationalSolution calls this only for non-null arrays.
                throw new ArgumentException("Missing angle periods.");
            }
            else if (anglePeriods.Length != Dimensions - 1)
            {
                throw new ArgumentException(
                    string.Format("Invalid number of angle periods {0}. Dimensions {1}.",
                    anglePeriods.Length, Dimensions));
            }
        }

        public void ValidateAnglePropagationIndex(int index)
        {
            // Propagation flags exist only for angles 1 and up, so there are Dimensions − 2 of
            // them, indexed from 0; a 2-dimensional number has none.
            if (index < 0 || index >= Dimensions - 2)
            {
                throw new ArgumentException(
                    string.Format("Invalid angle propagation index {0}. Dimensions {1}.",
                    index, Dimensions));
            }
        }

        public void ValidateAnglePropagations(bool[] anglePropagations)
        {
            if (anglePropagations == null)
            {
                throw new ArgumentException("Missing angle propagations.");
            }
            else if (anglePropagations.Length != Dimensions - 2)
            {
                throw new ArgumentException(
                    string.Format("Invalid number of angle propagations {0}. Dimensions {1}.",
                    anglePropagations.Length, Dimensions));
            }
        }

        public static void ValidateDimensions(int dimensions)
        {
            if (dimensions < Mdn.DimensionsMin || dimensions > Mdn.DimensionsMax)
            {
                throw new ArgumentException(
                    string.Format("Invalid dimensions {0}.", dimensions));
            }
        }

        public void ValidateEqualDimensions(int dimensions)
        {
            // The range check runs first, so an out-of-range argument reports invalid dimensions
            // rather than a mismatch.
            ValidateDimensions(dimensions);

            if (Dimensions != dimensions)
            {
                throw new ArgumentException(
                    string.Format("Different dimensions {0} and {1}.",
                    Dimensions, dimensions));
            }
        }

        public void ValidateEqualDimensions(Mpf mpf)
        {
            if (mpf == null)
            {
                throw new ArgumentNullException(
                    string.Format("Different dimensions {0} and that of a null MPF.",
                    Dimensions));
            }
            if (Dimensions != mpf.Dimensions)
            {
                throw new ArgumentException(
                    string.Format("Different dimensions {0} and {1}.",
                    Dimensions, mpf.Dimensions));
            }
        }

        public void Set(Mpf mpf)
        {
            if (mpf == null)
            {
                throw new ArgumentNullException("mpf");
            }

            ValidateEqualDimensions(mpf.Dimensions);

            OperationFlags = mpf.OperationFlags;

            // Radius is assigned first because its setter clears the cache. The angle copies write
            // into elements and bypass the setters, so the cache is set or cleared last.
            Radius = mpf.Radius;
            for (int i = 0; i < Dimensions - 1; i++)
            {
                Angles[i] = mpf.Angles[i];
            }
            if (mpf.HasCartesianForm)
            {
                // Cloned so the two numbers don't share one Mdn instance.
                CartesianForm = mpf.CartesianForm.Clone();
            }
            else
            {
                ClearCartesianForm();
            }
        }

        public void Set(double radius, double[] angles)
        {
            if (angles == null)
            {
                throw new ArgumentNullException("angles");
            }

            // The existing Angles array is filled element by element, so the caller's array is
            // never shared and the dimension count cannot change here.
            int newDimensions = angles.Length + 1;
            ValidateEqualDimensions(newDimensions);

            Radius = radius;
            for (int i = 0; i < Dimensions - 1; i++)
            {
                Angles[i] = angles[i];
            }
            // Needed because the element writes bypass the Angles setter.
            ClearCartesianForm();
        }

        public void Set(Mdn mdn)
        {
            if (mdn is null)
            {
                throw new ArgumentNullException("mdn");
            }

            // Converts cartesians x0..x(n−1) to polar. Angle 0 is Atan2(x1, x0), each later angle
            // i is Atan2(x(i+1), SqrtA of the sum of squares of x0..xi), and the radius is SqrtA
            // of all the squares. For (3, 4), angle 0 is Atan2(4, 3) and the radius is SqrtA(9 +
            // 16). For (1, 0, 1), angle 0 is Atan2(0, 1), angle 1 is Atan2(1, SqrtA(1)) and the
            // radius is SqrtA(2).
            int newDimensions = mdn.Cartesians.Length;
            ValidateEqualDimensions(newDimensions);

            OperationFlags = mdn.OperationFlags;

            Angles[0] = MathLib.Atan2(mdn.Cartesians[1], mdn.Cartesians[0]);
            // With this flag, a negative angle 0 is moved up by one full turn of Pi2.
            if (OperationFlags.HasFlag(
                MdnOperationFlags.FirstAngleMustBePositiveOnAtan))
            {
                if (Angles[0] < 0)
                {
                    Angles[0] += MathLib.Pi2;
                }
            }
            // sqrAcc keeps the running sum of squares of x0..xi as i advances, so each angle and
            // the final radius reuse it instead of summing again.
            double sqrAcc = MathLib.Sqr(mdn.Cartesians[0]);
            for (int i = 1; i < newDimensions - 1; i++)
            {
                sqrAcc += MathLib.Sqr(mdn.Cartesians[i]);
                Angles[i] = MathLib.Atan2(mdn.Cartesians[i + 1], MathLib.SqrtA(sqrAcc));
            }
            Radius = MathLib.SqrtA(sqrAcc +
                MathLib.Sqr(mdn.Cartesians[newDimensions - 1]));

            // Stored after Radius, because the Radius setter clears the cache and would discard it
            // if this were done earlier.
            CartesianForm = mdn.Clone();
        }

        public void SetAngle(int index, double u)
        {
            // Unlike the indexer, an out-of-range index raises ArgumentException with the index
            // and dimension count.
            ValidateAngleIndex(index);

            Angles[index] = u;
            ClearCartesianForm();
        }

        public override string ToString()
        {
            return string.Format("MPF D{0} R{1}", Dimensions, Radius);
        }

        //// OPERATIONS ////

        // OTHER OPERATIONS //

        public Mpf Cos(bool enforceDimensionalCorrectness)
        {
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // Forms (e^(w·this) + e^(−w·this)) / 2, where w is the number FromValueD2(1) builds.
            // Mul and Exp run in polar form, the sum runs in cartesian form, and the halving
            // divides by FromValueD1(2).
            Mpf positive = MulDnD2(1).Exp();
            Mpf negative = MulDnD2(-1);
            negative = negative.Exp();
            Mpf result = new Mpf(new Mdn(positive).Add(new Mdn(negative)));
            return result.DivDnD1(2);
        }

        public Mpf Cosh(bool enforceDimensionalCorrectness)
        {
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // (Exp(this) + Exp(−this)) / 2, with −this formed by CartesianForm.Negative() and
            // turned back into polar before Exp.
            Mpf positive = Exp();
            Mpf negative = new Mpf(CartesianForm.Negative());
            negative = negative.Exp();
            Mpf result = new Mpf(new Mdn(positive).Add(new Mdn(negative)));
            return result.DivDnD1(2);
        }

        // CORE FUNCTIONS //

        public Mpf Div(Mpf mpf) // CoreDivSimpleMath0ASPMath.
        {
            // Divides the radii and subtracts angles term by term; for example, radius 6 with
            // angle 0.75 over radius 3 with angle 0.25 gives radius 2 with angle 0.5. A zero
            // divisor radius follows double rules and yields infinity or NaN in the radius. Flags
            // come from the left operand.
            ValidateEqualDimensions(mpf);

            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = Angles[i] - mpf.Angles[i];
            }
            return new Mpf(Radius / mpf.Radius, angles, OperationFlags);
        }

        public Mpf DivDnD1(double value)
        {
            return Div(FromValueD1(value));
        }

        public Mpf DivDnD2(double value)
        {
            return Div(FromValueD2(value));
        }

        /// <summary>
        /// This function is different from the other core operations.
        /// </summary>
        public Mpf Exp()
        {
            // Reads the cartesian form (x0, x1, ...) and returns radius MathLib.Exp(x0) with
            // angles x1, x2 and so on, the same pattern as e^(a+bi) having size e^a and angle b in
            // two dimensions. For example, cartesians (0, 3) give radius Exp(0) and angle 3.
            double[] cartesians = CartesianForm.Cartesians;
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = cartesians[i + 1];
            }
            return new Mpf(MathLib.Exp(cartesians[0]), angles, OperationFlags);
        }

        public bool HasChanges(Mpf mpf)
        {
            // A null or differently sized argument counts as changed; otherwise the angles are
            // compared with exact equality and no tolerance.
            if (mpf == null)
            {
                return true;
            }

            if (Dimensions != mpf.Dimensions)
            {
                return true;
            }

            for (int i = 0; i < Dimensions - 1; i++)
            {
                if (Angles[i] != mpf.Angles[i])
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsEqualRadiusWithinEps(
            Mpf mpf, double equalityPrecision = EqualityPrecision)
        {
            ValidateEqualDimensions(mpf);

            return MathLib.IsEqualWithinEps(Radius, mpf.Radius, equalityPrecision);
        }

        public bool IsEqualRadiusWithinEps(
            double radius, double equalityPrecision = EqualityPrecision)
        {
            return MathLib.IsEqualWithinEps(Radius, radius, equalityPrecision);
        }

        public bool IsEqualPolarFormWithinEps(
            Mpf mpf, double equalityPrecision = EqualityPrecision)
        {
            ValidateEqualDimensions(mpf);

            // Both sides are reduced first, so forms that differ only by the whole turns, mirrors
            // or negative radius that Reduced removes compare equal.
            Mpf thisR = Reduced();
            Mpf mpfR = mpf.Reduced();

            if (!MathLib.IsEqualWithinEps(thisR.Radius, mpfR.Radius, equalityPrecision))
            {
                return false;
            }

            for (int i = 0; i < Dimensions - 1; i++)
            {
                if (!MathLib.IsEqualWithinEps(thisR.Angles[i], mpfR.Angles[i], equalityPrecision))
                {
                    return false;
                }
            }

            return true;
        }

        public bool HasError()
        {
            if (MathLib.HasError(Radius))
            {
                return true;
            }
            for (int i = 0; i < Dimensions - 1; i++)
            {
                if (MathLib.HasError(Angles[i]))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsZeroWithinEps()
        {
            // Only the radius is checked, so any set of angles passes.
            return MathLib.IsZeroWithinEps(Radius, MathLib.EqualityPrecision);
        }

        public Mdn LnA(int loopLnCount = 1)
        {
            // When the flag is set, the logarithm is taken of the reduced number, so extra whole
            // turns stored in the angles don't reach the result.
            Mpf mpf = OperationFlags.HasFlag(
                MdnOperationFlags.ReduceBeforeSelectOperations) ?
                Reduced() : this;

            // The inverse layout of Exp: x0 holds the log of the radius from MathLib.LoopLnA with
            // loopLnCount, and x1 onward hold the angles unchanged.
            double[] cartesians = new double[Dimensions];
            cartesians[0] = MathLib.LoopLnA(mpf.Radius, loopLnCount);
            for (int i = 0; i < Dimensions - 1; i++)
            {
                cartesians[i + 1] = mpf.Angles[i];
            }
            return new Mdn(cartesians, OperationFlags);
        }

        /// <summary>
        /// SPM algorithm.
        /// </summary>
        public Mdn LnS(int loopLnCount = 1)
        {
            Mpf mpf = OperationFlags.HasFlag(
                MdnOperationFlags.ReduceBeforeSelectOperations) ?
                Reduced() : this;

            double[] cartesians = new double[Dimensions];
            // Same layout as LnA, with the radius log from MathLib.LoopLnS.
            cartesians[0] = MathLib.LoopLnS(mpf.Radius, loopLnCount);
            for (int i = 0; i < Dimensions - 1; i++)
            {
                cartesians[i + 1] = mpf.Angles[i];
            }
            return new Mdn(cartesians, OperationFlags);
        }

        public Mpf LogA(Mpf baseLog, bool enforceDimensionalCorrectness)
        {
            ValidateEqualDimensions(baseLog);
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // ln(this) / ln(base), each logarithm converted back to polar before the polar
            // division.
            return new Mpf(LnA()).Div(new Mpf(baseLog.LnA()));
        }

        /// <summary>
        /// SPM Algorithm.
        /// </summary>
        public Mpf LogS(Mpf baseLog, bool enforceDimensionalCorrectness)
        {
            ValidateEqualDimensions(baseLog);
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // Same as LogA, using LnS for both logarithms.
            return new Mpf(LnS()).Div(new Mpf(baseLog.LnS()));
        }

        /// <summary>
        /// Multiplies the radii and adds the angles; for example, radius 2 with angle 0.5 times
        /// radius 3 with angle 0.25 gives radius 6 with angle 0.75. Flags come from the left
        /// operand.
        /// </summary>
        public Mpf Mul(Mpf mpf) // CoreMulSimpleMath0ASPMath.
        {
            ValidateEqualDimensions(mpf);

            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = Angles[i] + mpf.Angles[i];
            }
            return new Mpf(Radius * mpf.Radius, angles, OperationFlags);
        }

        public Mpf MulDnD1(double value)
        {
            return Mul(FromValueD1(value));
        }

        public Mpf MulDnD2(double value)
        {
            return Mul(FromValueD2(value));
        }

        /// <summary>
        /// This function is different from the other operations and is not core.
        /// </summary>
        public Mpf PhiOutside(double limit)
        {
            Mpf result = Clone();
            // Only the radius goes through MathLib.PhiOutside; the angles are kept as they are.
            result.Radius = MathLib.PhiOutside(result.Radius, limit, false);
            return result;
        }

        public Mpf PhiAlways(double limit)
        {
            Mpf result = Clone();
            // As PhiOutside, but through MathLib.PhiAlways.
            result.Radius = MathLib.PhiAlways(result.Radius, limit, false);
            return result;
        }

        public Mpf Polaroid()
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = Angles[i];
            }
            // Same angles with radius 1.
            return new Mpf(1, angles, OperationFlags);
        }

        public Mpf PowA(Mpf mpf, bool enforceDimensionalCorrectness)
        {
            ValidateEqualDimensions(mpf);
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }
            // Computes this^mpf as Exp(ln(this) · mpf). LnA gives an Mdn, which is converted to
            // polar, multiplied by the exponent in polar form, then exponentiated through its
            // cartesian form.
            return new Mpf(LnA()).Mul(mpf).Exp();
        }

        /// <summary>
        /// SPM Algorithm.
        /// </summary>
        public Mpf PowS(Mpf mpf, bool enforceDimensionalCorrectness)
        {
            ValidateEqualDimensions(mpf);
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }
            // Same chain as PowA, starting from LnS.
            return new Mpf(LnS()).Mul(mpf).Exp();
        }

        public Mpf PowDnD1A(double power)
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                // Scales each angle by the power and raises the radius through MathLib.PowA; power
                // 2 doubles every angle as Sqr does.
                angles[i] = power * Angles[i];
            }
            return new Mpf(MathLib.PowA(Radius, power), angles, OperationFlags);
        }

        /// <summary>
        /// SPM.
        /// </summary>
        public Mpf PowDnD1S(double power)
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = power * Angles[i];
            }
            return new Mpf(MathLib.PowS(Radius, power), angles, OperationFlags);
        }

        public Mpf PowD1DnA(double basePow)
        {
            // Computes base^this as exp(ln(base) · this). The cartesian form is scaled by ln(base)
            // and run through the Exp pattern, so x0 sets the radius and x1 onward set the angles.
            // When lnbase is 1 this repeats Exp().
            double lnbase = MathLib.LnA(basePow);
            double[] cartesians = CartesianForm.Cartesians;
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = lnbase * cartesians[i + 1];
            }
            return new Mpf(MathLib.Exp(lnbase * cartesians[0]), angles, OperationFlags);
        }

        /// <summary>
        /// SPM Algorithm.
        /// </summary>
        public Mpf PowD1DnS(double basePow)
        {
            // Same as PowD1DnA, with the base log from MathLib.LnS.
            double lnbase = MathLib.LnS(basePow);
            double[] cartesians = CartesianForm.Cartesians;
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = lnbase * cartesians[i + 1];
            }
            return new Mpf(MathLib.Exp(lnbase * cartesians[0]), angles, OperationFlags);
        }

        public Mdn ProjectToCartesian()
        {
            // Each of the first Dimensions − 1 coordinates is the radius times the matching angle,
            // and the last coordinate is 0. For example, radius 2 with angles [0.5, 1] gives (1,
            // 2, 0).
            double[] cartesians = new double[Dimensions];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                cartesians[i] = Radius * Angles[i];
            }
            cartesians[Dimensions - 1] = 0;
            return new Mdn(cartesians, OperationFlags);
        }

        public static Mpf Random(int dimensions, double radiusMin, double radiusMax,
            MdnOperationFlags operationFlags = MdnOperationFlags.None)
        {
            ValidateDimensions(dimensions);

            // The radius is drawn between radiusMin and radiusMax, angle 0 between 0 and Pi2, and
            // every later angle between −Pi1_2 and Pi1_2.
            double radius = MathLib.Random(radiusMin, radiusMax);

            double[] angles = new double[dimensions - 1];
            angles[0] = MathLib.Random(0, MathLib.Pi2);
            for (int i = 1; i < dimensions - 1; i++)
            {
                angles[i] = MathLib.Random(-MathLib.Pi1_2, MathLib.Pi1_2);
            }

            return new Mpf(radius, angles, operationFlags);
        }

        public Mpf Redimension(int dimensions, bool keepExistingDimensions)
        {
            ValidateDimensions(dimensions);

            // keepExistingDimensions keeps this number's size but still copies only the angles
            // both sizes share. From 4 dimensions to 3 with keep true, the size stays 4, angles 0
            // and 1 are copied and angle 2 becomes 0. With keep false, the result has 3 dimensions
            // and angles 0 and 1. From 3 to 5 with keep false, angles 2 and 3 are 0.
            int finalDimensions = keepExistingDimensions ?
                Dimensions : dimensions;

            double[] angles = new double[finalDimensions - 1];

            int minDimensions = MathLib.Lowest(Dimensions, dimensions);
            for (int i = 0; i < minDimensions - 1; i++)
            {
                angles[i] = Angles[i];
            }

            for (int i = minDimensions - 1; i < finalDimensions - 1; i++)
            {
                angles[i] = 0;
            }

            return new Mpf(Radius, angles, OperationFlags);
        }

        public Mpf Reduced(out int[] anglePeriods, out bool radiusPropagation,
            out bool[] anglePropagations)
        {
            // anglePeriods[k] counts the whole Pi2 turns taken out of angle k;
            // anglePropagations[k] tells whether angle k + 1 was mirrored; radiusPropagation tells
            // whether the radius was negative.
            anglePeriods = new int[Dimensions - 1];
            anglePropagations = new bool[Dimensions - 2];

            double radius;
            bool propagation;

            // A negative radius is made positive and starts a pending flip (propagation) that the
            // angles below must absorb.
            if (Radius >= 0)
            {
                radius = Radius;
                propagation = false;
                radiusPropagation = false;
            }
            else
            {
                radius = -Radius;
                propagation = true;
                radiusPropagation = true;
            }

            double[] angles = new double[Dimensions - 1];

            double u;
            // Walks from the highest angle down to angle 1, so a flip raised at a higher angle
            // reaches every lower one. Each angle, negated while a flip is pending, is split by
            // Quot and Rest with Pi2 into whole turns and a remainder, then folded by the three
            // cases below.
            for (int i = Dimensions - 1; i > 1; i--)
            {
                u = propagation ? -Angles[i - 1] : Angles[i - 1];
                anglePeriods[i - 1] = MathLib.Quot(u, MathLib.Pi2);
                u = MathLib.Rest(u, MathLib.Pi2);

                if (u <= MathLib.Pi1_2)
                {
                    angles[i - 1] = u;
                    anglePropagations[i - 2] = false;
                }
                else if (u < MathLib.Pi3_2)
                {
                    // Between Pi1_2 and Pi3_2, the angle is mirrored about Pi1_2 to Pi − u. For
                    // example, with radius 2 and angles [0.5, 2.0], taking Quot as 0 and Rest as
                    // 2.0 for 2.0, it falls here and becomes Pi − 2.0. That starts a flip, so
                    // angle 0 is then taken as 0.5 − Math.PI before its own split.
                    angles[i - 1] = MathLib.Pi - u;
                    // Each mirror toggles the flip, so a second mirror cancels it. While it is
                    // pending, every lower angle is negated and angle 0 is shifted by pi.
                    propagation = !propagation;
                    anglePropagations[i - 2] = true;
                }
                else
                {
                    // From Pi3_2 upward, one more turn is taken off and the period count goes up
                    // by one. This keeps turns times Pi2 plus the angle unchanged: (q + 1)·Pi2 +
                    // (u − Pi2) equals q·Pi2 + u.
                    angles[i - 1] = u - MathLib.Pi2;
                    anglePeriods[i - 1]++;
                    anglePropagations[i - 2] = false;
                }
            }

            // Angle 0 is not folded; it is only split by Quot and Rest, after a shift by pi if a
            // flip is still pending.
            u = propagation ? Angles[0] - Math.PI : Angles[0];
            anglePeriods[0] = MathLib.Quot(u, MathLib.Pi2);
            angles[0] = MathLib.Rest(u, MathLib.Pi2);

            return new Mpf(radius, angles, OperationFlags);
        }

        public Mpf Reduced()
        {
            int[] anglePeriods;
            bool radiusPropagation;
            bool[] anglePropagations;
            // The same reduction, with its records discarded.
            return Reduced(out anglePeriods, out radiusPropagation,
                out anglePropagations);
        }

        public Mpf ReducedRelationalSolution()
        {
            int[] anglePeriods;
            bool radiusPropagation;
            bool[] anglePropagations;
            // Reduces, then hands the records straight to RelationalSolution with reduceFirst
            // false. The solution is thus built from the reduced number, with the turns, sign and
            // mirrors that the reduction removed replayed onto it.
            return Reduced(out anglePeriods, out radiusPropagation,
                out anglePropagations).RelationalSolution(false, anglePeriods,
                radiusPropagation, anglePropagations);
        }

        public Mpf RelationalSolution(bool reduceFirst, int[] anglePeriods,
            bool radiusPropagation, bool[] anglePropagations)
        {
            // Null periods or propagations are allowed and mean no turns to add or no mirrors to
            // replay; non-null arrays must match this number's dimensions.
            if (anglePeriods != null)
            {
                ValidateAnglePeriods(anglePeriods);
            }
            if (anglePropagations != null)
            {
                ValidateAnglePropagations(anglePropagations);
            }

            Mpf source = reduceFirst ? Reduced() : this;

            double radius;
            double[] angles = new double[source.Dimensions - 1];

            // Two dimensions have one angle and no propagation flags. A negated radius is balanced
            // by a half turn on angle 0, and then the stored whole turns are added back.
            if (source.Dimensions == 2)
            {
                if (radiusPropagation)
                {
                    radius = -source.Radius;
                    angles[0] = source.Angles[0] + Math.PI;
                }
                else
                {
                    radius = source.Radius;
                    angles[0] = source.Angles[0];
                }
                if (anglePeriods != null)
                {
                    angles[0] += anglePeriods[0] * MathLib.Pi2;
                }
            }
            else
            {
                // For more dimensions, the flip state is replayed from the top angle down, as in
                // Reduced. A mirrored angle met while no flip is pending becomes Pi − angle and
                // starts one. A mirrored angle met while a flip is pending gets Math.PI added and
                // ends it. An unmirrored angle is negated while a flip is pending.
                bool propagation = false;
                if (radiusPropagation)
                {
                    radius = -source.Radius;
                    propagation = true;
                }
                else
                {
                    radius = source.Radius;
                }

                for (int i = source.Dimensions - 1; i > 1; i--)
                {
                    if (propagation)
                    {
                        if (anglePropagations != null && anglePropagations[i - 2])
                        {
                            angles[i - 1] = source.Angles[i - 1] + Math.PI;
                            propagation = false;
                        }
                        else
                        {
                            angles[i - 1] = -source.Angles[i - 1];
                        }
                    }
                    else
                    {
                        if (anglePropagations != null && anglePropagations[i - 2])
                        {
                            angles[i - 1] = Math.PI - source.Angles[i - 1];
                            propagation = true;
                        }
                        else
                        {
                            angles[i - 1] = source.Angles[i - 1];
                        }
                    }
                    // Whole turns are added after the mirror step, so they shift the rebuilt angle
                    // rather than the source angle.
                    if (anglePeriods != null)
                    {
                        angles[i - 1] += anglePeriods[i - 1] * MathLib.Pi2;
                    }
                }
                if (propagation)
                {
                    // A flip still pending at angle 0 becomes a half turn, added or subtracted
                    // according to where angle 0 sits in its turn. For example, if Rest gives 1 it
                    // adds Math.PI, and if it gives 4 it subtracts it.
                    double wrappedFirstAngle = MathLib.Rest(source.Angles[0], MathLib.Pi2);
                    angles[0] = source.Angles[0] +
                        (wrappedFirstAngle < MathLib.Pi ? Math.PI : -Math.PI);
                }
                else
                {
                    angles[0] = source.Angles[0];
                }
                if (anglePeriods != null)
                {
                    angles[0] += anglePeriods[0] * MathLib.Pi2;
                }
            }

            return new Mpf(radius, angles, OperationFlags);
        }

        public Mpf Rotate(double[] angles)
        {
            if (angles == null)
            {
                throw new ArgumentNullException("angles");
            }

            int newDimensions = angles.Length + 1;
            // Adds each given angle to the matching angle and keeps the radius; the array must
            // have one entry per angle.
            ValidateEqualDimensions(newDimensions);

            double[] newAngles = new double[Dimensions - 1];

            for (int i = 0; i < Dimensions - 1; i++)
            {
                newAngles[i] = Angles[i] +
                    angles[i];
            }
            return new Mpf(Radius, newAngles, OperationFlags);
        }

        public Mpf Sin(bool enforceDimensionalCorrectness)
        {
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // Forms (e^(w·this) − e^(−w·this)) divided by FromValueD2(2), where w is the number
            // FromValueD2(1) builds. The exponentials and the division are polar, and the
            // subtraction is cartesian.
            Mpf positive = MulDnD2(1).Exp();
            Mpf negative = MulDnD2(-1);
            negative = negative.Exp();
            Mpf result = new Mpf(new Mdn(positive).Sub(new Mdn(negative)));
            return result.DivDnD2(2);
        }

        public Mpf Sinh(bool enforceDimensionalCorrectness)
        {
            if (enforceDimensionalCorrectness)
            {
                ValidateEqualDimensions(2);
            }

            // (Exp(this) − Exp(−this)) / 2, with −this taken from CartesianForm.Negative().
            Mpf positive = Exp();
            Mpf negative = new Mpf(CartesianForm.Negative());
            negative = negative.Exp();
            Mpf result = new Mpf(new Mdn(positive).Sub(new Mdn(negative)));
            return result.DivDnD1(2);
        }

        public Mpf Sqr()
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                angles[i] = 2 * Angles[i];
            }
            // Squares the radius and doubles each angle; for example, radius 3 with angle 0.5
            // gives radius MathLib.Sqr(3) with angle 1.0.
            return new Mpf(MathLib.Sqr(Radius), angles, OperationFlags);
        }

        public Mpf SqrtA()
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                // Halving the stored angles picks one root: angle 3 gives 1.5, but the same
                // direction stored as 3 + Pi2 gives 1.5 + pi.
                angles[i] = Angles[i] / 2;
            }
            return new Mpf(MathLib.SqrtA(Radius), angles, OperationFlags);
        }

        public Mpf SqrtS()
        {
            double[] angles = new double[Dimensions - 1];
            for (int i = 0; i < Dimensions - 1; i++)
            {
                // Same angle halving as SqrtA, with the radius root from MathLib.SqrtS.
                angles[i] = Angles[i] / 2;
            }
            return new Mpf(MathLib.SqrtS(Radius), angles, OperationFlags);
        }

        public Mpf Tan(bool enforceDimensionalCorrectness)
        {
            // Sin over Cos by polar division; the dimension check, when enabled, runs in both
            // calls.
            return Sin(enforceDimensionalCorrectness)
                .Div(Cos(enforceDimensionalCorrectness));
        }

        //// INDIRECT FUNCTIONS ////

        // CORE INDIRECT FUNCTIONS //

        public Mdn Abs()
        {
            // These answer from the cached cartesian form and build it on first use. They return
            // Mdn or scalars, except ProjectToPolar, which returns an Mpf.
            return CartesianForm.Abs();
        }

        public Mdn Add(Mdn mdn)
        {
            return CartesianForm.Add(mdn);
        }

        public Mdn AddOnAxis(int axis, double a)
        {
            return CartesianForm.AddOnAxis(axis, a);
        }

        public Mdn AddOnAxes(int axis1, double a1, int axis2, double a2)
        {
            return CartesianForm.AddOnAxes(axis1, a1, axis2, a2);
        }

        public double CartesiansProduct()
        {
            return CartesianForm.CartesiansProduct();
        }

        public double CartesiansSum()
        {
            return CartesianForm.CartesiansSum();
        }

        public double CartesiansSumOfProducts(Mdn mdn)
        {
            return CartesianForm.CartesiansSumOfProducts(mdn);
        }

        public double Distance(Mdn mdn)
        {
            return CartesianForm.Distance(mdn);
        }

        public Mpf ProjectToPolar(double radius = 1)
        {
            return CartesianForm.ProjectToPolar(radius);
        }

        public Mdn Sub(Mdn mdn)
        {
            return CartesianForm.Sub(mdn);
        }

        //// OPERATOR OVERLOADS ////

        // ADD FUNCTION //
        public static Mdn operator +(Mpf mpf1, Mpf mpf2)
        {
            // + and − work through the cartesian forms and return Mdn, while *, / and ^ stay polar
            // and return Mpf.
            return mpf1.CartesianForm.Add(mpf2.CartesianForm);
        }

        public static Mdn operator +(Mpf mpf, double value)
        {
            // A scalar is added on axis 0 only; value + mpf does the same.
            return mpf.AddOnAxis(0, value);
        }

        public static Mdn operator +(double value, Mpf mpf)
        {
            return mpf.AddOnAxis(0, value);
        }

        // SUB FUNCTION //
        public static Mdn operator -(Mpf mpf1, Mpf mpf2)
        {
            return mpf1.CartesianForm.Sub(mpf2.CartesianForm);
        }

        public static Mdn operator -(Mpf mpf, double value)
        {
            return mpf.AddOnAxis(0, -value);
        }

        public static Mdn operator -(double value, Mpf mpf)
        {
            // value − mpf negates the cartesian form and then adds value on axis 0.
            return mpf.CartesianForm.Negative().AddOnAxis(0, value);
        }

        // MUL FUNCTION //
        public static Mpf operator *(Mpf mpf1, Mpf mpf2)
        {
            return mpf1.Mul(mpf2);
        }

        public static Mpf operator *(Mdn mdn, Mpf mpf)
        {
            // The Mdn side is converted through its PolarForm before the polar multiply; the mixed
            // / and ^ operators do the same.
            return mdn.PolarForm.Mul(mpf);
        }

        public static Mpf operator *(Mpf mpf, Mdn mdn)
        {
            return mpf.Mul(mdn.PolarForm);
        }

        public static Mpf operator *(Mpf mpf, double value)
        {
            return mpf.MulDnD1(value);
        }

        public static Mpf operator *(double value, Mpf mpf)
        {
            return mpf.MulDnD1(value);
        }

        // DIV FUNCTION //
        public static Mpf operator /(Mpf mpf1, Mpf mpf2)
        {
            return mpf1.Div(mpf2);
        }

        public static Mpf operator /(Mdn mdn, Mpf mpf)
        {
            return mdn.PolarForm.Div(mpf);
        }

        public static Mpf operator /(Mpf mpf, Mdn mdn)
        {
            return mpf.Div(mdn.PolarForm);
        }

        public static Mpf operator /(Mpf mpf, double value)
        {
            return mpf.DivDnD1(value);
        }

        // POW FUNCTION //
        public static Mpf operator ^(Mpf mpf1, Mpf mpf2)
        {
            // ^ is overloaded here as a power but keeps C#'s XOR precedence, below +, −, * and /,
            // so a * b ^ c parses as (a * b) ^ c. All power operators use the A variants with no
            // two-dimension check.
            return mpf1.PowA(mpf2, false);
        }

        public static Mpf operator ^(Mdn mdn, Mpf mpf)
        {
            return mdn.PolarForm.PowA(mpf, false);
        }

        public static Mpf operator ^(Mpf mpf, Mdn mdn)
        {
            return mpf.PowA(mdn.PolarForm, false);
        }

        public static Mpf operator ^(Mpf mpf, double value)
        {
            // mpf ^ value raises the radius and scales the angles through PowDnD1A.
            return mpf.PowDnD1A(value);
        }

        public static Mpf operator ^(double value, Mpf mpf)
        {
            // value ^ mpf treats value as the base and goes through PowD1DnA.
            return mpf.PowD1DnA(value);
        }
    }
}
