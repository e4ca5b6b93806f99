using System;
using System.Linq;

using Newtonsoft.Json;

namespace Got.Libraries
{
  /// <summary>Multidimensional number class.</summary>
  public class Mdn
  {
    /// <summary>
    /// Threshold used by CanConvertToPolar: factors whose magnitude is below it are counted as too
    /// small for a reliable cartesian-to-polar conversion.
    /// </summary>
    private static readonly double EpsilonForPolarConversion = Math.Pow(10.0, MathLib.EpsilonPow / 3);

    /// <summary>The minimum number of Mdn dimensions supported by this class.</summary>
    public const int DimensionsMin = 2;

    /// <summary>The maximum number of Mdn dimensions supported by this class.</summary>
    public const int DimensionsMax = 10000;

    /// <summary>The default value of operation flags.</summary>
    public const MdnOperationFlags OperationFlagsDef = MdnOperationFlags.None;

    /// <summary>The default value of the equality precision.</summary>
    public const double EqualityPrecision = 1e-9;

    /// <summary>The number of dimensions.</summary>
    protected int _Dimensions;

    /// <summary>The cartesian factors array.</summary>
    protected double[] _Cartesians;

    /// <summary>Operation flags (algorithm selectors).</summary>
    private MdnOperationFlags _OperationFlags;

    /// <summary>The corresponding value in MPF (N form).</summary>
    protected Mpf _PolarForm;

    /// <summary>Returns an uninitialized instance of Mdn.</summary>
    protected Mdn() {
    }

    /// <summary>It creates an Mdn initialized by default (i.e., all cartesian values are 0-s).</summary>
    public Mdn(int dimensions, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      OperationFlags = operationFlags;
      Cartesians = new double[dimensions];
    }

    /// <summary>It copies the specified array as the cartesian factors of the Mdn.</summary>
    public Mdn(double[] cartesians, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      OperationFlags = operationFlags;
      // The array is stored as given, not copied. Later writes into it change this Mdn without
      // clearing a polar form already cached.
      Cartesians = cartesians;
    }

    /// <summary>It clones the specified instance of Mdn.</summary>
    public Mdn(Mdn mdn)
    {
      if (mdn == null) throw new ArgumentNullException(nameof(mdn));
      // The next line reads Dimensions to size the array, so the field is set directly first. The
      // Cartesians setter then sets it again from the array length.
      _Dimensions = mdn.Dimensions;
      // Flags and cartesians are assigned before the polar form is copied, because both setters
      // clear the cache.
      OperationFlags = mdn.OperationFlags;
      Cartesians = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) Cartesians[d] = mdn.Cartesians[d];
      // Cloned so that the two instances never share a cached Mpf.
      if (mdn.HasPolarForm) PolarForm = mdn.PolarForm.Clone();
    }

    /// <summary>It creates an Mdn instance from the specified polar form (MPF instance).</summary>
    public Mdn(Mpf mpf)
    {
      if (mpf == null) throw new ArgumentNullException(nameof(mpf));
      // Sizing the array here also validates and sets Dimensions, which Set needs for its equality
      // check. Set assigns the flags.
      Cartesians = new double[mpf.Dimensions];
      Set(mpf);
    }

    /// <summary>It converts a polar form (MPF instance) to the Mdn instance</summary>
    public static implicit operator Mdn(Mpf mpf)
    {
      return new Mdn(mpf);
    }

