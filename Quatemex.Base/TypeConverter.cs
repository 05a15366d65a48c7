using System;
using System.Globalization;

namespace Quatemex.Base
{
	public static class TypeConverter
	{
		public static bool TryChangeType(string value, Type type, string format, out object obj)
		{
			var converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
			// Values that the target type's converter reads are handled first, except for DateTime and
			// bool, which follow their own rules below; an empty value is only accepted when the
			// target is string.
			if (type != typeof(DateTime) && type != typeof(bool) && converter.IsValid(value) && (!string.IsNullOrEmpty(value) || type == typeof(string)))
			{
				obj = converter.ConvertFromString(value);
				return true;
			}
			if (type == typeof(DateTime))
			{
				// A failed parse still returns true, with DateTime.MinValue as the result.
				DateTime.TryParseExact(value, format, null, DateTimeStyles.None, out var date);
				obj = date;
				return true;
			}
			if (type == typeof(bool))
			{
				// Any text not in this list, including null, yields false while still returning
				// true.
				obj = string.Equals(value, "1", StringComparison.OrdinalIgnoreCase)
				      || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)
				      || string.Equals(value, "yes", StringComparison.OrdinalIgnoreCase)
				      || string.Equals(value, "y", StringComparison.OrdinalIgnoreCase)
				      || string.Equals(value, "ja", StringComparison.OrdinalIgnoreCase)
				      || string.Equals(value, "j", StringComparison.OrdinalIgnoreCase);
				return true;
			}
			// Unsupported types yield the type's default value.
			obj = type.IsValueType ? Activator.CreateInstance(type) : null;
			return false;
		}
	}
}
