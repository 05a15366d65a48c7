/*
 * Looks up the text for a numeric error code by running the platform's net command with helpmsg
 * and collecting its output. The process runs hidden without the shell. Standard output is read
 * asynchronously line by line; blank lines are dropped, and the rest are trimmed and joined with
 * newlines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Quatemex.Base.ErrorMessages
{
	public class NetErrorMessageProvider : IErrorMessageProvider
	{
		private static readonly string ProgramName = "net";
		private static readonly string ArgumentFormat = "helpmsg {0}";

		public string GetErrorMessage(int errorCode)
		{
			var startInfo = new ProcessStartInfo
				                {
					                FileName = ProgramName,
					                Arguments = string.Format(ArgumentFormat, errorCode),
					                RedirectStandardOutput = true,
					                RedirectStandardError = true,
					                UseShellExecute = false,
					                CreateNoWindow = true,
					                WindowStyle = ProcessWindowStyle.Hidden
				                };
			var process = new Process {StartInfo = startInfo};
			process.Start();
			var lines = new List<string>();
			// The handler must be attached before BeginOutputReadLine, because lines are delivered
			// only to handlers that are present when reading starts.
			process.OutputDataReceived +=
				(sender, eventArgs) =>
					{
						if (!string.IsNullOrWhiteSpace(eventArgs.Data))
						{
							lines.Add(eventArgs.Data.Trim());
						}
					};
			process.BeginOutputReadLine();
			// Without a timeout, WaitForExit blocks until the command ends and the asynchronous
			// output has been handled, so the lines list is complete afterwards.
			process.WaitForExit();
			process.Dispose();
			var result = lines.Aggregate(string.Empty, (s, current) => s + current + Environment.NewLine);
			// Trim removes the newline added after the last line. No output gives an empty string.
			return result.Trim();
		}
	}
}
