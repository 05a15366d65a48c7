/*
 * Entity mapped to the FehlendesBild table, holding only its integer Id, the key by EF's naming
 * convention.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FehlendesBild")]
    public partial class FehlendesBild : IEntity
    {
        public int Id { get; set; }
    }
}
