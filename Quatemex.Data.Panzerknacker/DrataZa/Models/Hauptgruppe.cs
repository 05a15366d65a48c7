/*
 * Maps the Hauptgruppe table: a byte-keyed group with a Bezeichnung, a visibility flag, an
 * optional sort position and five language labels, plus navigation collections to Sammelobjekt,
 * Objekt and Untergruppe. The constructor creates empty HashSets for all three, so callers can add
 * to them right after construction.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using Quatemex.Model.Advanced.Entities;

    [Table("Hauptgruppe")]
    public class Hauptgruppe : IEntity
    {
        public Hauptgruppe()
        {
            this.Sammelobjekt = new HashSet<Sammelobjekt>();
            this.Objekt = new HashSet<Objekt>();
            this.Untergruppe = new HashSet<Untergruppe>();
        }

        /// <summary>
        /// A byte key allows only 256 distinct values, 0 to 255; Objekt.Hauptgruppe is a byte as
        /// well.
        /// </summary>
        public byte Id { get; set; }

        [Required]
        [StringLength(100)]
        public string Bezeichnung { get; set; }

        public bool Anzeigen { get; set; }

        public byte? Sortierung { get; set; }

        /// <summary>
        /// Computed means the database supplies de_DE and it is read back after insert or update,
        /// so a value set on it in code is not written.
        /// </summary>
        [Required]
        [StringLength(100)]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public string de_DE { get; set; }

        [StringLength(100)]
        public string it_IT { get; set; }

        [StringLength(100)]
        public string fr_FR { get; set; }

        [StringLength(100)]
        public string en_GB { get; set; }

        [StringLength(100)]
        public string tr_TR { get; set; }

        public virtual ICollection<Sammelobjekt> Sammelobjekt { get; set; }

        public virtual ICollection<Objekt> Objekt { get; set; }

        public virtual ICollection<Untergruppe> Untergruppe { get; set; }
    }
}
