using System.Collections;

namespace Got.Libraries.Instrumentation
{
    /// <summary>
    /// Represents the description of a trace item.
    /// </summary>
    public class ActionTraceItem
    {
        public string Description;
        public int CallIndex;

        public ActionTraceItem(string description)
        {
            this.Description = description;
        }
    }

    /// <summary>
    /// Represents a list of action traces to help find where the source of an exception.
    /// </summary>
    public class ActionTraceCollection : IEnumerable
    {
        /// <summary>
        /// Max item in the array of traces
        /// </summary>
        public const int ItemCountMax = 1000;
        /// <summary>
        /// Number of item removed from the traces when max is reached. 
        /// This avoid to call the RemoveRange method too often.
        /// </summary>
        public const int ItemCountPage = 200;

        private ArrayList Items = new ArrayList();

        public ActionTraceItem this[int index] { get { return (ActionTraceItem)Items[index]; } }

        public int Count { get { return Items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Formatting happens only when arguments are given, so a plain description containing
        /// braces is never passed to string.Format.
        /// </summary>
        public void Add(string item, params object[] valuesToFormat)
        {
            string newItem = valuesToFormat == null || valuesToFormat.Length == 0 ? item : string.Format(item, valuesToFormat);
            // On reaching 1000 items, the oldest 200 are dropped together, leaving 800 before the
            // add. The list therefore never exceeds 1000 items, and the trim runs once per 200
            // adds instead of on every add.
            if (Items.Count >= ItemCountMax) Items.RemoveRange(0, ItemCountPage); // Remove first 'ItemCountPage' items
            Items.Add(new ActionTraceItem(newItem));
        }

        public void Add(string item)
        {
            // Passing null as the params array makes valuesToFormat null, which the other overload
            // checks for.
            Add(item, null);
        }

        public string ToString(string indent)
        {
            // An empty trace yields an empty string, so the ActionTrace element in the log stays
            // empty.
            if (Count <= 0) return "";

            System.Text.StringBuilder result = new System.Text.StringBuilder();
            foreach (ActionTraceItem item in Items)
            {
                result.Append("\n" + indent + item.Description + "\n");
            }
            string text = result.ToString();
            if (Util.HasText(text)) text = "\n" + text;
            return text;
        }
    }
}
