/*
 * Entity for the ObjektMitOverride table, holding object data together with a display flag and an
 * override flag. Hauptgruppe and Untergruppe are plain byte codes, not navigation properties.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("ObjektMitOverride")]
    public class ObjektMitOverride : IEntity
    {
        /// <summary>
        /// Because the key is not database-generated, the caller must set Objektnummer before
        /// inserting.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int Objektnummer { get; set; }

        public int? Verlagsnummer { get; set; }

        [StringLength(255)]
        public string Titel { get; set; }

        public byte? Erscheinungsweise { get; set; }

        public byte? Hauptgruppe { get; set; }

        public byte? Untergruppe { get; set; }

        /// <summary>
        /// Mapped in the context as decimal(6,2).
        /// </summary>
        public decimal? Verkaufspreis { get; set; }

        public string Suchschlagworte { get; set; }

        public bool? ObjektUeberschreiben { get; set; }

        public bool? Zeigen { get; set; }

        public string VdzNrn { get; set; }
    }
}
