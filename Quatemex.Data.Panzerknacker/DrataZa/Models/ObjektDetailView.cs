/*
 * Maps ObjektDetailView, keyed by ObjektId. For Titel, Erscheinungsweise, Hauptgruppe, Untergruppe
 * and Preis it pairs a value with a bool Ovr flag, and it adds Sichtbar, Versteckt, Ueberschrieben
 * and a VdzNrn string. It has no logic and only carries what the mapped source returns.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("ObjektDetailView")]
    public class ObjektDetailView : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektId { get; set; }

        public int? VerlagsNummer { get; set; }

        [StringLength(255)]
        public string Titel { get; set; }

        /// <summary>
        /// Each Ovr flag is a plain bool, while the values of Erscheinungsweise, Hauptgruppe,
        /// Untergruppe and Preis are nullable, so a flag can be false with the value null.
        /// </summary>
        public bool TitelOvr { get; set; }

        public byte? Erscheinungsweise { get; set; }

        public bool ErscheinungsweiseOvr { get; set; }

        public byte? Hauptgruppe { get; set; }

        public bool HauptgruppeOvr { get; set; }

        public byte? Untergruppe { get; set; }

        public bool UntergruppeOvr { get; set; }

        public decimal? Preis { get; set; }

        public bool PreisOvr { get; set; }

        public bool? Sichtbar { get; set; }

        public bool? Versteckt { get; set; }

        public bool Ueberschrieben { get; set; }

        public string VdzNrn { get; set; }
    }
}
