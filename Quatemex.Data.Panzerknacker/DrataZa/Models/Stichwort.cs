/*
 * Maps a weighted keyword entry for an object, keyed by object number and keyword together, with a
 * weight, a ranking and a required title.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Stichwort")]
    public partial class Stichwort : IEntity
    {
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektNummer { get; set; }
        /// <summary>
        /// Named Stichwort1 because a member cannot share its class's name. Column maps it to
        /// Stichwort, and Order makes it the second key part.
        /// </summary>
        [Key]
        [Column("Stichwort", Order=1)]
        [StringLength(16)]
        public string Stichwort1 { get; set; }
        public int Gewichtung { get; set; }
        public float Ranking { get; set; }
        [Required]
        [StringLength(64)]
        public string Titel { get; set; }
    }
}
