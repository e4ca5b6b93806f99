/*
 * Models a gradient as stops: each GradientPaletteMark places a color at an inflection position,
 * with an active flag and a tint flag, and GradientPaletteMarkList is a List of such marks. The
 * list's add and insert helpers drop null marks instead of storing them, Clone copies each mark
 * through its own Clone, and Validate hands the list to PaletteExtensions.ValidateMarks with its
 * second argument true. GetValidDefault supplies a black, gray and white gradient.
 */
using System.Collections.Generic;
using System;
using ColorManagement.ColorModels;
using ColorManagement.Conversions;

namespace Lanralor.Dependz
{
    public class GradientPaletteMark : IGradientPaletteMark
    {
        public virtual bool IsActive { get; set; } = true;

        public virtual double Inflection { get; set; }

        public virtual ITypeableColor Color { get; set; }

        public virtual bool IsTint { get; set; }

        public GradientPaletteMark() { }

        public GradientPaletteMark(bool isActive, double inflection, ITypeableColor color, bool isTint)
        {
            // A tint mark must lie strictly inside the gradient: isTint with inflection 0 or 1
            // throws, while 0.5 passes. The property setters skip this check.
            if (isTint)
            {
                if (inflection <= 0 || inflection >= 1) throw new InvalidOperationException("A mark from the edge of a gradient palette can't be flagged as tint.");
            }

            IsActive = isActive;
            Inflection = inflection;
            Color = color;
            IsTint = isTint;
        }

        public GradientPaletteMark(double inflection, ITypeableColor color, bool isTint)
            : this(true, inflection, color, isTint) { }

        public GradientPaletteMark(IGradientPaletteMark mark)
            : this(mark.IsActive, mark.Inflection, mark.Color.Clone(), mark.IsTint) { }

        public virtual IGradientPaletteMark Clone()
        {
            // MemberwiseClone shares the Color reference, so Color is then replaced with the
            // color's own Clone; a null Color stays null.
            var clone = (GradientPaletteMark) this.MemberwiseClone();

            clone.Color = this.Color?.Clone();

            return clone;
        }

        public override string ToString()
        {
            // Prints for example "True | F0.33 | color text | Tint"; the 0.## format rounds 0.333
            // to 0.33, and a non-tint mark ends with an empty field.
            return $"{IsActive} | F{Inflection:0.##} |" +
                $" {TypeableColorConverter.ToTextAllFormats(Color, DependzConstants.ColorSpace)} | {(IsTint ? "Tint" : "")}";
        }
    }

    public class GradientPaletteMarkList : List<IGradientPaletteMark>, IGradientPaletteMarkList
    {
        public GradientPaletteMarkList() { }

        public GradientPaletteMarkList(params IGradientPaletteMark[] marks)
        {
            AddMarks(marks);
        }

        /// <summary>
        /// The middle mark is the tint, which the constructor accepts only because 0.5 is strictly
        /// between 0 and 1.
        /// </summary>
        public static IGradientPaletteMarkList GetValidDefault()
        {
            var marks = new GradientPaletteMarkList();


            marks.AddMark(new GradientPaletteMark(0, TypeableColor.BlackHsl, false));
            marks.AddMark(new GradientPaletteMark(0.5, TypeableColor.GrayHsl, true));
            marks.AddMark(new GradientPaletteMark(1, TypeableColor.WhiteHsl, false));


            return marks;
        }

        public IGradientPaletteMarkList Clone()
        {
            var marks = new GradientPaletteMarkList();

            foreach (var mark in this)
            {
                marks.AddMark(mark.Clone());
            }

            return marks;
        }

        /// <summary>
        /// Pads with parameterless marks (active, inflection 0, null color, not tint) until Count
        /// equals capacity; a list already at or above capacity is left unchanged.
        /// </summary>
        public void FillToCapacity(int capacity)
        {
            for (var i = this.Count; i < capacity; i++)
            {
                AddMark(new GradientPaletteMark());
            }
        }

        public void Validate()
            => PaletteExtensions.ValidateMarks(this, true);

        /// <summary>
        /// Null marks are skipped with false, so nulls passed to the params constructor or to
        /// AddMarks are silently dropped.
        /// </summary>
        public bool AddMark(IGradientPaletteMark mark)
        {
            if (mark == null)
            {
                return false;
            }

            this.Add(mark);
            return true;
        }

        public bool InsertMark(IGradientPaletteMark mark, int markIndex)
        {
            if (mark == null)
            {
                return false;
            }

            // Index rules are those of List.Insert: anything outside 0 to Count throws
            // ArgumentOutOfRangeException.
            Insert(markIndex, mark);
            return true;
        }

        public void AddMarks(IList<IGradientPaletteMark> marks)
        {
            if (marks == null || marks.Count <= 0)
            {
                return;
            }

            foreach (var mark in marks)
            {
                AddMark(mark);
            }
        }

        public void RemoveMark(int markIndex)
        {
            RemoveAt(markIndex);
        }
    }
}
