/*
 * Links an EAN string of at most eight characters to an optional ObjektId.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("EANzuObjekt")]
    public partial class EANzuObjekt : IEntity
    {
        /// <summary>
        /// The EAN itself is the primary key and the database does not generate it, so callers set
        /// it before insert and a duplicate fails at the key.
        /// </summary>
        [Key]
        [StringLength(8)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string EAN { get; set; }
        public Nullable<int> ObjektId { get; set; }
    }
}
