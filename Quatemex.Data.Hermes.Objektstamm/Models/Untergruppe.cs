/*
 * Entity Framework entity for the Untergruppe table: a byte key and a virtual Hauptgruppe
 * reference that EF proxies can load lazily.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("Untergruppe")]
    public class Untergruppe : IEntity
    {
        public byte Id { get; set; }

        public virtual Hauptgruppe Hauptgruppe { get; set; }
    }
}
