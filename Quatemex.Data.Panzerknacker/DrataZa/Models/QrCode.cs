/*
 * Maps the QrCode table, whose single key column holds codes of up to eight characters, each
 * linked to a Haendler.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("QrCode")]
    public partial class QrCode : IEntity
    {
        /// <summary>
        /// Named QrCode1 because a C# member cannot share its enclosing type's name; Column maps it
        /// back to QrCode.
        /// </summary>
        [Key]
        [Column("QrCode")]
        [StringLength(8)]
        public string QrCode1 { get; set; }
    
        public virtual Haendler Haendler { get; set; }
    }
}
