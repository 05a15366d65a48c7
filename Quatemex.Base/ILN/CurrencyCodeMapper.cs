/*
 * Maps three-letter ISO currency codes to their display symbols. The map is built once from the
 * regions of every specific culture the runtime knows, and when several regions use the same code,
 * the first region met keeps its symbol.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Quatemex.Base.ILN
{
	public static class CurrencyCodeMapper
	{
		private static readonly Dictionary<string, string> SymbolsByCode;

		static CurrencyCodeMapper()
		{
			SymbolsByCode = new Dictionary<string, string>();
			// The Where filter runs lazily for each item, so codes added earlier in the loop are
			// already visible and later duplicates are skipped.
			foreach (var region in CultureInfo.GetCultures(CultureTypes.SpecificCultures)
				.Select(x => new RegionInfo(x.Name))
				.Where(region => !SymbolsByCode.ContainsKey(region.ISOCurrencySymbol)))
			{
				SymbolsByCode.Add(region.ISOCurrencySymbol, region.CurrencySymbol);
			}
		}

		public static bool IsValidISOCurrencySymbol(string code)
		{
			// Length is checked first, so a null code throws on the Length access instead of
			// returning false.
			return code.Length == 3 && SymbolsByCode.ContainsKey(code);
		}

		public static string GetSymbol(string code)
		{
			// Unlike IsValidISOCurrencySymbol, this reports a wrong length and an unknown code as
			// separate FormatExceptions.
			if (code.Length != 3)
			{
				throw new System.FormatException($"ISOCurrencySymbol {code} needs to be 3 letters long");
			}
			if (!SymbolsByCode.ContainsKey(code))
			{
				throw new System.FormatException($"{code} is not a valid ISOCurrencySymbol");
			}

			return SymbolsByCode[code];
		}
	}
}
