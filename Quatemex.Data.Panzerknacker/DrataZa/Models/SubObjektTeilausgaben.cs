/*
 * Entity for the SubObjektTeilausgaben table: an integer key Id, a Mehrheitstitel string and a
 * decimal Copypreis, each mapped to the column of the same name.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("SubObjektTeilausgaben")]
    public partial class SubObjektTeilausgaben : IEntity
    {
        public int Id { get; set; }
        public string Mehrheitstitel { get; set; }
        public decimal Copypreis { get; set; }
    }
}
