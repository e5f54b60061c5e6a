/*
 * Parses a separated list of key/value pairs into an ordered list and writes it back through
 * ToString with the same separators. Only the first key separator in a pair splits it, so "a=b=c"
 * gives key "a" and value "b=c". A pair without a separator becomes a key with an empty value, and
 * empty pairs such as ";;" are dropped. A key repeated in the input keeps its first position and
 * its last value.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GarvoFen
{
    /// <summary>
    /// Reads and writes "key=value" pairs joined by a separator (';' by default). Keys are kept
    /// exactly as written and in their order; a value may hold the key separator.
    /// </summary>
    public class ParameterParserLite
    {
        /// <summary>
        /// A list keeps the insertion order for ToString. Each lookup scans it linearly.
        /// </summary>
        private List<KeyValuePair<string, string>> _Pairs = new List<KeyValuePair<string, string>>();
        private char _KeyValueSeparator;
        private char _PairSeparator;

        public ParameterParserLite(string Parameters)
            : this(Parameters, '=', ';')
        {
        }

        public ParameterParserLite(string Parameters, char KeyValueSeparator, char PairSeparator)
        {
            _KeyValueSeparator = KeyValueSeparator;
            _PairSeparator = PairSeparator;
            if (string.IsNullOrEmpty(Parameters))
                return;
            foreach (string pair in Parameters.Split(new char[] { PairSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                int index = pair.IndexOf(KeyValueSeparator);
                if (index == -1)
                    this[pair] = string.Empty;
                else
                    this[pair.Substring(0, index)] = pair.Substring(index + 1);
            }
        }

        /// <summary>
        /// Null for a missing key; setting a missing key adds it at the end.
        /// </summary>
        public string this[string Key]
        {
            get
            {
                int index = IndexOf(Key);
                return index == -1 ? null : _Pairs[index].Value;
            }
            set
            {
                int index = IndexOf(Key);
                if (index == -1)
                    _Pairs.Add(new KeyValuePair<string, string>(Key, value));
                else
                    _Pairs[index] = new KeyValuePair<string, string>(Key, value);
            }
        }

        public string[] AllKeys
        {
            get
            {
                return _Pairs.ConvertAll(pair => pair.Key).ToArray();
            }
        }

        private int IndexOf(string Key)
        {
            // Keys compare by exact, case-sensitive string equality, so "A" and "a" are separate
            // keys.
            return _Pairs.FindIndex(pair => pair.Key == Key);
        }

        public override string ToString()
        {
            StringBuilder SonucDeger = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in _Pairs)
            {
                if (SonucDeger.Length > 0)
                    SonucDeger.Append(_PairSeparator);
                // Example: pairs (a,"1") and (b,"") write as "a=1;b=". A key read without a
                // separator comes back with one.
                SonucDeger.Append(pair.Key).Append(_KeyValueSeparator).Append(pair.Value);
            }
            return SonucDeger.ToString();
        }
    }
}
