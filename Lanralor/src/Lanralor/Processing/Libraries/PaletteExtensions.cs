/*
 * Converts palette colors and reshapes gradient mark lists. A split point is the first interior
 * mark flagged as a tint, or, in the paths here, the middle index when there is none.
 * IntegrateKaleidoscope and the Reverse/Mirror helpers use that split to build a new mark list by
 * appending forward or backward copies of index ranges through AddDirectMarkClone and
 * AddReverseMarkClone. Each copied range is rebased so it continues from the last inflection
 * already in the target list. CopyToManualPaletteMarks runs this path on copies of a palette's
 * cached marks and stores the result in the configuration's manual mark list, which
 * GetManualGradientPalette loads. Mark lists can also be written out as text.
 */
using System.Drawing;
using System.Text;
using ColorManagement.Conversions;
using Lanralor.Dependz;
using Lanralor.Dependz.Color;

namespace Lanralor.Processing.Libraries;

public static class PaletteExtensions
{
  /// <summary>
  /// Alpha is not passed, so the resulting color is fully opaque.
  /// </summary>
  public static Color GetDotNetColor(this PixelRgbColor paletteColor) => 
    Color.FromArgb(paletteColor.R8Bits, paletteColor.G8Bits, paletteColor.B8Bits);

  public static Double FindKaleidoscopeInflection(this IPalette palette)
  {
    var gradientPalette = palette as IGradientPalette;
    // A palette that is not a gradient has no marks to split, so the midpoint 0.5 is used.
    if (gradientPalette is null)
      return 0.5;
    // For example, with 5 marks and no interior tint, the index is 5 / 2 = 2, so the third mark's
    // inflection is returned.
    var splitMarkIndex = FindTintMarkIndex(gradientPalette.CachedMarks, defaultIsHalfLength: true);
    return gradientPalette.CachedMarks[splitMarkIndex].Inflection;
  }

  /// <summary>
  /// Returns -1 if not found and defaultIsHalfLength is false.
  /// It might start at 1 instead of 0, because by design the first must not be seen as a tint
  /// because it would break reverse and mirror gradients.
  /// </summary>
  public static Int32 FindTintMarkIndex(this IGradientPaletteMarkList marks, Boolean defaultIsHalfLength)
  {
    // Index 0 and Count - 1 are never examined, so an end mark can't become the split. With fewer
    // than three marks the loop doesn't run and the fallback applies; for example, Count 2 gives
    // 1, or -1.
    for (var n = 1; n <= marks.Count - 2; n++)
      if (marks[n].IsTint)
        return n;
    return defaultIsHalfLength ? marks.Count / 2 : -1;
  }

  public static ManualGradientPalette? GetManualGradientPalette(
    this IFluonConfiguration fluonConfiguration,
    Boolean useFullPaletteSize
    )
  {
    // Returns null when the manual palette is off, before the configuration is touched.
    if (!fluonConfiguration.UseManualPalette)  
      return null;
    
    var manualPalette = new ManualGradientPalette();
    // Runs before Load, so whatever it puts into the configuration is already there when Load
    // reads it.
    fluonConfiguration.FillManualPaletteIfRequired();
    manualPalette.Load(fluonConfiguration, useFullPaletteSize);
    return manualPalette;
  }

  public static Boolean CopyToManualPaletteMarks(
    this IGradientPalette? gradientPalette,
    IFluonConfiguration fluonConfiguration,
    bool integrateKaleidoscope
    )
  {
    // A null palette is the only case that returns false, and it leaves the configuration's marks
    // untouched.
    if (gradientPalette is null)
      return false;
    var copiedMarks = new GradientPaletteMarkList();
    
    // Each cached mark is passed to the GradientPaletteMark constructor and the results are
    // collected in a new list, so the split index and kaleidoscope steps below work from this
    // list.
    foreach (var mark in gradientPalette.CachedMarks)
      copiedMarks.AddMark(new GradientPaletteMark(mark));
    // The palette's own kaleidoscope mode applies only when the caller asks for integration and
    // the configuration uses palette overriding. Otherwise None keeps the marks as they are.
    var reducedColorKaleidoscope =
      integrateKaleidoscope && fluonConfiguration.UsePaletteOverridingConfiguration
        ? gradientPalette.PX.OC.ReducedColorKaleidoscope.Value
        : ReducedColorKaleidoscopeMode.None;
    var splitMarkIndex = FindTintMarkIndex(copiedMarks, defaultIsHalfLength: true);
    copiedMarks = copiedMarks.IntegrateKaleidoscope(reducedColorKaleidoscope, splitMarkIndex); 
    // Clear followed by AddMarks replaces the stored manual marks entirely rather than merging
    // with them.
    fluonConfiguration.ManualPaletteGradientMarks.Clear();
    fluonConfiguration.ManualPaletteGradientMarks.AddMarks(copiedMarks);
    return true;
  }

