/*
 * Maps rows of the Bild table to an entity with an Id, a short Quelle and a virtual BildQuelle
 * navigation.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Bild")]
    public partial class Bild : IEntity
    {
        public int Id { get; set; }
        public short Quelle { get; set; }

        public virtual BildQuelle BildQuelle { get; set; }
    }
}
