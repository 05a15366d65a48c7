/*
 * Maps a Stadt row with a short Id, a required name, an optional sort order and a geographic
 * location.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Stadt")]
    public partial class Stadt : IEntity
    {
        public short Id { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        /// <summary>
        /// DbGeography comes from Entity Framework's spatial support and maps to an SQL geography
        /// column.
        /// </summary>
        public System.Data.Entity.Spatial.DbGeography Location { get; set; }
        public Nullable<short> SortOrder { get; set; }
    }
}