    /// <summary>It clones this Mdn instance.</summary>
    public Mdn Clone()
    {
      double[] factors = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) factors[d] = Cartesians[d];
      // Only the cartesians and flags are copied, and the clone rebuilds its polar form on first
      // use. The copy constructor instead clones the cache.
      return new Mdn(factors, OperationFlags);
    }

    /// <summary>It returns the specified Nan value on all axes.</summary>
    public static Mdn FromError(int dimensions, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      double[] factors = new double[dimensions];
      for (int d = 0; d < dimensions; d++) factors[d] = double.NaN;
      return new Mdn(factors, operationFlags);
    }

    /// <summary>Generates a new MDN with the specified dimensions and the specified distance on the D1 axis.</summary>
    public static Mdn FromValueD1(int dimensions, double value, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      return FromValueOnAxis(dimensions, 0, value, operationFlags);
    }

    /// <summary>It creates an Mdn with the same number of dimensions of the caller Mdn, but with the specified distance on the D1 axis.</summary>
    public Mdn FromValueD1(double value)
    {
      return FromValueOnAxis(Dimensions, 0, value, OperationFlags);
    }

    /// <summary>Generates a new MDN with the specified dimensions and the specified distance on the D2 axis.</summary>
    public static Mdn FromValueD2(int dimensions, double value, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      return FromValueOnAxis(dimensions, 1, value, operationFlags);
    }

    /// <summary>It creates an Mdn with the same number of dimensions of the caller Mdn, but with the specified distance on the D2 axis.</summary>
    public Mdn FromValueD2(double value)
    {
      return FromValueOnAxis(Dimensions, 1, value, OperationFlags);
    }

    /// <summary>It creates an Mdn with the specified dimensions and the same distance on all axes.</summary>
    public static Mdn FromValueOnAllAxes(int dimensions, double value, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      double[] cartesians = new double[dimensions];
      for (int d = 0; d < dimensions; d++) cartesians[d] = value;
      return new Mdn(cartesians, operationFlags);
    }

    /// <summary>It creates an Mdn with the specified dimensions and the specified distances on the specified axes.</summary>
    public static Mdn FromValuesOnAxes(int dimensions,
      int axis1, double a1, int axis2, double a2, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      ValidateCartesianIndex(dimensions, axis1);
      ValidateCartesianIndex(dimensions, axis2);
      double[] cartesians = new double[dimensions];
      // With equal axes a2 overwrites a1.
      cartesians[axis1] = a1;
      cartesians[axis2] = a2;
      return new Mdn(cartesians, operationFlags);
    }

    /// <summary>It creates an Mdn with the current Mdn dimensions and with the current Mdn distances only on the specified axes.</summary>
    public Mdn FromValuesOnAxes(params int[] axes)
    {
      // All indices are checked before any copy. An empty list returns a zero Mdn, and repeated
      // axes are harmless.
      foreach (int axis in axes) ValidateCartesianIndex(Dimensions, axis);
      double[] cartesians = new double[Dimensions];
      foreach (int axis in axes) cartesians[axis] = Cartesians[axis];
      return new Mdn(cartesians, OperationFlags);
    }

    /// <summary>It creates an Mdn with the specified dimensions and the specified distance on the specified axis.</summary>
    public static Mdn FromValueOnAxis(int dimensions, int axis, double a, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      ValidateCartesianIndex(dimensions, axis);
      double[] cartesians = new double[dimensions];
      cartesians[axis] = a;
      return new Mdn(cartesians, operationFlags);
    }

    ///<summary>Gets or sets the distance of this Mdn from origin on the specified axis.</summary>
    public double this[int index] {
      get { return Cartesians[index]; }
      // Any write through the indexer drops the cached polar form. An index outside
      // 0..Dimensions−1 throws from the array.
      set { Cartesians[index] = value; ClearPolarForm(); }
    }

    /// <summary>Gets the Mdn number of dimensions.</summary>
    [JsonIgnore]
    public int Dimensions { get { return _Dimensions; } }

    /// <summary>Gets the Mdn number of dimensions [alias of the .Dimensions property].</summary>
    [JsonIgnore]
    public int d { get { return _Dimensions; } }

    /// <summary>Gets or sets the Mdn cartesian factors array.</summary>
    [JsonIgnore]
    public double[] Cartesians {
      get { return _Cartesians; }
      set {
        // Null and lengths outside 2..10000 are rejected before any field changes.
        if (value == null) throw new ArgumentException("The MDN doesn't contain any cartesian factors.");
        int dimensions = value.Length;
        ValidateDimensions(dimensions);
        _Dimensions = dimensions;
        // Only the reference is kept. Writes into the returned array, or through a, bypass
        // ClearPolarForm, so a cached polar form stays until the indexer, this setter or
        // ClearPolarForm is used.
        _Cartesians = value;
        ClearPolarForm();
      }
    }

    ///<summary>Gets or sets the Mdn cartesian factors array [alias of the .Cartesians property].</summary>
    public double[] a { get { return Cartesians; } set { Cartesians = value; } }

    /// <summary>Gets the the Mdn distance from origin (MPF form value of radius).</summary>
    [JsonIgnore]
    public double RadiusA { get { return MathLib.SqrtA(RadiusSqr); } set { Mpf mpf = new Mpf(this); mpf.Radius = value; Set(mpf); } }

    /// <summary>Gets the the Mdn distance from origin (cartesian form value).</summary>
    [JsonIgnore]
    public double RadiusSqr {
      get {
        double s = 0;
        // The sum of squares comes straight from the cartesians, never from the polar cache; (3,
        // 4) gives 25.
        for (int d = 0; d < Dimensions; d++) s += MathLib.Sqr(Cartesians[d]);
        return s;
      }
    }

    /// <summary>Gets or sets the Mdn distance from origin.</summary>
    [JsonIgnore]
    public double ra { get { return RadiusA; } set { RadiusA = value; } }

    /// <summary>Operation flags (algorithm selector).</summary>
    [JsonIgnore]
    [System.ComponentModel.Browsable(false)]
    public MdnOperationFlags OperationFlags {
      get { return _OperationFlags; }
      // Changing the flags drops the cache, so the next polar read rebuilds it from the
      // cartesians.
      set { _OperationFlags = value; ClearPolarForm(); }
    }

    /// <summary>Returns true if the Mdn has a polar form.</summary>
    public bool HasPolarForm { get { return _PolarForm != null; } }

    /// <summary>Returns true if the Mdn has no polar form.</summary>
    public bool HasNoPolarForm { get { return _PolarForm == null; } }

    /// <summary>Gets or sets the MPF instance of the Mdn.</summary>
    [JsonIgnore]
    public Mpf PolarForm {
      get {
        // The polar form is built from the cartesians on first read and reused until a setter that
        // changes the cartesians or the flags clears it.
        if (HasNoPolarForm) _PolarForm = new Mpf(this);
        return _PolarForm;
      }
      protected set { _PolarForm = value; }
    }

    /// <summary>Gets an angle of the Mdn.</summary>
    public double GetAngle(int index)
    {
      // Reading an angle builds the polar form if none is cached.
      PolarForm.ValidateAngleIndex(index);
      return PolarForm.Angles[index];
    }

    /// <summary>Sets an angle of the Mdn.</summary>
    public void SetAngle(int index, double angle)
    {
      PolarForm.ValidateAngleIndex(index);
      // Edits the cached Mpf in place. Set then rebuilds the cartesians from it and stores a clone
      // as the new cache.
      PolarForm.Angles[index] = angle;
      Set(PolarForm);
    }

    /// <summary>Clears the MPF instance of the Mdn.</summary>
    public void ClearPolarForm()
    {
      _PolarForm = null;
    }

    /// <summary>Verifies the algorithms in this class.</summary>
    public static bool VerifyAlgorithms(int dimensions)
    {
      Mdn mdn1 = Random(dimensions, 0.0, 1000.0, MdnOperationFlags.None); // 0.0, 1000.0 are arbitrary but ordinary values.
      Mpf mpf1 = mdn1.PolarForm;
      // The round trip cartesian → polar → cartesian must reproduce every factor within
      // EqualityPrecision. On failure the message reports how many factors fall below the polar
      // conversion threshold.
      if (!mdn1.IsEqualCartesianFormWithinEps(new Mdn(mpf1), EqualityPrecision)) {
        int n = mdn1.CanConvertToPolar();
        string s = $"\n\n{n} / {mdn1.Cartesians.Length} cartesian factors are so small that the conversion\nfrom cartesian to polar form may be incorrect.\n\nThis usually happens with large a number of dimensions and when the first\ncartesian factors are small and the last are huge.";
        throw new InvalidOperationException("Cartesian factors verification failed." + (n > 0 ? s : ""));
      }
      Mpf mpf2 = mpf1.ReducedRelationalSolution();
      // The reduced solution of the polar form must match the polar form itself within
      // EqualityPrecision.
      if (!mpf1.IsEqualPolarFormWithinEps(mpf2, EqualityPrecision)) throw new InvalidOperationException("Polar solution verification failed.");
      Mpf mpf4 = Mpf.Random(dimensions, 0.0, 1e6, MdnOperationFlags.None);
      Mpf mpf5 = Mpf.Random(dimensions, 0.0, 1e6, MdnOperationFlags.None);
      // The radius of a product must equal the product of the radii, checked at the tighter
      // tolerance of 1e-12.
      double radius1 = mpf4.Radius * mpf5.Radius;
      double radius2 = (mpf4 * mpf5).Radius;
      if (!MathLib.IsEqualWithinEps(radius1, radius2, MathLib.EqualityPrecision)) throw new InvalidOperationException("Radius multiplication composition verification failed.");
      Mpf mpf6 = Mpf.Random(dimensions, 0.0, 1e6, MdnOperationFlags.None);
      Mdn mdn2 = mpf5 + mpf6;
      Mpf mpf7 = mpf4 * mdn2;
      Mpf mpf8 = mpf4 * mpf5;
      Mpf mpf9 = mpf4 * mpf6;
      Mdn mdn3 = mpf8 + mpf9;
      // Random factors are rarely exactly 0, so the degree is in practice the dimension count.
      // This branch then runs only for D2, where distributivity is required. For more dimensions
      // an equal result counts as a failure.
      if (mdn1.Degree() <= 2) {
        if (!mpf7.IsEqualPolarFormWithinEps(mdn3, EqualityPrecision)) throw new InvalidOperationException("Multiplication distributivity over addition in D2 verification failed.");
      }
      else {
        if (mpf7.IsEqualPolarFormWithinEps(mdn3, EqualityPrecision)) throw new InvalidOperationException("Multiplication distributivity over addition in Dn verification failed. In some cases, multiplication is distributive.");
      }
      return true;
    }

    /// <summary>Verifies the algorithms in this class.</summary>
    public static bool VerifyAlgorithms()
    {
      int dRandom = MathLib.RandomInt(DimensionsMin, 101); // Upper limit 101 is arbitrary.
      // Covers both supported bounds, D3 and one random count. Each run throws on its first failed
      // check.
      VerifyAlgorithms(DimensionsMin);
      VerifyAlgorithms(DimensionsMax);
      VerifyAlgorithms(3);
      VerifyAlgorithms(dRandom);
      return true;
    }

    /// <summary>It checks if a cartesian index for the dimensions of this MDN instance is valid and it eventually throws a domain error.</summary>
    public void ValidateCartesianIndex(int index)
    {
      if (index < 0 || index >= Dimensions)
        throw new ArgumentException(String.Format("Invalid cartesian factor index {0}. Dimensions {1}.", index, Dimensions));
    }

    /// <summary>It checks if a cartesian index for the specified dimensions is valid and it eventually throws a domain error.</summary>
    public static void ValidateCartesianIndex(int dimensions, int index)
    {
      ValidateDimensions(dimensions);
      if (index < 0 || index >= dimensions)
        throw new ArgumentException(String.Format("Invalid cartesian factor index {0}. Dimensions {1}.", index, dimensions));
    }

    /// <summary>It checks if the two specified axes are different (it throws a domain error if they are equal).</summary>
    public void ValidateDifferentAxes(int axis1, int axis2)
    {
      if (axis1 == axis2)
        throw new ArgumentException(String.Format("The pair of axes {0}-{1} can't be equal.", axis1, axis2));
    }

    /// <summary>It checks is the dimensions specified are valid and it eventually throws a domain error..</summary>
    public static void ValidateDimensions(int dimensions)
    {
      if (dimensions < DimensionsMin || dimensions > DimensionsMax)
        throw new ArgumentException(String.Format("Invalid dimensions {0}.", dimensions));
    }

    /// <summary>It checks if the number of dimensions of this MDN is equal to that specified and it eventually throws a domain error.</summary>
    public void ValidateEqualDimensions(int dimensions)
    {
      // The range check runs first, so an out-of-range count reports invalid dimensions rather
      // than a mismatch.
      ValidateDimensions(dimensions);
      if (Dimensions != dimensions)
        throw new ArgumentException(String.Format("Different dimensions {0} and {1}.", Dimensions, dimensions));
    }

    /// <summary>It checks if the number of dimensions of this MDN is equal to the number of dimensions of the specified Mdn instance and it eventually throws a domain error.</summary>
    public void ValidateEqualDimensions(Mdn mdn)
    {
      if (mdn == null)
        throw new ArgumentNullException(String.Format("Different dimensions {0} and that of a null MDN.", Dimensions));
      if (Dimensions != mdn.Dimensions)
        throw new ArgumentException(String.Format("Different dimensions {0} and {1}.", Dimensions, mdn.Dimensions));
    }

    /// <summary>It checks if the number of dimensions of this MDN and the that of the specified Mdn instance match the specified number of dimensions and it eventually throws a domain error.</summary>
    public void ValidateEqualDimensions(Mdn mdn, int dimensions)
    {
      // Checked in this order: the range of the count, this instance, a null mdn, then mdn's
      // count.
      if (dimensions < DimensionsMin || dimensions > DimensionsMax)
        throw new ArgumentException(String.Format("Invalid dimensions {0}.", dimensions));
      if (Dimensions != dimensions)
        throw new ArgumentException(String.Format("Different dimensions {0} and {1}.", Dimensions, dimensions));
      if (mdn == null)
        throw new ArgumentNullException(String.Format("Different dimensions {0} and that of a null MDN.", Dimensions));
      if (Dimensions != mdn.Dimensions)
        throw new ArgumentException(String.Format("Different dimensions {0} and {1}.", Dimensions, mdn.Dimensions));
    }
    /// <summary>It sets the value of this MDN equal to the value of the specified MDN instance.</summary>
    public void Set(Mdn mdn)
    {
      if (mdn == null) throw new ArgumentNullException(nameof(mdn));
      // The target keeps its own array and flags, and only the values are copied. The cached polar
      // form is cloned or cleared to match mdn.
      ValidateEqualDimensions(mdn.Dimensions);
      for (int d = 0; d < Dimensions; d++) Cartesians[d] = mdn.Cartesians[d];
      if (mdn.HasPolarForm) PolarForm = mdn.PolarForm.Clone(); else ClearPolarForm();
    }

    /// <summary>It sets the value of this MDN equal to the value of the specified MPF instance.</summary>
    public void Set(Mpf mpf)
    {
      if (mpf == null) throw new ArgumentNullException(nameof(mpf));
      ValidateEqualDimensions(mpf.Dimensions);
      // Assigning the flags clears the cached polar form, so the clone stored at the end of this
      // method must come after this line.
      OperationFlags = mpf.OperationFlags;
      // Holds the running product of the cosines of the angles above the current axis. Starting at
      // 1 means that in D2, where the loop body never runs, c0 = r·cos(a0).
      double cosineProduct = 1;
      // Converts polar to cartesian from the top axis down. The last angle sets the top factor,
      // and each lower factor takes the cosines of every higher angle times the sine of the next
      // lower one. In D3 with radius r and angles a0, a1 this gives c2 = r·sin(a1), c1 =
      // r·cos(a1)·sin(a0) and c0 = r·cos(a1)·cos(a0).
      Cartesians[Dimensions - 1] = mpf.Radius * MathLib.Sin(mpf.Angles[Dimensions - 1 - 1]);
      for (int d = Dimensions - 2; d > 0; d--) {
        cosineProduct *= MathLib.Cos(mpf.Angles[d]);
        Cartesians[d] = mpf.Radius * cosineProduct * MathLib.Sin(mpf.Angles[d - 1]);
      }
      Cartesians[0] = mpf.Radius * cosineProduct * MathLib.Cos(mpf.Angles[0]);
      // Stored last because the flags assignment above discards any cache. The clone keeps later
      // edits of the caller's Mpf out of this cache.
      PolarForm = mpf.Clone();
    }

    /// <summary>It sets the distances on all axes except the specified ones (if any) to the specified value.</summary>
    public void SetOnAllAxesExcept(double a, params int[] exceptAxes)
    {
      for (int d = 0; d < Dimensions; d++)
      {
        // A null exceptAxes excepts no axis. Each check scans the list, so the cost grows with its
        // length times Dimensions.
        if (exceptAxes?.Contains(d) != true) Cartesians[d] = a;
      }
      ClearPolarForm();
    }

    /// <summary>It sets a distance on the specified axis.</summary>
    public void SetOnAxis(int axis, double a)
    {
      ValidateCartesianIndex(axis);
      Cartesians[axis] = a;
      ClearPolarForm();
    }

    /// <summary>It sets the distances on the specified axes.</summary>
    public void SetOnAxes(int axis1, double a1, int axis2, double a2)
    {
      ValidateCartesianIndex(axis1);
      ValidateCartesianIndex(axis2);
      // With equal axes a2 is written last and wins.
      Cartesians[axis1] = a1;
      Cartesians[axis2] = a2;
      ClearPolarForm();
    }

    /// <summary>It returns the type name (to void printing the cartesians, which, when there are too many, may show the value as an exception).</summary>
    public override string ToString() {
      // Computing the radius reads every factor.
      return $"MDN D{Dimensions} R{RadiusA}";
    }

    // Methods

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn Abs()
    {
      double[] cartesians = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) cartesians[d] = MathLib.Abs(Cartesians[d]);
      return new Mdn(cartesians, OperationFlags);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn Add(Mdn mdn)
    {
      ValidateEqualDimensions(mdn);
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) c[d] = Cartesians[d] + mdn.Cartesians[d];
      return new Mdn(c, OperationFlags);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn AddAll(params Mdn[] mdns)
    {
      // An empty list throws as well as null. Every dimension is checked before summing, so a
      // mismatch throws before any work is done.
      if (mdns == null || mdns.Length == 0) throw new ArgumentNullException(nameof(mdns));
      int mdns_length = mdns.Length;
      for (int i = 0; i < mdns_length; i++) ValidateEqualDimensions(mdns[i]);
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) {
        c[d] += Cartesians[d];
        for (int i = 0; i < mdns_length; i++) c[d] += mdns[i].Cartesians[d];
      }
      return new Mdn(c, OperationFlags);
    }

    /// <summary>It returns a new MDN with the specified value (+-) added on all axes, except the ones eventually specified, which are set to zero.</summary>
    public Mdn AddOnAllAxesExcept(double a, params int[] exceptAxes)
    {
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) {
        // Excepted axes are left at 0 in the result, not copied. A null list excepts no axis,
        // because the null-conditional yields null, which is not true.
        if (exceptAxes?.Contains(d) != true) c[d] = Cartesians[d] + a;
      }
      return new Mdn(c, OperationFlags);
    }

    /// <summary>It returns a new MDN with the specified value added (+-) on the specified axis, on the current dimenions.</summary>
    public Mdn AddOnAxis(int axis, double a)
    {
      ValidateCartesianIndex(axis);
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) c[d] = Cartesians[d];
      c[axis] += a;
      return new Mdn(c, OperationFlags);
    }

    /// <summary>It returns a new MDN with the specified values added (+-) on the two specified axes, on the current dimenions.</summary>
    public Mdn AddOnAxes(int axis1, double a1, int axis2, double a2)
    {
      ValidateCartesianIndex(axis1);
      ValidateCartesianIndex(axis2);
      // Unlike SetOnAxes, this method rejects equal axes.
      if (axis1 == axis2) throw new ArgumentException(nameof(axis1) + " = " + nameof(axis2));
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) c[d] = Cartesians[d];
      c[axis1] += a1;
      c[axis2] += a2;
      return new Mdn(c, OperationFlags);
    }

    /// <summary>It returns the number of cartesian factors that are too small for a reliable conversion to the polar form.</summary>
    public int CanConvertToPolar()
    {
      int counter = 0;
      // Returns a count, not a yes/no; 0 means that no factor fell below
      // EpsilonForPolarConversion.
      for (int d = 0; d < Dimensions; d++) if (MathLib.Abs(Cartesians[d]) < EpsilonForPolarConversion) counter++;
      return counter;
    }

    /// <summary>It returns the product of all cartesian factors.</summary>
    public double CartesiansProduct()
    {
      double product = 1;
      // Any 0 factor makes the product 0, and any NaN factor makes it NaN.
      for (int d = 0; d < Dimensions; d++) product *= Cartesians[d];
      return product;
    }

    /// <summary>It returns the sum of all cartesian factors.</summary>
    public double CartesiansSum()
    {
      double sum = 0;
      for (int d = 0; d < Dimensions; d++) sum += Cartesians[d];
      return sum;
    }

    /// <summary>It returns the sum of the products of the valued cartesian factors and the corresponding ones of the specified Mdn instance.</summary>
    public double CartesiansSumOfProducts(Mdn mdn)
    {
      ValidateEqualDimensions(mdn);
      double sum = 0;
      // Dot product: (1, 2) with (3, 4) gives 11.
      for (int d = 0; d < Dimensions; d++) sum += Cartesians[d] * mdn.Cartesians[d];
      return sum;
    }

    /// <summary>It returns the index of the highest non-null dimension + 1, and zero if all cartesian factors are 0.</summary>
    public int Degree()
    {
      // The index is 1-based and the test is exact, so any non-zero factor counts, however tiny.
      // {0, 3, 0, 5, 0} gives 4 here.
      for (int d = Dimensions - 1; d >= 0; d--) if (Cartesians[d] != 0) return d + 1;
      return 0;
    }

    /// <summary>Calculates the distance between this MDN and the specified one (they need the same dimensionality to compare).</summary>
    public double Distance(Mdn mdn)
    {
      // Euclidean distance: (0, 0) to (3, 4) sums the squared differences to 25 before SqrtA.
      ValidateEqualDimensions(mdn);
      double s = 0;
      for (int d = 0; d < Dimensions; d++) s += MathLib.Sqr(Cartesians[d] - mdn.Cartesians[d]);
      return MathLib.SqrtA(s);
    }

    /// <summary>It compares the cartesian factors exactly, without the precision threshold of the equality operator (==).
    /// If the specified instance is null, this method returns true (since without value there could no comparison and therefore a change can be registered).</summary>
    public bool HasChanges(Mdn mdn)
    {
      // Uses the overloaded ==, which is true here only when mdn is null. The factor comparison
      // below is exact, so a NaN factor always reports a change, because NaN != NaN.
      if (mdn == (Mdn)null) return true;
      // Different dimensions count as a change instead of throwing.
      if (Dimensions != mdn.Dimensions) return true;
      for (int d = 0; d < Dimensions; d++) {
        if (Cartesians[d] != mdn.Cartesians[d]) return true;
      }
      return false;
    }

    /// <summary>It verifies if the cartesian factors of this Mdn have the same value of those of the specified one within the specified precision threshold and it eventually throws a domain error.</summary>
    public bool IsEqualCartesianFormWithinEps(Mdn mdn, double equalityPrecision = EqualityPrecision)
    {
      ValidateEqualDimensions(mdn);
      for (int d = 0; d < Dimensions; d++) {
        if (!MathLib.IsEqualWithinEps(Cartesians[d], mdn.Cartesians[d], equalityPrecision)) return false;
      }
      return true;
    }

    // <summary>>It verifies if the radius value this Mdn is equal to that of the specified one within the specified precision threshold.</summary>
    public bool IsEqualRadiusWithinEps(Mdn mdn, double equalityPrecision = EqualityPrecision)
    {
      ValidateEqualDimensions(mdn);
      return PolarForm.IsEqualRadiusWithinEps(mdn.PolarForm, equalityPrecision);
    }

    /// <summary>It verifies if the radius value this Mdn is equal to the specified one within the specified precision threshold.</summary>
    public bool IsEqualRadiusWithinEps(double radius, double equalityPrecision = EqualityPrecision)
    {
      return PolarForm.IsEqualRadiusWithinEps(radius, equalityPrecision);
    }

    /// <summary>It verifies if the polar form of this Mdn is equal to that of the specified one within the specified precision threshold and it eventually throws a domain error.</summary>
    public bool IsEqualPolarFormWithinEps(Mdn mdn, double equalityPrecision = EqualityPrecision)
    {
      ValidateEqualDimensions(mdn);
      return PolarForm.IsEqualPolarFormWithinEps(mdn.PolarForm, equalityPrecision);
    }

    /// <summary>It verifies if any of the cartesian factors values is not a number or is a Nan with another sign.</summary>
    public bool HasError()
    {
      if (MathLib.HasError(RadiusA)) return true;
      for (int d = 0; d < Dimensions; d++) {
        if (MathLib.HasError(Cartesians[d])) return true;
      }
      return false;
    }

    /// <summary>It verifies if a distance of this Mdn is equal to 1 within the specified precision threshold and the others are all 0 within the specified precision threshold.</summary>
    public bool IsOneWithinEps(double equalityPrecision = EqualityPrecision)
    {
      // Only D1 is tested for the unit value, and its sign is ignored. {−1, 0} counts as one and
      // {0, 1} does not.
      if (!MathLib.IsEqualWithinEps(MathLib.Abs(Cartesians[0]), 1, equalityPrecision)) return false;
      for (int d = 1; d < Dimensions; d++) {
        if (!MathLib.IsZeroWithinEps(Cartesians[d], equalityPrecision)) return false;
      }
      return true;
    }

    /// <summary>It verifies if all distances of this Mdn are 0 within the specified precision threshold (there's no equality method because Mdn can't have first smaller than second).</summary>
    public bool IsZeroWithinEps()
    {
      for (int d = 0; d < Dimensions; d++) {
        // Uses a fixed tolerance of 1e-12, independent of EqualityPrecision.
        if (!MathLib.IsZeroWithinEps(Cartesians[d], MathLib.EqualityPrecision)) return false;
      }
      return true;
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn MultiplyInPlanes(Mdn mdn, Tuple<int, int>[] planes = null)
    {
      ValidateEqualDimensions(mdn);
      double[] cartesians = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) cartesians[d] = Cartesians[d];
      if (planes == null || planes.Length == 0) {
        // With no planes given, every pair axis1 < axis2 is visited in the order (0,1), (0,2), …,
        // (1,2), …. That is D·(D−1)/2 steps, about 5·10^7 for DimensionsMax.
        for (int axis1 = 0; axis1 < Dimensions - 1; axis1++) {
          for (int axis2 = axis1 + 1; axis2 < Dimensions; axis2++) {
            // Each plane applies a complex-style product to the pair: (a, b) with (c, d) gives
            // (a·c − b·d, a·d + b·c), so (1, 2) with (3, 4) gives (−5, 10). The left-hand values
            // are updated in place while mdn's values stay fixed. Later planes therefore see
            // earlier results, and the order of the planes changes the result.
            double a1 = cartesians[axis1] * mdn.Cartesians[axis1] - cartesians[axis2] * mdn.Cartesians[axis2];
            double a2 = cartesians[axis1] * mdn.Cartesians[axis2] + cartesians[axis2] * mdn.Cartesians[axis1];
            cartesians[axis1] = a1; cartesians[axis2] = a2;
          }
        }
      }
      else {
        foreach (Tuple<int, int> plane in planes) {
          int axis1 = plane.Item1, axis2 = plane.Item2;
          ValidateCartesianIndex(axis1);
          ValidateCartesianIndex(axis2);
          ValidateDifferentAxes(axis1, axis2);
          double a1 = cartesians[axis1] * mdn.Cartesians[axis1] - cartesians[axis2] * mdn.Cartesians[axis2];
          double a2 = cartesians[axis1] * mdn.Cartesians[axis2] + cartesians[axis2] * mdn.Cartesians[axis1];
          cartesians[axis1] = a1; cartesians[axis2] = a2;
        }
      }
      return new Mdn(cartesians, OperationFlags);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn Negative()
    {
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) c[d] = -Cartesians[d];
      return new Mdn(c, OperationFlags);
    }

    /// <summary>It returns the index of the lowest non-null dimension + 1, and zero if all cartesian factors are 0.</summary>
    public int Order()
    {
      // 1-based index of the lowest non-zero factor; {0, 3, 0, 5, 0} gives 2.
      for (int d = 0; d <= Dimensions - 1; d++) if (Cartesians[d] != 0) return d + 1;
      return 0;
    }

    /// <summary>It returns the same MDN with all cartesian factors divided by the radius (the returned value has radius 1).</summary>
    public Mdn Polaroid()
    {
      double radius = RadiusA;
      double[] factors = new double[Dimensions];
      // A zero Mdn has radius 0 and gives NaN on every axis (0/0). (3, 4) gives (0.6, 0.8).
      for (int d = 0; d < Dimensions; d++) factors[d] = Cartesians[d] / radius;
      return new Mdn(factors, OperationFlags);
    }

    /// <summary>It returns a new multidimensional polar number with the topmost cartesian factor reduced (the returned value is topmost-orthogonal).</summary>
    public Mpf ProjectToPolar(double radius = 1)
    {
      // The highest factor must be 0 within 1e-12. Only the lower D−1 factors are passed on,
      // together with the requested radius.
      if (MathLib.IsntZeroWithinEps(Cartesians[Dimensions - 1], MathLib.EqualityPrecision)) throw new InvalidOperationException("In a cartesian to polar projection, the cartesian on the highest axis must be 0.");
      double[] cartesians = new double[Dimensions - 1];
      for (int d = 0; d < Dimensions - 1; d++) cartesians[d] = Cartesians[d];
      return new Mpf(radius, cartesians, OperationFlags);
    }

    /// <summary>It generates a new random multidimensional number with the specified number of dimensions and with the specified limits on all the other cartesian factors.</summary>
    public static Mdn Random(int dimensions, double cartesianMin, double cartesianMax, MdnOperationFlags operationFlags = OperationFlagsDef)
    {
      ValidateDimensions(dimensions);
      double[] cartesians = new double[dimensions];
      for (int d = 0; d < dimensions; d++) cartesians[d] = MathLib.Random(cartesianMin, cartesianMax);
      return new Mdn(cartesians, operationFlags);
    }

    /// <summary>It returns a newly dimensioned MDN (dimensions increased or reduced) with top dimensions eventually missing, set to zero and bottom dimensions eventually in excess, discarded.</summary>
    public Mdn Redimension(int dimensions, bool keepExistingDimensions)
    {
      ValidateDimensions(dimensions);
      // With keepExistingDimensions the length stays at the current count, and the requested count
      // only limits how many factors are copied.
      int newDimensions = keepExistingDimensions ? Dimensions : dimensions;
      double[] cartesians = new double[newDimensions];
      // Only the factors present in both sizes are copied, and the rest of the new array is zero.
      // From {1, 2, 3, 4, 5}, Redimension(3) gives {1, 2, 3}, Redimension(7) gives {1, 2, 3, 4, 5,
      // 0, 0} and Redimension(3, true) gives {1, 2, 3, 0, 0}.
      int lowestDimensions = MathLib.Lowest(Dimensions, dimensions);
      for (int d = 0; d < lowestDimensions; d++) cartesians[d] = Cartesians[d];
      for (int d = lowestDimensions; d < newDimensions; d++) cartesians[d] = 0;
      return new Mdn(cartesians, OperationFlags);
    }

    /// <summary>It returns a newly dimensioned MDN (dimensions increased or reduced) with top (bottom-axes) dimensions eventually in excess, discarded and bottom dimensions eventually missing, set to zero (top-axes).</summary>
    public Mdn Redimension(int dimensions) {
      return Redimension(dimensions, false);
    }

    /// <summary> This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mpf Rotate(double[] angles)
    {
      return PolarForm.Rotate(angles);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn RotateInPlanes(params Tuple<int, int, double>[] planeAndAngleList)
    {
      double[] cartesians = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) cartesians[d] = Cartesians[d];
      foreach (Tuple<int, int, double> tuple in planeAndAngleList) {
        int axis1 = tuple.Item1, axis2 = tuple.Item2; double angle = tuple.Item3;
        ValidateCartesianIndex(axis1);
        ValidateCartesianIndex(axis2);
        ValidateDifferentAxes(axis1, axis2);
        // A plane rotation in which a positive angle turns axis1 toward axis2: (1, 0) in plane (0,
        // 1) by π/2 becomes (about 0, 1). Rotations in planes that share an axis do not commute,
        // so the tuples are applied in the given order.
        double cos = MathLib.Cos(angle), sin = MathLib.Sin(angle);
        double x = cartesians[axis1] * cos - cartesians[axis2] * sin;
        double y = cartesians[axis1] * sin + cartesians[axis2] * cos;
        cartesians[axis1] = x; cartesians[axis2] = y;
      }
      return new Mdn(cartesians, OperationFlags);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn Sub(Mdn mdn)
    {
      ValidateEqualDimensions(mdn);
      double[] c = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) c[d] = Cartesians[d] - mdn.Cartesians[d];
      return new Mdn(c, OperationFlags);
    }

    /// <summary>This method doesn't eventually generate new instances and therefore this Mdn retains its polar form.</summary>
    public Mdn SwapAxes(int axis1, int axis2)
    {
      ValidateCartesianIndex(axis1);
      ValidateCartesianIndex(axis2);
      double[] cartesians = new double[Dimensions];
      for (int d = 0; d < Dimensions; d++) cartesians[d] = Cartesians[d];
      // Equal axes are allowed and yield an unchanged copy.
      if (axis1 != axis2) {
        double t = cartesians[axis1];
        cartesians[axis1] = cartesians[axis2];
        cartesians[axis2] = t;
      }
      return new Mdn(cartesians, OperationFlags);
    }

    // Functions

    /// <summary>Returns the cos of this Mdn as an Mpf.</summary>
    public Mpf Cos(bool enforceDimensionalCorrectness) { return PolarForm.Cos(enforceDimensionalCorrectness); }

    /// <summary>Returns the cosh of this Mdn as an Mpf.</summary>
    public Mpf Cosh(bool enforceDimensionalCorrectness) { return PolarForm.Cosh(enforceDimensionalCorrectness); }

    /// <summary>Returns the division of this Mdn by the specified value (on D1).</summary>
    public Mpf DivDnD1(double value) { return PolarForm.DivDnD1(value); }

    /// <summary>Returns the division of this Mdn by the specified value (on D2).</summary>
    public Mpf DivDnD2(double value) { return PolarForm.DivDnD2(value); }

    /// <summary>Returns the exponential of this Mdn as an Mpf.</summary>
    public Mpf Exp() { return PolarForm.Exp(); }

    /// <summary>Additive natural logarithm Ln(Q)&>=0, returns an rdn Mdn with the Ln of the MDN radius, and the cartesian factors with the same angle of the original MDN.</summary>
    public Mdn LnA(int loopLnCount = 1) { return PolarForm.LnA(loopLnCount); }

    /// <summary>Subtractive natural logarithm sLn=Ln(Q)&<=0,  returns an rdn Mdn with the (-)Ln of the MDN radius, and the cartesian factors with the same angle of the normalized MDN.</summary>
    public Mdn LnS(int loopLnCount = 1) { return PolarForm.LnS(loopLnCount); }

    /// <summary>Returns the log in an arbitrary base of this Mdn as an Mpf.</summary>
    public Mpf Log(Mpf baseLog, bool enforceDimensionalCorrectness) { return PolarForm.LogA(baseLog, enforceDimensionalCorrectness); }

    /// <summary>Returns the multiplication of this Mdn by the specified value (on D1).</summary>
    public Mpf MulDnD1(double value) { return PolarForm.MulDnD1(value); }

    /// <summary>Returns the multiplication of this Mdn by the specified values (on D2).</summary>
    public Mpf MulDnD2(double value) { return PolarForm.MulDnD2(value); }

    /// <summary>Returns the multiplication of this Mdn by the specified one, using the optimized algorithm for complex numbers, if possible.</summary>
    public Mdn OptimizedMul(Mdn mdn)
    {
      // The fast path uses complex multiplication on the first two factors. It runs for D2, or for
      // D3 when both third factors are exactly 0: (1, 2)·(3, 4) gives (−5, 10). Its result is
      // created with default flags. All other cases go through the polar product.
      if (Dimensions == mdn.Dimensions && (Dimensions == 2 || (Dimensions == 3 && Cartesians[2] == 0 && mdn.Cartesians[2] == 0))) {
        double r1 = Cartesians[0] * mdn.Cartesians[0] - Cartesians[1] * mdn.Cartesians[1];
        double r2 = Cartesians[0] * mdn.Cartesians[1] + Cartesians[1] * mdn.Cartesians[0];
        if (Dimensions == 2) return new Mdn( new double[] { r1, r2 } );
        else return new Mdn(new double[] { r1, r2, 0 });
      }
      else {
        return (Mdn)PolarForm.Mul((Mpf)mdn);
      }
    }

    /// <summary>Returns the power of this Mdn by the specified value (on D1), using the optimized algorithm for complex numbers by integer powers (up to 16), if possible.</summary>
    public Mdn OptimizedPowDnD1(double power, NegativeMode mode)
    {
      // Integer powers from 1 to 16 are built by an addition chain over OptimizedMul that reuses
      // lower powers, e.g. 13 = 6 + 7 after building powers 2 to 8. Any of them needs at most
      // eight multiplications. Non-integer powers, and powers below 1 or above 16, fall through to
      // the polar power selected by mode.
      if (power >= 1 && power <= 16 && MathLib.IsInteger(power)) {
        // The copy constructor is used, so the result also carries a clone of any cached polar
        // form.
        if (power == 1) return new Mdn(this);
        Mdn mdn2 = OptimizedMul(this); if (power == 2) return mdn2;
        Mdn mdn3 = OptimizedMul(mdn2); if (power == 3) return mdn3;
        Mdn mdn4 = mdn2.OptimizedMul(mdn2); if (power == 4) return mdn4;
        Mdn mdn5 = mdn2.OptimizedMul(mdn3); if (power == 5) return mdn5;
        Mdn mdn6 = mdn3.OptimizedMul(mdn3); if (power == 6) return mdn6;
        Mdn mdn7 = mdn3.OptimizedMul(mdn4); if (power == 7) return mdn7;
        Mdn mdn8 = mdn4.OptimizedMul(mdn4); if (power == 8) return mdn8;
        if (power == 9) return mdn4.OptimizedMul(mdn5);
        if (power == 10) return mdn5.OptimizedMul(mdn5);
        if (power == 11) return mdn5.OptimizedMul(mdn6);
        if (power == 12) return mdn6.OptimizedMul(mdn6);
        if (power == 13) return mdn6.OptimizedMul(mdn7);
        if (power == 14) return mdn7.OptimizedMul(mdn7);
        if (power == 15) return mdn7.OptimizedMul(mdn8);
        if (power == 16) return mdn8.OptimizedMul(mdn8);
      }
      // Any mode other than Absolute or SignedOfAbsolute throws here.
      switch (mode) {
        case NegativeMode.Absolute: return (Mdn)PolarForm.PowDnD1A(power);
        case NegativeMode.SignedOfAbsolute: return (Mdn)PolarForm.PowDnD1S(power);
        default: throw new ArgumentOutOfRangeException(nameof(mode));
      }
    }

    /// <summary>Returns the power of this Mdn by the specified value (on D1), using the optimized algorithm for complex numbers by integer powers (up to 16), if possible with additive radius.</summary>
    public Mdn OptimizedPowDnD1A(double power)
    {
      return OptimizedPowDnD1(power, NegativeMode.Absolute);
    }

    /// <summary>Returns the power of this Mdn by the specified value (on D1), using the optimized algorithm for complex numbers by integer powers (up to 16), if possible with subtractive radius.</summary>
    public Mdn OptimizedPowDnD1S(double power)
    {
      return OptimizedPowDnD1(power, NegativeMode.SignedOfAbsolute);
    }

    /// <summary>Returns the square of this Mdn plus the specified one as a new Mdn in 3D.</summary>
    public Mdn OptimizedSqrAdd3D(Mdn m = null)
    {
      // Without m only this instance must be 3D; with m both must be.
      if (m == null) ValidateEqualDimensions(3); else ValidateEqualDimensions(m, 3);
      double x = a[0], y = a[1], z = a[2];
      double x2 = x * x, y2 = y * y, z2 = z * z;
      double sum_xy = x2 + y2;
      double cx, cy, cz;
      // Near the D3 axis x² + y² is too small to divide by, so the square is taken as −(x² + y² +
      // z²) on D1 alone: (0, 0, 2) gives (−4, 0, 0).
      if (Math.Abs(sum_xy) < 1e-12) { cx = -(sum_xy + z2); cy = 0; cz = 0; }
      else {
        // Example: (1, 0, 1) gives sum 1 and factor 0, so the result is (0, 0, 2). Its radius 2
        // equals the squared radius of the input.
        double factor = 1 - z2 / sum_xy;
        cx = (x2 - y2) * factor;
        cy = 2 * x * y * factor;
        cz = 2 * z * MathLib.SqrtA(sum_xy);
      }
      if (m == null) return new Mdn(new double[] { cx, cy, cz });
      else return new Mdn(new double[] { cx + m[0], cy + m[1], cz + m[2] });
    }

    /// <summary>If this Mdn is outside the specified angular limit, this method calculates the angles a multiplier (Mf) would need to impose to escape the limit on this or the next iteration, averaging them, but remtaining within the limits; or, if not possible, dividing them by the extreme.</summary>
    public Mpf PhiOutside(double limit)
    {
      return PolarForm.PhiOutside(limit);
    }

    /// <summary>This method calculates the angles a multiplier (Mf) would need to impose to always escape the limit on this iteration, dividing them by the extreme.</summary>
    public Mpf PhiAlways(double limit)
    {
      return PolarForm.PhiAlways(limit);
    }

    /// <summary>Returns the power of this Mdn (radius) by the specified Mpf, and eventually forces it as a monodimensional form angle.</summary>
    public Mpf PowA(Mpf mpf, bool enforceDimensionalCorrectness = false)
    {
      return PolarForm.PowA(mpf, enforceDimensionalCorrectness);
    }

    /// <summary>Returns the power of this Mdn (subtractive radius) by the specified Mpf, and eventually forces it as a monodimensional form angle.</summary>
    public Mpf PowS(Mpf mpf, bool enforceDimensionalCorrectness)
    {
      return PolarForm.PowS(mpf, enforceDimensionalCorrectness);
    }

    /// <summary>Returns the power of this Mdn (additive radius) by the specified value (on D1).</summary>
    public Mpf PowDnD1A(double power)
    {
      return PolarForm.PowDnD1A(power);
    }

    /// <summary>Returns the power of this Mdn (subtractive radius) by the specified value (on D1).</summary>
    public Mpf PowDnD1S(double power)
    {
      return PolarForm.PowDnD1S(power);
    }

    /// <summary>It returns a new a new orthogonal MDN.</summary>
    public Mdn ProjectToCartesian() {
      return PolarForm.ProjectToCartesian();
    }

    /// <summary>Returns the sin of this Mdn as an Mpf.</summary>
    public Mpf Sin(bool enforceDimensionalCorrectness = false) { return PolarForm.Sin(enforceDimensionalCorrectness); }

    /// <summary>Returns the sinh of this Mdn as an Mpf.</summary>
    public Mpf Sinh(bool enforceDimensionalCorrectness) { return PolarForm.Sinh(enforceDimensionalCorrectness); }

    /// <summary>Returns the square of this Mdn as an Mpf.</summary>
    public Mpf Sqr() { return PolarForm.Sqr(); }

    /// <summary>Returns the square root of an additive form Mpf radius as an Mpf.</summary>
    public Mpf SqrtA() { return PolarForm.SqrtA(); }

    /// <summary>Returns the square root of a subtractive form Mpf radius as an Mpf.</summary>
    public Mpf SqrtS() { return PolarForm.SqrtS(); }

    /// <summary>Returns the tan of this Mdn as an Mpf.</summary>
    public Mpf Tan(bool enforceDimensionalCorrectness) { return PolarForm.Tan(enforceDimensionalCorrectness); }

    // Object Operator Overloading

    /// <summary>It check if the specified Mdn instance is equal to the this one (with default equalityPrecision).</summary>
    public override bool Equals(object obj)
    {
      if (obj is null) return false;
      // obj is typed as object, so this is reference equality, not the overloaded operator. It
      // skips the factor comparison for the same instance.
      if (this == obj) return true;
      // For an Mdn of different dimensions, IsEqualCartesianFormWithinEps throws, so Equals throws
      // instead of returning false.
      return obj is Mdn mdn && IsEqualCartesianFormWithinEps(mdn);
    }

    /// <summary>The hash code is computed only considering cartesians (and suppossed to be used only after or whitout calculations).</summary>
    public override int GetHashCode()
    {
      HashCode hashCode = new HashCode();
      for (int d = 0; d < Dimensions; d++) hashCode.Add(Cartesians[d]);
      return hashCode.ToHashCode();
    }

    // Operator Overloading

    // Equality, Logic and Boolean Operators

    /// <summary>It compares two Mdn instances.</summary>
    public static bool operator ==(Mdn? mdn1, Mdn? mdn2)
    {
      if (mdn1 is null && mdn2 is null) return true;
      if (mdn1 is null || mdn2 is null) return false;
      // Each factor must match within EqualityPrecision. Different dimensions throw
      // ArgumentException.
      return mdn1.IsEqualCartesianFormWithinEps(mdn2);
    }

    /// <summary>It compares two Mdn instances.</summary>
    public static bool operator !=(Mdn? mdn1, Mdn? mdn2)
    {
      return !(mdn1 == mdn2);
    }

    // Addition and Subtraction Operators

    /// <summary>It adds two Mdn instances.</summary>
    public static Mdn operator +(Mdn mdn1, Mdn mdn2)
    {
      return mdn1.Add(mdn2);
    }

    /// <summary>It adds two Mdn instances.</summary>
    public static Mdn operator +(Mdn mdn, Mpf mpf)
    {
      return mdn.Add(mpf.CartesianForm);
    }

    /// <summary>It adds two Mdn instances.</summary>
    public static Mdn operator +(Mpf mpf, Mdn mdn)
    {
      return mpf.CartesianForm.Add(mdn);
    }

    /// <summary>It returns a new Mdn where the specified value has been added on the D1 axis.</summary>
    public static Mdn operator +(Mdn mdn, double value)
    {
      // Adds on D1 only: 2 + (1, 1) gives (3, 1).
      return mdn.AddOnAxis(0, value);
    }

    /// <summary>It returns a new Mdn where the specified value has been added on the D1 axis.</summary>
    public static Mdn operator +(double value, Mdn mdn)
    {
      return mdn.AddOnAxis(0, value);
    }

    /// <summary>It subtracts two Mdn instances.</summary>
    public static Mdn operator -(Mdn mdn1, Mdn mdn2)
    {
      return mdn1.Sub(mdn2);
    }

    /// <summary>It subtracts two Mdn instances.</summary>
    public static Mdn operator -(Mdn mdn, Mpf mpf)
    {
      return mdn.Sub(mpf.CartesianForm);
    }

    /// <summary>It subtracts two Mdn instances.</summary>
    public static Mdn operator -(Mpf mpf, Mdn mdn)
    {
      return mpf.CartesianForm.Sub(mdn);
    }

    /// <summary>It returns a new Mdn where the specified value has been subtracted on the D1 axis.</summary>
    public static Mdn operator -(Mdn mdn, double value)
    {
      return mdn.AddOnAxis(0, -value);
    }

    /// <summary>It returns a new Mdn where the specified value has been subtracted on the D1 axis.</summary>
    public static Mdn operator -(double value, Mdn mdn)
    {
      return mdn.Negative().AddOnAxis(0, value);
    }

    // Products and Divisions Operators

    /// <summary>It multiplies two Mdn instances.</summary>
    public static Mpf operator *(Mdn mdn1, Mdn mdn2)
    {
      // Returns an Mpf. The polar forms of both operands are built and cached on them if missing.
      return mdn1.PolarForm.Mul(mdn2.PolarForm);
    }

    /// <summary>It multiplies a Mdn turned to the polar form by a radius value (the result is in its polar form).</summary>
    public static Mdn operator *(Mdn mdn, double value)
    {
      // The value goes through the polar form and back. The cast converts the returned Mpf, so the
      // result keeps a clone of it as its polar form.
      return (Mdn)mdn.PolarForm.MulDnD1(value);
    }

    /// <summary>It multiplies a Mdn turned to the polar form by a radius value (the result is in its polar form).</summary>
    public static Mdn operator *(double value, Mdn mdn)
    {
      return (Mdn)mdn.PolarForm.MulDnD1(value);
    }

    /// <summary>It divides two Mdn instances.</summary>
    public static Mpf operator /(Mdn mdn1, Mdn mdn2)
    {
      return mdn1.PolarForm.Div(mdn2.PolarForm);
    }

    /// <summary>It divides a Mdn turned to the polar form by a radius value (the result is in its polar form).</summary>
    public static Mdn operator /(Mdn mdn, double value)
    {
      return (Mdn)mdn.PolarForm.DivDnD1(value);
    }

    // Power and Pow Operators

    /// <summary>It raises a Mdn instance to the power of another one.</summary>
    public static Mpf operator ^(Mdn mdn1, Mdn mdn2)
    {
      // C# gives ^ lower precedence than + and *, so a + b ^ c parses as (a + b) ^ c. This form
      // takes the additive power without enforcing dimensional correctness.
      return mdn1.PolarForm.PowA(mdn2.PolarForm, false);
    }

    /// <summary>It raises a Mdn turned to the polar form to the power of a value (the result is in its polar form).</summary>
    public static Mpf operator ^(Mdn mdn, double value)
    {
      return mdn.PowDnD1A(value);
    }

    /// <summary>It raises a value to the power of a Mdn turned to the polar form (the result is in its polar form).</summary>
    public static Mpf operator ^(double value, Mdn mdn)
    {
      return mdn.PolarForm.PowD1DnA(value);
    }
  }
}
