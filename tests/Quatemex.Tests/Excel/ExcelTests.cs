/*
 * Checks the Excel helpers: two connection string builders that choose the OLE DB provider and
 * extended properties from the file extension and options, and OleDbHelper, which turns a
 * DataTable into CREATE TABLE and INSERT statements.
 */
using System;
using System.Data;
using Quatemex.Excel;
using Xunit;

namespace Quatemex.Tests.Excel
{
    public class ExcelTests
    {
        [Fact]
        public void ConnectionStringsFollowTheFileType()
        {
            var xlsx = new ExcelConnectionStringBuilder(new ExcelConfiguration
            {
                DataSource = @"C:\data\book.XLSX",
                HasHeaderRow = true,
                ImportExportMode = ImportExportMode.Import,
                Mode = AccessMode.Read
            }).Build();
            // The upper-case .XLSX still selects ACE with Excel 12.0 Xml; the header row gives
            // HDR=Yes, import mode gives IMEX=1 and read access adds Mode=Read.
            Assert.Equal("Data Source=C:\\data\\book.XLSX;Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=\"Excel 12.0 Xml;HDR=Yes;IMEX=1\";Mode=Read", xlsx);

            var xls = new MExcelConnectionStringBuilder().UseFile("old.xls").UseImportExportMode(ImportExportMode.Export).UseAccessMode(null).Build();
            // .xls selects Jet 4.0 with Excel 8.0; no header row gives HDR=No, export mode gives
            // IMEX=0, and a null access mode leaves out the Mode part.
            Assert.Equal("Data Source=old.xls;Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0;HDR=No;IMEX=0\"", xls);

            // An explicit provider type overrides the one chosen from the extension.
            Assert.Contains("Provider=Microsoft.ACE.OLEDB.12.0", new MExcelConnectionStringBuilder().UseFile("old.xls").UseProviderType(MExcelConnectionStringBuilder.ProviderType.Ace).Build());
            // UseFile rejects the file before Build: an unsupported extension, a missing extension
            // and a blank name each raise a different exception.
            Assert.Throws<UriFormatException>(() => new MExcelConnectionStringBuilder().UseFile("book.csv"));
            Assert.Throws<ArgumentException>(() => new MExcelConnectionStringBuilder().UseFile("book"));
            Assert.Throws<ArgumentNullException>(() => new MExcelConnectionStringBuilder().UseFile(" "));
        }

        [Fact]
        public void OleDbHelperBuildsCreateAndInsertStatements()
        {
            var table = new DataTable("Sheet1");
            table.Columns.Add("Name");
            table.Columns.Add("Count", typeof(int));
            var helper = new OleDbHelper();

            // A table without rows yields null, not an empty list.
            Assert.Null(helper.CreateInsertStatements(table));

            table.Rows.Add("O'Brien", 2);
            table.Rows.Add(null, 3);

            // Every column is declared STRING whatever its .NET type, so the int values are
            // written quoted as well.
            Assert.Equal("CREATE TABLE [Sheet1] ([Name] STRING, [Count] STRING)", helper.CreateTableStatement(table));
            // The single quote is doubled and the null name becomes an empty string literal.
            Assert.Equal(new[]
            {
                "INSERT INTO [Sheet1] ([Name],[Count]) SELECT 'O''Brien','2'",
                "INSERT INTO [Sheet1] ([Name],[Count]) SELECT '','3'"
            }, helper.CreateInsertStatements(table));
        }
    }
}
