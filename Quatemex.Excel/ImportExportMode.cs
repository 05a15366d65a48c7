/*
 * IMEX settings for the connection string, written as their integers 0, 1 and 2.
 */
namespace Quatemex.Excel
{
    public enum ImportExportMode
    {
        Export,
        Import,
        Linked
    }
}
