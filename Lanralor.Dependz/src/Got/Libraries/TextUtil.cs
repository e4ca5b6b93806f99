using System.Collections.Generic;

namespace Got.Libraries
{
    /// <summary>
    /// Text checks that treat null as empty text.
    /// </summary>
    public static class TextUtil
    {
        public static bool IsEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool HasText(string text)
        {
            return !IsEmpty(text);
        }

        /// <summary>
        /// Ordinal comparison in which null and "" are the same text.
        /// </summary>
        public static bool Equal(string text1, string text2)
        {
            return string.Equals(text1 ?? "", text2 ?? "");
        }

        public static bool Different(string text1, string text2)
        {
            return !Equal(text1, text2);
        }

        public static bool IsTextInList(string text, IEnumerable<string> list)
        {
            foreach (var item in list)
            {
                if (Equal(text, item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
