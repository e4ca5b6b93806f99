namespace Got.Libraries.Extensions
{
	/// <summary>
	/// Emptiness tests on strings; null counts as empty.
	/// </summary>
	public static class StringExtensions
	{
		public static bool IsEmpty(this string? text)
			=> string.IsNullOrEmpty(text);

		public static bool HasText(this string? text)
			=> !string.IsNullOrEmpty(text);
	}
}
