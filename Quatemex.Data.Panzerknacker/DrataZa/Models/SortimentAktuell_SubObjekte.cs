/*
 * Entity mapped to the SortimentAktuell_SubObjekte table, holding only an integer Id that EF uses
 * as the key by convention.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("SortimentAktuell_SubObjekte")]
    public partial class SortimentAktuell_SubObjekte : IEntity
    {
        public int Id { get; set; }
    }
}
