/*
 * Maps a Sammelobjekt: a titled grouping with byte codes for main group, subgroup and publication
 * frequency, navigations to those entities, and its Objekt rows.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Sammelobjekt")]
    public partial class Sammelobjekt : IEntity
    {
        /// <summary>
        /// The empty set lets code add Objekt items to a new instance without a null check.
        /// </summary>
        public Sammelobjekt()
        {
            this.Objekt = new HashSet<Objekt>();
        }
    
        public int Id { get; set; }
        [Required]
        [StringLength(40)]
        public string Sammeltitel { get; set; }
        public byte Hauptgruppe { get; set; }
        public byte Untergruppe { get; set; }
        public byte Erscheinungsweise { get; set; }
    
        /// <summary>
        /// The suffix 1 keeps these navigation names from clashing with the byte properties of the
        /// same name.
        /// </summary>
        public virtual Erscheinungsweise Erscheinungsweise1 { get; set; }
        public virtual Hauptgruppe Hauptgruppe1 { get; set; }
        public virtual ICollection<Objekt> Objekt { get; set; }
        public virtual Untergruppe Untergruppe1 { get; set; }
    }
}
