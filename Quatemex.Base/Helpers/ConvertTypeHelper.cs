/*
 * Converts strings or objects to a requested type without throwing, reporting success through the
 * return value and the converted result through an out parameter.
 */
namespace Quatemex.Base.Helpers {

    using System;

    public static class ConvertTypeHelper {

        public static bool TryConvert<TValue>(string obj, out TValue value) {
            // For Nullable<T> targets, a null, empty or whitespace string counts as a successful
            // conversion to null, e.g. TryConvert<int?>(" ", out v) returns true with v null.
            if (Nullable.GetUnderlyingType(typeof(TValue)) != null) {
                if (string.IsNullOrWhiteSpace(obj)) {
                    value = default;
                    return true;
                }

                // DateTime targets go through DateTime.TryParse with the current culture instead
                // of Convert.ChangeType.
                if (Nullable.GetUnderlyingType(typeof(TValue)) == typeof(DateTime)) {
                    var parsed = DateTime.TryParse(obj, out var dateTime);
                    if (parsed) {
                        value = (TValue)(object)dateTime;
                        return parsed;
                    }
                    value = default;
                    return parsed;
                }

                try {
                    // Converting to the underlying type lets "12" become 12 for int?; any
                    // exception, such as a FormatException for "abc", becomes a false result.
                    value = (TValue)Convert.ChangeType(obj, Nullable.GetUnderlyingType(typeof(TValue)) ?? throw new InvalidOperationException());
                    return true;
                } catch {
                    value = default;
                    return false;
                }
            }

            if (typeof(TValue) == typeof(DateTime)) {
                var parsed = DateTime.TryParse(obj, out var dateTime);
                if (parsed) {
                    value = (TValue)(object)dateTime;
                    return parsed;
                }
                value = default;
                return parsed;
            }
            try {

                // Non-nullable targets get no blank-string shortcut, so TryConvert<int>("", out v)
                // fails and returns false with v 0.
                value = (TValue)Convert.ChangeType(obj, typeof(TValue));
                return true;
            } catch {
                value = default;
                return false;
            }
        }

        private static bool TryParseDateTime<TValue>(string obj, out TValue value) {
            var parsed = DateTime.TryParse(obj, out var dateTime);
            if (parsed) {
                value = (TValue)(object)dateTime;
                return parsed;
            }
            value = default;
            return parsed;
        }

        /// <summary>
        /// Any exception thrown by the conversion yields false with a null value.
        /// </summary>
        public static bool TryConvert(object obj, Type destinationType, out object value) {
            try {
                value = Convert.ChangeType(obj, destinationType);
                return true;
            } catch {
                value = null;
                return false;
            }
        }
    }
}
