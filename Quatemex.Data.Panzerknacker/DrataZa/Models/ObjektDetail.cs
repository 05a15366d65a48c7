/*
 * Maps ObjektDetail, keyed by a caller-supplied ObjektId. Each row holds optional values for
 * title, subtitle, Erscheinungsweise, EVT, Folge, groups and price, plus the Verstecken flag,
 * texts, and when and by whom it was created or changed. Nearly every value is nullable, so a row
 * can set some fields and leave the rest null.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("ObjektDetail")]
    public class ObjektDetail : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektId { get; set; }

        [StringLength(255)]
        public string Titel { get; set; }

        [StringLength(100)]
        public string Untertitel { get; set; }

        public byte? Erscheinungsweise { get; set; }

        /// <summary>
        /// The date column type stores the day only, so any time part on EVT or GueltigBis is
        /// dropped.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? EVT { get; set; }

        public int? Folge { get; set; }

        public byte? Hauptgruppe { get; set; }

        public byte? Untergruppe { get; set; }

        public decimal? Preis { get; set; }

        public bool Verstecken { get; set; }

        public string Beschreibung { get; set; }

        public string Anzeigeschlagworte { get; set; }

        public string Suchschlagworte { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? ErstelltAm { get; set; }

        /// <summary>
        /// 36 characters fits a GUID in hyphenated text form; the same limit applies to
        /// GeaendertVon.
        /// </summary>
        [StringLength(36)]
        public string ErstelltVon { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? GeaendertAm { get; set; }

        [StringLength(36)]
        public string GeaendertVon { get; set; }

        [Column(TypeName = "date")]
        public DateTime? GueltigBis { get; set; }
    }
}
