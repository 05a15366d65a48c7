/*
 * Main-group entity with a byte key, a required name of up to 50 characters and the collection of
 * its Untergruppe entries.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("Hauptgruppe")]
    public class Hauptgruppe : IEntity
    {
        public Hauptgruppe()
        {
            // The collection starts empty, so on a new instance Untergruppe can be added to before
            // anything is loaded.
            this.Untergruppe = new HashSet<Untergruppe>();
        }

        public byte Id { get; set; }

        [Required]
        [StringLength(50)]
        public string Bezeichnung { get; set; }

        public virtual ICollection<Untergruppe> Untergruppe { get; set; }
    }
}
