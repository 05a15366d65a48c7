/*
 * Maps a lookup table of sitemap change frequencies, each with a byte Id and a short required
 * description, along with the SitemapUrl rows that use it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("SitemapChangeFrequency")]
    public partial class SitemapChangeFrequency : IEntity
    {
        public SitemapChangeFrequency()
        {
            this.SitemapUrl = new HashSet<SitemapUrl>();
        }
    
        /// <summary>
        /// Identity means the database assigns the value on insert. A byte allows at most 256
        /// distinct ids.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public byte Id { get; set; }
        [Required]
        [StringLength(20)]
        public string Description { get; set; }
    
        public virtual ICollection<SitemapUrl> SitemapUrl { get; set; }
    }
}
