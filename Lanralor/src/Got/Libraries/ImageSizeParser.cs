/*
 * Parses a size typed as a plain integer or as a count with a K suffix, checking it against [min,
 * max] with zero optionally allowed.
 */
namespace Got.Libraries
{
	using System;

	public static class ImageSizeParser
	{
		public static int Parse(
			string text,
			int min,
			int max,
			bool allowValueZero,
			bool allowEmptyTextAsValueZero,
			string fieldNameForError)
		{
			if(min <= 0) {
				throw new ArgumentOutOfRangeException(
					paramName:
						fieldNameForError);
			}
			if(max < min) {
				throw new ArgumentOutOfRangeException(
					paramName:
						fieldNameForError);
			}
			if(String.IsNullOrEmpty(text)) {
				if(
					allowEmptyTextAsValueZero
					&&
					allowValueZero
				) {
					return 0;
				}
				throw new ArgumentOutOfRangeException(
					paramName:
						fieldNameForError);
			}
			int value;
			// The suffix is case-insensitive and multiplies by 960: "2k" gives 1920; a non-numeric
			// rest makes Int32.Parse throw FormatException.
			if(Char.ToUpperInvariant(text[^1]) == 'K') {
				value =
					Int32.Parse(
						text.Substring(
							startIndex: 0,
							length:
								text.Length - 1));
				value *= 960;
			} else {
				value =
					Int32.Parse(
						text);
			}
			// Zero skips the range check only when allowValueZero is set; negative values are
			// still checked and fail because min is positive.
			if(
				value != 0
				||
				!allowValueZero
			) {
				if(
					value < min
					||
					value > max
				) {
					throw new InvalidOperationException(
						message:
							$"\"{fieldNameForError}\" value {value} is outside of [{min}...{max}]");
				}
			}
			return value;
		}

		public static int Parse(
			string text,
			int min,
			int max,
			bool allowValueZero,
			string fieldNameForError)
			=> Parse(
					text,
					min,
					max,
					allowValueZero,
					false,
					fieldNameForError);

		public static string ToString(
			int size)
		{
			// Inverse of the K form for multiples of 960: 1920 gives "2K", 1000 gives "1000".
			if(size % 960 == 0) {
				return
					$"{size / 960}K";
			}
			return
				size.ToString();
		}
	}
}
