/*
 * Base class for enum-like types whose members are public static fields of the derived type, each
 * carrying a Value. TryParse uses reflection over those fields to find the member whose Value
 * equals the one given. Parse wraps TryParse and throws FormatException when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Quatemex.Base
{
	public abstract class GenericEnum<TValue, T>
		where TValue : IEquatable<TValue>
		where T : GenericEnum<TValue, T>
	{
		private static IEnumerable<T> _fieldMap;

		protected GenericEnum(TValue value)
		{
			Value = value;
		}

		public TValue Value { get; }

		public static bool TryParse(TValue value, out T parsedValue)
		{
			if (value == null)
			{
				parsedValue = null;
				return false;
			}
			if (_fieldMap == null)
			{
				// Only the query is stored, not its results, so the fields are read again on every
				// TryParse. The cache is per T because static fields of a generic type are
				// separate for each type argument.
				_fieldMap = typeof(T)
					.GetFields(BindingFlags.Static | BindingFlags.Public)
					.Where(f => f.FieldType == typeof(T))
					.Select(x => (T) x.GetValue(null));
			}
			// When two members share a Value, the first field in reflection order wins.
			parsedValue = _fieldMap.FirstOrDefault(x => x.Value.Equals(value));
			return parsedValue != null;
		}

		public static T Parse(TValue value)
		{
			if (TryParse(value, out var parsedValue))
			{
				return parsedValue;
			}

			throw new FormatException($"{value} has the wrong format and cannot be converted to type {typeof(T)}");
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
