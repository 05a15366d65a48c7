/*
 * Entity mapped to the ObjektnummernFuerImagesVonJost table and keyed by ObjektNummer, whose value
 * the application must supply because the database does not generate it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ObjektnummernFuerImagesVonJost")]
    public partial class ObjektnummernFuerImagesVonJost : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektNummer { get; set; }
    }
}
