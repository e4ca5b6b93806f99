/*
 * Builds zero-padded, one-based item names such as "Item #05", so grid entries sort by position.
 */
namespace Got.Libraries.PropertyGrid
{
	using System;

	public static class ExpandableListPropertyDescriptorHelper
	{
		public static string GetIndexFormat(
			int count)
		{
			if(count <= 0) {
				return "0";
			}
			// One digit per decimal place of count: 9 gives "0", 10 gives "00", 150 gives "000";
			// counts of zero or less get "0".
			var indexWidth = (int)Math.Floor(Math.Log10(count)) + 1;
			return new string('0', indexWidth);
		}

		public static string GetName(
			string namePrefix,
			int index,
			string indexFormat)
			=> namePrefix
				+ " #" + (index + 1).ToString(indexFormat);

		public static string GetName(
			string namePrefix,
			int index,
			int count)
			=> GetName(namePrefix, index, GetIndexFormat(count));
	}
}
