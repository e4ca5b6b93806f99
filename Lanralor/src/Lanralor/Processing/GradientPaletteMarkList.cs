using ColorManagement.ColorModels;
using Lanralor.Dependz;
using Got.Libraries.PropertyGrid;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanralor.Processing
{
	/// <summary>
	/// A list of gradient palette marks.
	/// </summary>
	public class GradientPaletteMarkList
		: ExpandableList<IGradientPaletteMark>, IGradientPaletteMarkList
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public GradientPaletteMarkList()
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		public GradientPaletteMarkList(int capacity)
		{
			// The list is filled up to the given capacity with items from CreateItem, so each slot
			// starts as a default inactive black mark.
			FillToCapacity(capacity);
		}

		/// <summary>
		/// Get valid default gradient palette marks.
		/// </summary>
		public static IGradientPaletteMarkList GetValidDefault()
		{
			// Three active marks spanning the whole range: black at 0, a gray tint at 0.5 and
			// white at 1.
			GradientPaletteMarkList result = new GradientPaletteMarkList();

			result.AddMark(new GradientPaletteMark(true, 0.0, TypeableColor.BlackHsl, false));
			result.AddMark(new GradientPaletteMark(true, 0.5, TypeableColor.GrayHsl, true));
			result.AddMark(new GradientPaletteMark(true, 1.0, TypeableColor.WhiteHsl, false));

			return result;
		}
		/// <summary>
		/// Get a clone of the list.
		/// </summary>
		public IGradientPaletteMarkList Clone()
		{
			// Each mark is cloned, so editing the copy leaves this list's marks untouched.
			var result = new GradientPaletteMarkList();

			foreach (var mark in this)
			{
				result.AddMark(mark.Clone());
			}

			return result;
		}
		/// <summary>
		/// Validate the list by fixing some palette marks if needed.
		/// </summary>
		public void Validate()
		{
			// The returned marks are discarded; the call is made for its side effect of fixing
			// marks in place.
			this.GetValidActiveMarks<GradientPaletteMarkList>(false, true);
		}

		/// <inheritdoc cref="IGradientPaletteMarkList.AddMark"/>
		public bool AddMark(IGradientPaletteMark mark)
		{
			// Null marks are refused and reported by returning false instead of being stored.
			if (mark == null)
			{
				return false;
			}

			Add(mark);

			return true;
		}
		/// <inheritdoc cref="IGradientPaletteMarkList.InsertMark"/>
		public bool InsertMark(IGradientPaletteMark mark, int markIndex)
		{
			if (mark == null)
			{
				return false;
			}

			// An index outside the list throws from Insert; only a null mark gets the false
			// result.
			Insert(markIndex, mark);

			return true;
		}
		/// <summary>
		/// Add the provided marks to the list.
		/// </summary>
		public void AddMarks(IList<IGradientPaletteMark> marks)
		{
			// A null or empty input is a no-op; null entries inside it are skipped by AddMark.
			if (marks == null || marks.Count <= 0)
			{
				return;
			}

			foreach (var mark in marks)
			{
				AddMark(mark);
			}
		}
		/// <inheritdoc cref="IGradientPaletteMarkList.RemoveMark"/>
		public void RemoveMark(int markIndex)
		{
			RemoveAt(markIndex);
		}

		/// <inheritdoc cref="ExpandableList{T}.CreateItem"/>
		protected override IGradientPaletteMark CreateItem()
		{
			return new GradientPaletteMark();
		}
		/// <inheritdoc cref="ExpandableList{T}.CreateItemListPropertyDescriptor(IBasicList{T},int)"/>
		protected override PropertyDescriptor CreateItemListPropertyDescriptor(IBasicList<IGradientPaletteMark> parent, int index)
		{
			// Each item gets its own descriptor so the property grid can show the marks as
			// separate expandable entries.
			return new GradientPaletteMarkListPropertyDescriptor(parent, index);
		}
	}
}
