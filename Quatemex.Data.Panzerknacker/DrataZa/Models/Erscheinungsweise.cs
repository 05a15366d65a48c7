/*
 * Lookup entity with a byte Id and a required Bezeichnung, plus per-locale labels and the Objekt
 * and Sammelobjekt collections that reference it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Erscheinungsweise")]
    public partial class Erscheinungsweise : IEntity
    {
        /// <summary>
        /// Both collections start as empty HashSets, so a new instance does not expose null.
        /// </summary>
        public Erscheinungsweise()
        {
            this.Objekt = new HashSet<Objekt>();
            this.Sammelobjekt = new HashSet<Sammelobjekt>();
        }
    
        public byte Id { get; set; }
        [Required]
        [StringLength(50)]
        public string Bezeichnung { get; set; }
        /// <summary>
        /// The database fills Computed values and EF rereads them after each insert or update;
        /// values set in code are not written.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<int> Tage { get; set; }
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        [Required]
        [StringLength(50)]
        public string de_DE { get; set; }
        /// <summary>
        /// The remaining locale columns are optional, at most 50 characters each.
        /// </summary>
        [StringLength(50)]
        public string it_IT { get; set; }
        [StringLength(50)]
        public string fr_FR { get; set; }
        [StringLength(50)]
        public string en_GB { get; set; }
        [StringLength(50)]
        public string tr_TR { get; set; }
    
        public virtual ICollection<Objekt> Objekt { get; set; }
        public virtual ICollection<Sammelobjekt> Sammelobjekt { get; set; }
    }
}
