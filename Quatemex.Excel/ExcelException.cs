/*
 * Exception that ExcelReader.ReadAll throws, wrapping the OleDbException, when one sheet fails to
 * load.
 */
using System;

namespace Quatemex.Excel
{
    public class ExcelException : Exception
    {
        public ExcelException() { }

        public ExcelException(string message) : base(message) { }

        public ExcelException(string message, Exception innerException) : base(message, innerException) { }
    }
}
