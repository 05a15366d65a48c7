/*
 * Keeps an ExcelConfiguration and turns it into a connection string through a new
 * MExcelConnectionStringBuilder on every Build call.
 */
using System;

namespace Quatemex.Excel
{
    public class ExcelConnectionStringBuilder
    {
        private readonly ExcelConfiguration _configuration;

        public ExcelConnectionStringBuilder(ExcelConfiguration configuration)
        {
            _configuration = configuration;
        }

        public String Build()
        {
            // A fresh builder per call means no state carries over, so later edits to the shared
            // configuration show up in the next result.
            return new MExcelConnectionStringBuilder()
                .UseConfiguration(_configuration)
                .Build();
        }
    }
}
