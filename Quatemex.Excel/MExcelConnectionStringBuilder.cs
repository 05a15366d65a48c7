/*
 * Assembles an OLE DB connection string for an Excel file through chained setters, each of which
 * stores one piece and returns the same builder. The file extension selects the provider and Excel
 * version text from a fixed table. Header, IMEX and access-mode settings go into fields, and Build
 * joins them into Data Source, Provider, Extended Properties and Mode entries. UseFile supplies
 * the file, version and provider that Build reads, and a later UseProviderType can replace the
 * provider.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.IO;

namespace Quatemex.Excel
{
    public sealed class MExcelConnectionStringBuilder
    {
        public enum ProviderType
        {
            Ace,
            Jet
        }

        /// <summary>
        /// Pairs a supported extension with its Extended Properties version text and the provider
        /// that opens it.
        /// </summary>
        private class ExcelType
        {
            public ExcelType(string fileExtension, string versionString, ProviderType providerType)
            {
                Extension = fileExtension;
                VersionString = versionString;
                ProviderType = providerType;
            }

            public string VersionString { get; }
            public string Extension { get; }
            public ProviderType ProviderType { get; }

            public string GetProviderString()
            {
                return GetProviderString(ProviderType);
            }

            public static string GetProviderString(ProviderType providerType)
            {
                switch (providerType)
                {
                    case ProviderType.Ace:
                        return "Microsoft.ACE.OLEDB.12.0";
                    case ProviderType.Jet:
                        return "Microsoft.Jet.OLEDB.4.0";
                }

                throw new NotSupportedException($"ProviderType {providerType} is not supported yet.");
            }
        }

        /// <summary>
        /// Without WithHeaderRow, Build writes HDR=No, so the first row is read as data.
        /// </summary>
        private static readonly string HeaderRowDefault = "HDR=No;";

        /// <summary>
        /// Extensions are stored lower case with their dot, matching Path.GetExtension after
        /// ToLower.
        /// </summary>
        private static readonly ExcelType[] AllowedExcelTypes =
        {
            new ExcelType(".xls", "Excel 8.0;", ProviderType.Jet),
            new ExcelType(".xlsb", "Excel 12.0;", ProviderType.Ace),
            new ExcelType(".xlsm", "Excel 12.0 Macro;", ProviderType.Ace),
            new ExcelType(".xlsx", "Excel 12.0 Xml;", ProviderType.Ace)
        };

        private string _headerRow = HeaderRowDefault;
        private string _accessMode;
        private string _file;
        private string _importExportMode;
        private string _providerString;
        private string _versionString;

        public MExcelConnectionStringBuilder UseConfiguration(ExcelConfiguration configuration)
        {
            // UseFile runs first, and it throws on a missing path or an unsupported extension
            // before any other setting is applied.
            var builder = UseFile(configuration.DataSource)
                .UseAccessMode(configuration.Mode)
                .UseImportExportMode(configuration.ImportExportMode);

            if (configuration.HasHeaderRow)
            {
                builder.WithHeaderRow();
            }

            return builder;
        }

        public MExcelConnectionStringBuilder UseFile(string pathToExcelFile)
        {
            if (string.IsNullOrWhiteSpace(pathToExcelFile))
            {
                throw new ArgumentNullException(nameof(pathToExcelFile), "No path to an excel file provided.");
            }

            var fileExtension = Path.GetExtension(pathToExcelFile);

            if (string.IsNullOrEmpty(fileExtension))
            {
                throw new ArgumentException("No file extension provided.", nameof(pathToExcelFile));
            }

            // The comparison ignores case, so Book.XLSX is accepted; .csv or .xlsx2 throw
            // UriFormatException carrying the path.
            if (!AllowedExcelTypes.Select(x => x.Extension).Contains(fileExtension.ToLower()))
            {
                throw new UriFormatException(pathToExcelFile);
            }

            _file = pathToExcelFile;
            _versionString = AllowedExcelTypes.First(x => x.Extension == fileExtension.ToLower()).VersionString;
            // This sets the provider from the extension and replaces any earlier UseProviderType
            // choice, so call order decides which provider wins.
            _providerString = AllowedExcelTypes.First(x => x.Extension == fileExtension.ToLower()).GetProviderString();

            return this;
        }

        public MExcelConnectionStringBuilder UseProviderType(ProviderType providerType)
        {
            _providerString = ExcelType.GetProviderString(providerType);

            return this;
        }

        public MExcelConnectionStringBuilder UseImportExportMode(ImportExportMode imex)
        {
            // For example, ImportExportMode.Import is written as IMEX=1.
            _importExportMode = $"IMEX={(int)imex}";

            return this;
        }

        public MExcelConnectionStringBuilder WithHeaderRow()
        {
            _headerRow = "HDR=Yes;";

            return this;
        }

        public MExcelConnectionStringBuilder UseAccessMode(AccessMode accessMode)
        {
            // A null mode keeps whatever mode was set before, which is none unless UseAccessMode
            // ran earlier.
            if (accessMode == null) { return this; }

            _accessMode = accessMode.Value;

            return this;
        }

        public string Build()
        {
            // The general builder writes the same text as OleDbConnectionStringBuilder, which Mono
            // does not implement.
            var builder = new DbConnectionStringBuilder()
            {
                { "Data Source", _file },
                { "Provider", _providerString }
            };

            // For an .xlsx file with a header row and Import this gives Excel 12.0
            // Xml;HDR=Yes;IMEX=1; without an IMEX setting the text ends at HDR.
            builder.Add("Extended Properties", _versionString + _headerRow + _importExportMode);
            builder.Add("Mode", _accessMode);

            return builder.ConnectionString;
        }
    }
}
