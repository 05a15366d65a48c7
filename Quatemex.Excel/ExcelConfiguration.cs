/*
 * Holds the settings that MExcelConnectionStringBuilder.UseConfiguration turns into an OLE DB
 * connection string.
 */
namespace Quatemex.Excel
{
    public class ExcelConfiguration
    {
        public string DataSource { get; set; }
        public bool HasHeaderRow { get; set; }
        public ImportExportMode ImportExportMode { get; set; }
        /// <summary>
        /// May be null, in which case UseAccessMode leaves the builder's Mode unset.
        /// </summary>
        public AccessMode Mode { get; set; }
    }
}
