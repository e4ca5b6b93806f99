using System.Collections.Generic;

namespace Lanralor.Dependz
{
    /// <summary>
    /// Represents a list of tone mark data points for bitonal gradient colors.
    /// </summary>
    public class BitonalGradientPaletteToneMarkDatas : List<BitonalGradientPaletteToneMarkData>
    {
        /// <summary>
        /// Creates a mark data point and adds it to the list.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="hue">Color hue</param>
        /// <param name="saturation">Color saturation</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public void Add( double inflection, int? hue, int saturation, int lightness, bool isTint = false )
        {
            var item = new BitonalGradientPaletteToneMarkData( inflection, hue, saturation, lightness, isTint );

            // The list keeps insertion order and accepts duplicate inflections; nothing here sorts
            // or deduplicates marks.
            Add( item );
        }

        /// <summary>
        /// Creates a mark data point and adds it to the list.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="saturation">Color saturation</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public void Add( double inflection, int saturation, int lightness, bool isTint = false )
        {
            // No hue is set by this overload, so the mark's Hue stays null.
            var item = new BitonalGradientPaletteToneMarkData( inflection, saturation, lightness, isTint );

            Add( item );
        }

        /// <summary>
        /// Creates a mark data point and adds it to the list.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public void Add( double inflection, int lightness, bool isTint = false )
        {
            // Marks added this way get saturation 10000 and no hue.
            var item = new BitonalGradientPaletteToneMarkData( inflection, lightness, isTint );

            Add( item );
        }

        /// <summary>
        /// Returns the index of the tint color. If the color is not found, -1 is returned.
        /// </summary>
        /// <returns>The index of the tint color or -1 if it is not found.</returns>
        public int FindTintMarkIndex()
        {
            // Only the first tint mark is returned; later marks flagged as tint are ignored. An
            // empty list gives -1.
            for( int i = 0; i < Count; i++ )
            {
                if( this[ i ].IsTint )
                    return i;
            }

            return -1;
        }
    }

    /// <summary>
    /// Represents a tone mark data point for use in a bitonal gradient color palette.
    /// </summary>
    public class BitonalGradientPaletteToneMarkData
    {
        /// <summary>
        /// Creates a data point for a color.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="hue">Color hue</param>
        /// <param name="saturation">Color saturation</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public BitonalGradientPaletteToneMarkData( double inflection, int? hue, int saturation, int lightness, bool isTint = false )
        {
            // Inflection is not range-checked; values outside [0.0, 1.0] are stored as given.
            Inflection = inflection;
            Hue = hue;
            Saturation = saturation;
            Lightness = lightness;
            IsTint = isTint;
        }

        /// <summary>
        /// Creates a data point for a color.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="saturation">Color saturation</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public BitonalGradientPaletteToneMarkData( double inflection, int saturation, int lightness, bool isTint = false )
        {
            // Hue is not assigned here and stays null, so the mark carries no hue of its own.
            Inflection = inflection;
            Saturation = saturation;
            Lightness = lightness;
            IsTint = isTint;
        }

        /// <summary>
        /// Creates a data point for a color.
        /// </summary>
        /// <param name="inflection">Inflection point I.</param>
        /// <param name="lightness">Color lightness</param>
        /// <param name="isTint">Whether the color is a tint color.</param>
        public BitonalGradientPaletteToneMarkData( double inflection, int lightness, bool isTint = false )
        {
            Inflection = inflection;
            // Saturation is fixed at 10000 when only lightness is given; Hue stays null.
            Saturation = 10000;
            Lightness = lightness;
            IsTint = isTint;
        }

        /// <summary>The inflection point I of the bitonal gradient palette. It is expected to be in the range [0.0, 1.0].</summary>
        public double Inflection { get; set; }
        /// <summary>The hue of the color if a color was provided.</summary>
        public int? Hue { get; set; }
        /// <summary>The saturation factor of the color.</summary>
        public int Saturation { get; set; }
        /// <summary>The lightness factor of the color.</summary>
        public int Lightness { get; set; }
        /// <summary>Determines whether the color is a tint color or not.</summary>
        public bool IsTint { get; set; }

        /// <summary>
        /// Non-tint marks end in a bare separator, and a null hue prints as an empty H field.
        /// </summary>
        public override string ToString() =>
            $"I {Inflection} | H {Hue} | S {Saturation} | L {Lightness} | {( IsTint ? "Tint" : "" )}";
    }
}
