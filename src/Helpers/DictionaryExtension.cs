/*
 * Looks up Chinese keys in string-keyed dictionaries after converting them to Simplified Chinese,
 * and limits containment tests to CJK ideographs.
 */
using System.Collections.Generic;
using System.Linq;

namespace cidianreader.Helpers
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// An empty key passes the All check vacuously and is converted and looked up as is.
        /// </summary>
        public static bool ContainsChineseWord<Tkey, Tvalue>(
            this Dictionary<string, Tvalue> dict, 
            string key)
        {
            // Check CJK unicode range
            if (!key.All(c => IsHanLanguage(c)))
                return false;

            // Traditional characters in the key are converted, so they match the dictionary's
            // simplified keys; locale ID 0 is passed straight to StrConv.
            string simpKey = Microsoft.VisualBasic.Strings.StrConv(
                key, 
                Microsoft.VisualBasic.VbStrConv.SimplifiedChinese, 
                0);
            return dict.ContainsKey(simpKey);
        }

        public static bool TryGetChineseWord<Tkey, Tvalue>(
            this Dictionary<string, Tvalue> dict, 
            string key,
            out Tvalue result)
        {
            string simpKey = Microsoft.VisualBasic.Strings.StrConv(
                key,
                Microsoft.VisualBasic.VbStrConv.SimplifiedChinese,
                0);
            // Unlike ContainsChineseWord, no character range check happens here, so any key is
            // converted and looked up.
            return dict.TryGetValue(simpKey, out result);
        }

        public static bool IsHanLanguage(char c)
        {
            // U+4E00 through U+9FFF is the CJK Unified Ideographs block.
            return (0x4e00 <= c && c <= 0x9fff);
        }
    }
}
