/*
 * Maps a subgroup within a Hauptgruppe: a composite key, a required name, a display flag and
 * per-language labels, plus the Objekt and Sammelobjekt rows that refer to it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Untergruppe")]
    public partial class Untergruppe : IEntity
    {
        /// <summary>
        /// Both sets start empty, so code can add items to a new instance without a null check.
        /// </summary>
        public Untergruppe()
        {
            this.Objekt = new HashSet<Objekt>();
            this.Sammelobjekt = new HashSet<Sammelobjekt>();
        }
    
        /// <summary>
        /// HauptgruppeId and Id together form the key, so the same Id can recur under different
        /// main groups, and a lookup needs both values.
        /// </summary>
        [Key]
        [Column(Order=0)]
        public byte HauptgruppeId { get; set; }
        [Key]
        [Column(Order=1)]
        public byte Id { get; set; }
        [Required]
        [StringLength(100)]
        public string Bezeichnung { get; set; }
        public bool Anzeigen { get; set; }
        /// <summary>
        /// The database computes de_DE, so Entity Framework never writes it and reads it back after
        /// saving. The other language columns are optional.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [Required]
        [StringLength(100)]
        public string de_DE { get; set; }
        [StringLength(100)]
        public string it_IT { get; set; }
        [StringLength(100)]
        public string fr_FR { get; set; }
        [StringLength(100)]
        public string en_GB { get; set; }
        [StringLength(100)]
        public string tr_TR { get; set; }
    
        public virtual Hauptgruppe Hauptgruppe { get; set; }
        public virtual ICollection<Objekt> Objekt { get; set; }
        public virtual ICollection<Sammelobjekt> Sammelobjekt { get; set; }
    }
}
