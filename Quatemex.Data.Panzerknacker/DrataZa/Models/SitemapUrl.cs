/*
 * Maps one sitemap entry: a required location of up to 2048 characters, with an optional
 * last-modified date, change frequency and priority.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("SitemapUrl")]
    public partial class SitemapUrl : IEntity
    {
        public int Id { get; set; }
        [Required]
        [StringLength(2048)]
        public string Location { get; set; }
        public Nullable<System.DateTime> LastModifed { get; set; }
        public Nullable<byte> ChangeFrequencyId { get; set; }
        /// <summary>
        /// The numeric type name maps the decimal to an SQL numeric column, and null leaves the
        /// priority unset.
        /// </summary>
        [Column(TypeName="numeric")]
        public Nullable<decimal> Priority { get; set; }
    
        public virtual SitemapChangeFrequency SitemapChangeFrequency { get; set; }
    }
}
