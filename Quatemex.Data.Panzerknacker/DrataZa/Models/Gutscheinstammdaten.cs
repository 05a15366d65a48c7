/*
 * Maps one row of the eazers.Gutscheinstammdaten table, describing a voucher by number and name,
 * offer window, value, quantity, optional price and several integer codes. It carries only data
 * annotations, which set the table, the required fields, the maximum string lengths and the
 * datetime2 column types used by validation and the schema.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;
    using Quatemex.Model.Advanced.Entities;

    [Table("eazers.Gutscheinstammdaten")]
    public class Gutscheinstammdaten : IEntity
    {
        /// <summary>
        /// An int property named Id becomes the key by convention; the history entity uses a long
        /// Id instead.
        /// </summary>
        public int Id { get; set; }

        [Required]
        [StringLength(6)]
        public string GutscheinNummer { get; set; }

        [Required]
        [StringLength(64)]
        public string GutscheinName { get; set; }

        public int GutscheinFolge { get; set; }

        public int GutscheinTeilausgabe { get; set; }

        public int GutscheinWochentag { get; set; }

        public int VDZ_NR { get; set; }

        public int ISPC_VLNR { get; set; }

        /// <summary>
        /// datetime2 keeps the full .NET DateTime range down to year 1, which the older SQL Server
        /// datetime type cannot store.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime Angebotsbeginn { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime Angebotsende { get; set; }

        public decimal? Copypreis { get; set; }

        public decimal Gutscheinwert { get; set; }

        public int Gutscheinmenge { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime EingangBeiCN { get; set; }

        public bool Gemeldet { get; set; }

        public int GutscheinVDZ_NR { get; set; }

        /// <summary>
        /// The limit of 13 characters fits an EAN-13 code; the attribute checks length only, not
        /// that the text is digits or has a valid check digit.
        /// </summary>
        [StringLength(13)]
        public string EAN { get; set; }

        public int Abrechnungsart { get; set; }

        public int ISPCSatzart { get; set; }

        public int ISPCTag { get; set; }

        /// <summary>
        /// Regionalausgabe and Wochentag are non-nullable here but nullable in
        /// GutscheinstammdatenHistory, so a history row with null in them cannot be copied here
        /// without choosing a value.
        /// </summary>
        public int Regionalausgabe { get; set; }

        public int Wochentag { get; set; }
    }
}
