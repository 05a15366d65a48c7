/*
 * Maps the eazers.GutscheinstammdatenHistory table, which repeats the voucher fields of
 * Gutscheinstammdaten with the same required flags, string lengths and datetime2 column types. It
 * differs in three places: the key is a long, and Regionalausgabe and Wochentag accept null.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;
    using Quatemex.Model.Advanced.Entities;

    [Table("eazers.GutscheinstammdatenHistory")]
    public class GutscheinstammdatenHistory : IEntity
    {
        /// <summary>
        /// A long key allows values beyond int's maximum of 2,147,483,647.
        /// </summary>
        public long Id { get; set; }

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

        [StringLength(13)]
        public string EAN { get; set; }

        public int Abrechnungsart { get; set; }

        public int ISPCSatzart { get; set; }

        public int ISPCTag { get; set; }

        /// <summary>
        /// These two are nullable here, unlike in Gutscheinstammdaten, so code reading them must
        /// handle null.
        /// </summary>
        public int? Regionalausgabe { get; set; }

        public int? Wochentag { get; set; }
    }
}
