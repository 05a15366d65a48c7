/*
 * Maps ObjektBeschreibung, holding a title, description and keywords for each ObjektNummer.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("ObjektBeschreibung")]
    public class ObjektBeschreibung : IEntity
    {
        /// <summary>
        /// The caller sets this key, so each ObjektNummer has at most one row.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektNummer { get; set; }

        [Required]
        [StringLength(255)]
        public string Titel { get; set; }

        public string Beschreibung { get; set; }

        public string Schlagworte { get; set; }
    }
}
