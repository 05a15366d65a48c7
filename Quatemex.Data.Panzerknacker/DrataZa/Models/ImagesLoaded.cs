/*
 * Maps ImagesLoaded, holding one nullable Loaded flag for each ObjektNummer and Folge pair.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("ImagesLoaded")]
    public class ImagesLoaded : IEntity
    {
        /// <summary>
        /// The composite key is ordered by Column Order 0 then 1, and the caller supplies both
        /// values.
        /// </summary>
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektNummer { get; set; }

        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Folge { get; set; }

        public bool? Loaded { get; set; }
    }
}
