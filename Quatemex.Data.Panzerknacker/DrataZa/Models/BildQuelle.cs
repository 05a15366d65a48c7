/*
 * Lookup entity for BildQuelle rows, each with a caller-assigned short Id, a required Bezeichnung
 * and a byte Prioritaet, plus the Bild and Ersatzbild rows that refer to it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("BildQuelle")]
    public partial class BildQuelle : IEntity
    {
        /// <summary>
        /// Both collections start empty, so code can add to a new instance without null checks.
        /// </summary>
        public BildQuelle()
        {
            this.Bild = new HashSet<Bild>();
            this.Ersatzbild = new HashSet<Ersatzbild>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public short Id { get; set; }
        [Required]
        [StringLength(255)]
        public string Bezeichnung { get; set; }
        public byte Prioritaet { get; set; }
    
        public virtual ICollection<Bild> Bild { get; set; }
        public virtual ICollection<Ersatzbild> Ersatzbild { get; set; }
    }
}
