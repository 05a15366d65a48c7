/*
 * Provides lookups that return null or a default instead of throwing, and an add-or-overwrite
 * setter for dictionaries; each checks the key first, so a missing key never raises
 * KeyNotFoundException.
 */
namespace Quatemex.Base.Extensions {

    using System.Collections;
    using System.Collections.Generic;

    public static class DictionaryExtensions {

        public static object GetValue(this IDictionary dictionary, object key) {
            return !dictionary.Contains(key) ? null : dictionary[key];
        }

        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default(TValue)) {
            // A missing key yields defaultValue, e.g. GetValue(counts, "x", -1) gives -1 when "x"
            // is absent.
            return !dict.ContainsKey(key) ? defaultValue : dict[key];
        }

        public static void SetValue<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value) {
            if (dict.ContainsKey(key)) {
                dict[key] = value;
                return;
            }

            dict.Add(key, value);
        }
    }
}