  public static GradientPaletteMarkList IntegrateKaleidoscope(
    this GradientPaletteMarkList marks,
    ReducedColorKaleidoscopeMode kaleidoscope,
    Int32 splitMarkIndex
    )
  {
    // None returns the same list instance, not a new one.
    if (kaleidoscope == ReducedColorKaleidoscopeMode.None)
      return marks;
    var integratedMarks = new GradientPaletteMarkList();
    switch (kaleidoscope)
    {
      // The whole-list modes need no split index. ReverseAll keeps the original span, and
      // MirrorAll halves each pass so that forward plus backward covers the same span. For
      // example, marks at 0, 0.5 and 1 under MirrorAll give 0, 0.25, 0.5, 0.75 and 1, with the
      // colors of marks 0, 1, 2, 1 and 0, because the repeated end mark at 0.5 is skipped.
      case ReducedColorKaleidoscopeMode.ReverseAll:
        marks.AddReverseMarkClone(0, marks.Count - 1, inflectionDivisor: 1.0, integratedMarks);
        break;
      case ReducedColorKaleidoscopeMode.MirrorAll:
        marks.AddDirectMarkClone(0, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
        marks.AddReverseMarkClone(0, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
        break;
      default:
        // The split modes return the unchanged input when the split index is negative.
        if (splitMarkIndex < 0)
          return marks;
        switch (kaleidoscope)
        {
          // Both halves keep full scale, so the result spans the sum of the halves. At the join,
          // the first mark of the second range lands on the previous inflection and is dropped.
          case ReducedColorKaleidoscopeMode.ReverseHalves:
            marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, integratedMarks);
            marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, integratedMarks);
            break;
          // The four-range modes use divisor 2 because each half is emitted twice, once forward
          // and once backward, which keeps the total span equal to the original.
          case ReducedColorKaleidoscopeMode.MirrorHalves:
            marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            break;
          case ReducedColorKaleidoscopeMode.ReverseHalvesMirrorHalves:
            marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            break;
          case ReducedColorKaleidoscopeMode.ReverseAllMirrorHalves:
            marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            break;
          case ReducedColorKaleidoscopeMode.ReverseAllReverseHalvesMirrorHalves:
            marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 2.0, integratedMarks);
            marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 2.0, integratedMarks);
            break;
          // Any mode not listed above throws rather than returning the input.
          default:
            throw new InvalidOperationException($"Unhandled kaleidoscope \"{kaleidoscope}\".");
        }
        break;
    }
    return integratedMarks;
  }

  public static void AddDirectMarkClone(
    this IGradientPaletteMarkList marks,
    Int32 fromIndex,
    Int32 toIndex,
    Double inflectionDivisor,
    IGradientPaletteMarkList newMarks
    )
  {
    // The target's last inflection is read once as the base and isn't updated in the loop, so
    // every mark of this range is placed relative to where the list ended before the call.
    var lastInflection = newMarks.Count > 0 ? newMarks[^1].Inflection : 0.0;
    var fromInflection = marks[fromIndex].Inflection;
    for (var n = fromIndex; n <= toIndex; n++)
    {
      var mark = marks[n];
      // Rebasing on the range's first mark makes the range start at offset 0. Divisor 0 is skipped
      // to avoid dividing by zero, and divisor 1 needs no division.
      var inflection = mark.Inflection - fromInflection;
      if (inflectionDivisor != 0.0 && inflectionDivisor != 1.0)
        inflection /= inflectionDivisor;
      var newInflection = lastInflection + inflection;
      // A mark that doesn't rise above the base by more than the equality precision is dropped,
      // unless the base is 0.0. This keeps the very first mark when the target starts empty and
      // drops the shared mark when consecutive ranges meet at the same index.
      if (!Got.Libraries.MathLib.IsHigherOutsideEps(newInflection, lastInflection, Got.Libraries.MathLib.EqualityPrecision) && lastInflection > 0.0)
        continue;
      // Tint flags survive only strictly between 0 and 1, so a mark placed at either end or past 1
      // is never a tint, which matches the split search that skips end marks.
      var isTint = mark.IsTint && newInflection > 0.0 && newInflection < 1.0;
      var newMark = new GradientPaletteMark(mark.IsActive, newInflection, mark.Color, isTint);
      newMarks.AddMark(newMark);
    }
  }

  public static void AddReverseMarkClone(
    this IGradientPaletteMarkList marks,
    Int32 fromIndex,
    Int32 toIndex,
    Double inflectionDivisor,
    IGradientPaletteMarkList newMarks
    )
  {
    var lastInflection = newMarks.Count > 0 ? newMarks[^1].Inflection : 0.0;
    // Walks from toIndex down and measures each mark's distance from the range's last mark. For
    // example, marks 0, 0.3 and 1 over the full range, with divisor 1 and an empty target, give 0,
    // 0.7 and 1 with the colors of marks 2, 1 and 0.
    var fromInflection = marks[toIndex].Inflection;
    for (var n = toIndex; n >= fromIndex; n--)
    {
      var mark = marks[n];
      var inflection = fromInflection - mark.Inflection;
      if (inflectionDivisor != 0.0 && inflectionDivisor != 1.0)
        inflection /= inflectionDivisor;
      var newInflection = lastInflection + inflection;
      if (!Got.Libraries.MathLib.IsHigherOutsideEps(newInflection, lastInflection, Got.Libraries.MathLib.EqualityPrecision) && lastInflection > 0.0)
        continue;
      var isTint = mark.IsTint && newInflection > 0.0 && newInflection < 1.0;
      var newMark = new GradientPaletteMark(mark.IsActive, newInflection, mark.Color, isTint);
      newMarks.AddMark(newMark);
    }
  }

  public static void ReverseLeftMarks(
    this IGradientPaletteMarkList marks,
    Int32 splitMarkIndex,
    IGradientPaletteMarkList newMarks
    )
  {
    // The left half is reversed and the right half follows forward, both at full scale. When the
    // first mark is at 0, the total span matches the original.
    marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, newMarks);
    marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, newMarks);
  }

  public static void ReverseRightMarks(
    this IGradientPaletteMarkList marks,
    Int32 splitMarkIndex,
    IGradientPaletteMarkList newMarks
    )
  {
    marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, newMarks);
    marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, newMarks);
  }

  public static void MirrorLeftMarks(
    this IGradientPaletteMarkList marks,
    Int32 splitMarkIndex,
    IGradientPaletteMarkList newMarks
    )
  {
    // Three full-scale ranges run past the original span. For example, marks 0, 0.5 and 1 with
    // split 1 give 0, 0.5, 1.0 and 1.5, and the 1.5 mark loses any tint flag.
    marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, newMarks);
    marks.AddReverseMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, newMarks);
    marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, newMarks);
  }

  public static void MirrorRightMarks(
    this IGradientPaletteMarkList marks,
    Int32 splitMarkIndex,
    IGradientPaletteMarkList newMarks
    )
  {
    // Uses the same three-range layout mirrored on the right half, so it also extends past the
    // original span.
    marks.AddDirectMarkClone(0, splitMarkIndex, inflectionDivisor: 1.0, newMarks);
    marks.AddReverseMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, newMarks);
    marks.AddDirectMarkClone(splitMarkIndex, marks.Count - 1, inflectionDivisor: 1.0, newMarks);
  }
  
  /// <summary>
  /// These overloads collect into a fresh GradientPaletteMarkList instead of appending to a list
  /// supplied by the caller.
  /// </summary>
  public static IGradientPaletteMarkList ReverseLeftMarks(this IGradientPaletteMarkList marks, Int32 splitMarkIndex)
  {
    GradientPaletteMarkList newMarks = new ();
    marks.ReverseLeftMarks(splitMarkIndex, newMarks);
    return newMarks;
  }

  public static IGradientPaletteMarkList ReverseRightMarks(this IGradientPaletteMarkList marks, Int32 splitMarkIndex)
  {
    GradientPaletteMarkList newMarks = new ();
    marks.ReverseRightMarks(splitMarkIndex, newMarks);
    return newMarks;
  }
  
  public static IGradientPaletteMarkList MirrorLeftMarks(this IGradientPaletteMarkList marks, Int32 splitMarkIndex)
  {
    GradientPaletteMarkList newMarks = new ();
    marks.MirrorLeftMarks(splitMarkIndex, newMarks);
    return newMarks;
  }

  public static IGradientPaletteMarkList MirrorRightMarks(this IGradientPaletteMarkList marks, Int32 splitMarkIndex)
  {
    GradientPaletteMarkList newMarks = new ();
    marks.MirrorRightMarks(splitMarkIndex, newMarks);
    return newMarks;
  }

  public static String? CreateGradientPaletteMarksText<TList>(
      this IGradientPaletteMarkList marks,
      Boolean asSourceCode
      )
    where TList : IGradientPaletteMarkList, new()
  {
    // Only active marks are written, and the parameter is replaced by that filtered list. When no
    // marks are active the result is null rather than an empty string.
    marks = marks.GetActiveMarks<TList>(cloneMarks: false);
    if (marks.Count <= 0)
      return null;

    var marksText = new StringBuilder();
    var marksHsl = new StringBuilder();
    var marksHcj = new StringBuilder();
    var marksHcl = new StringBuilder();
    var marksHsv = new StringBuilder();
    var marksRgb = new StringBuilder();
    foreach (var mark in marks)
    {
      // Source-code mode writes one initializer line per mark in five color spaces, keeping each
      // space in its own builder so the output is grouped in blocks.
      if (asSourceCode)
      {
        var colorHsl = TypeableColorConverter.ParseAnyIntoTypeableHsl(mark.Color.Value);
        var colorHcj = TypeableColorConverter.ParseAnyIntoTypeableHcj(mark.Color.Value);
        var colorHcl = TypeableColorConverter.ParseAnyIntoTypeableHcl(mark.Color.Value);
        var colorHsv = TypeableColorConverter.ParseAnyIntoTypeableHsv(mark.Color.Value);
        var colorRgb = TypeableColorConverter.ParseAnyIntoTypeableRgb(mark.Color.Value);
        // The inflection is fixed to four decimals and each component is right-aligned to width 5.
        // Tint marks get a trailing true argument.
        var tint = mark.IsTint ? ", true" : "";
        var sourceCodeTextHsl = $"{{ {mark.Inflection:0.0000}, {colorHsl.H,5}, {colorHsl.S,5}, {colorHsl.L,5}{tint} }},";
        var sourceCodeTextHcj = $"Hcj( {mark.Inflection:0.0000}, {colorHcj.H,5}, {colorHcj.C,5}, {colorHcj.J,5}{tint} ),";
        var sourceCodeTextHcl = $"Hcl( {mark.Inflection:0.0000}, {colorHcl.H,5}, {colorHcl.C,5}, {colorHcl.L,5}{tint} ),";
        var sourceCodeTextHsv = $"Hsv( {mark.Inflection:0.0000}, {colorHsv.H,5}, {colorHsv.S,5}, {colorHsv.V,5}{tint} ),";
        var sourceCodeTextRgb = $"Rgb( {mark.Inflection:0.0000}, {colorRgb.R,5}, {colorRgb.G,5}, {colorRgb.B,5}{tint} ),";
        marksHsl.AppendLine(sourceCodeTextHsl);
        marksHcj.AppendLine(sourceCodeTextHcj);
        marksHcl.AppendLine(sourceCodeTextHcl);
        marksHsv.AppendLine(sourceCodeTextHsv);
        marksRgb.AppendLine(sourceCodeTextRgb);
      }
      else
        marksText.AppendLine(mark.ToString());
    }
    // In source mode the blocks appear in the order HSL, HCJ, HCL, HSV, RGB, separated by blank
    // lines. In plain mode the other builders are empty, so the mark lines are followed by four
    // empty lines from the separators.
    return marksText.Append(marksHsl).AppendLine().Append(marksHcj).AppendLine().Append(marksHcl).AppendLine().
      Append(marksHsv).AppendLine().Append(marksRgb).ToString();
  }
}
