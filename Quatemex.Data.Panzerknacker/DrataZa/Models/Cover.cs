/*
 * Maps a Cover row with an int Id that EF6 treats as identity by convention and a Guid RowId. It
 * also holds object number, Folge and source number, an update time, and five required byte-array
 * columns.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Cover")]
    public partial class Cover : IEntity
    {
        public int Id { get; set; }
        public System.Guid RowId { get; set; }
        public int ObjektNummer { get; set; }
        public int Folge { get; set; }
        public int Quelle { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// Required makes each byte array non-nullable in the schema and fails validation on save
        /// when left null.
        /// </summary>
        [Required]
        public byte[] s { get; set; }
        [Required]
        public byte[] m { get; set; }
        [Required]
        public byte[] l { get; set; }
        [Required]
        public byte[] xl { get; set; }
        [Required]
        public byte[] fb { get; set; }
    }
}
