/*
 * Holds one row of the OLE DB table schema as ExcelReader.GetSheets reads it.
 */
namespace Quatemex.Excel
{
    public class Sheet
    {
        public string Catalog { get; set; }
        public string Name { get; set; }
        public string Schema { get; set; }
        public string Type { get; set; }
    }
}
