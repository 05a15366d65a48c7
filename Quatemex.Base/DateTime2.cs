/*
 * Wraps a DateTime and prints it as year-month-day and time, with seven digits of fractional
 * seconds.
 */
using System;

namespace Quatemex.Base
{
	public sealed class DateTime2
	{
		public DateTime2(DateTime dateTime)
		{
			DateTime = dateTime;
		}

		public DateTime2 Now => new DateTime2(DateTime.Now);

		public DateTime DateTime { get; }

		public override string ToString()
		{
			return DateTime.ToString("yyyy-MM-dd HH:mm:ss.fffffff");
		}
	}
}
