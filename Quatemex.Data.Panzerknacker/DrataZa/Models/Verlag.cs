/*
 * Maps a Verlag with an int key Id, which Entity Framework treats as database-generated by
 * default. It also holds a separate Verlagnummer, an optional short name, name and web address,
 * and its Objekt rows.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Verlag")]
    public partial class Verlag : IEntity
    {
        /// <summary>
        /// Initialised empty so that Objekt can be added to without first checking for null.
        /// </summary>
        public Verlag()
        {
            this.Objekt = new HashSet<Objekt>();
        }
    
        public int Id { get; set; }
        public int Verlagnummer { get; set; }
        [StringLength(30)]
        public string Kurzname { get; set; }
        [StringLength(60)]
        public string Name { get; set; }
        [StringLength(80)]
        public string Webadresse { get; set; }
    
        public virtual ICollection<Objekt> Objekt { get; set; }
    }
}
