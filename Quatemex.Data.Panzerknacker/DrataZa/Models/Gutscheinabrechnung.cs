/*
 * Maps one row of eazers.Gutscheinabrechnung. It holds the AppId, Grosso and EhStatistik numbers,
 * the Gutschein identifiers, Copypreis and Gutscheinwert, two timestamps and a Gemeldet flag.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("eazers.Gutscheinabrechnung")]
    public partial class Gutscheinabrechnung : IEntity
    {
        public int Id { get; set; }
        [Required]
        [StringLength(40)]
        public string AppId { get; set; }
        /// <summary>
        /// Plain ints rather than navigation properties, so this model neither loads nor enforces a
        /// related Grossist or Einzelhaendler.
        /// </summary>
        public int GrossoNummer { get; set; }
        public int EhStatistikNummer { get; set; }
        [Required]
        [StringLength(6)]
        public string GutscheinNummer { get; set; }
        public int GutscheinFolge { get; set; }
        public int GutscheinTeilausgabe { get; set; }
        public int GutscheinWochentag { get; set; }
        public int VDZ_NR_Gutscheinobjekt { get; set; }
        public int ISPC_VLNR { get; set; }
        /// <summary>
        /// With no explicit type, EF6 maps decimal to decimal(18,2), which keeps two places after
        /// the point.
        /// </summary>
        public decimal Copypreis { get; set; }
        public decimal Gutscheinwert { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Einloesedatum { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime EingangBeiCN { get; set; }
        public bool Gemeldet { get; set; }
    }
}
