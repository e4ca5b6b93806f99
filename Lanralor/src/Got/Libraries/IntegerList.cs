/*
 * Parses a comma-separated list of sizes, falling back to a default text, and enforces a non-empty
 * list of at most maximumItemCount items.
 */
namespace Got.Libraries
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class IntegerList
	{
		public static IList<int> Parse(
			string listText,
			string listDefault,
			int min,
			int max,
			bool allowValueZero,
			bool allowEmptyList,
			int maximumItemCount,
			string fieldNameForError)
		{
			if(
				TextUtil.IsEmpty(
					listText)
			) {
				listText = listDefault;
			}
			if(
				TextUtil.IsEmpty(
					listText)
			) {
				if(allowEmptyList) {
					return
						new List<int>();
				}
				throw new InvalidOperationException(
					"\"" + fieldNameForError + "\" contains no items.");
			}
			// Blank items are dropped and each remaining one goes through ImageSizeParser, so "16,
			// 2K,,32" gives 16, 1920, 32 and a bad item throws from there.
			var list =
				listText.Split(
					separator:	new[] { ',' },
					options:	StringSplitOptions.RemoveEmptyEntries)
					.Select(x => x.Trim())
					.Where(x => x.Length > 0)
					.Select(x => ImageSizeParser.Parse(
						x,
						min,
						max,
						allowValueZero,
						fieldNameForError))
					.ToList();
			// Text holding only commas or spaces lands here even when allowEmptyList is set, since
			// that flag is checked only for wholly empty text.
			if(list.Count <= 0) {
				throw new InvalidOperationException(
					"\"" + fieldNameForError + "\" contains no items.");
			}
			if(list.Count > maximumItemCount) {
				throw new InvalidOperationException(
					$"\"{fieldNameForError}\" contains more than {maximumItemCount} items.");
			}
			foreach(int item in
				list
			) {
				if(
					item < min
					||
					item > max
				) {
					if(!(
						item == 0
						&
						allowValueZero
					)) {
						throw new InvalidOperationException(
							$"\"{fieldNameForError}\" value {item} is outside [{min}...{max}]");
					}
				}
			}
			return list;
		}
	}
}
