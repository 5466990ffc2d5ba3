// Stand-in for Java's java.util.HashMap, reached through the JNI stand-in. Keys and values are kept
// by their text, as Java Strings compare by content.
using System.Collections.Generic;

namespace java.util
{
    public class HashMap
    {
        private readonly Dictionary<string, string> _entries = new Dictionary<string, string>();

        /// <summary>
        /// Maps the key to the value and returns the value it had before, or null.
        /// </summary>
        public string put(object key, object value)
        {
            string previous = get(key);
            _entries[key.ToString()] = value == null ? null : value.ToString();
            return previous;
        }

        public string get(object key)
        {
            string value;
            return _entries.TryGetValue(key.ToString(), out value) ? value : null;
        }

        public int size()
        {
            return _entries.Count;
        }
    }
}
