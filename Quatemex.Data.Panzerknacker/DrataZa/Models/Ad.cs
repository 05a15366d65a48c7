/*
 * Maps one row of the Ad table to an EF6 entity. Each row holds a title, a required FileName, an
 * optional MobileFileName, a LinkUrl, separate desktop and mobile pixel sizes, and a
 * GueltigVon–GueltigBis pair; the key and any audit members come from AuditableEntity<int>.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Ad")]
    public partial class Ad : AuditableEntity<int>
    {
        [StringLength(1024)]
        public string Title { get; set; }
        [Required]
        [StringLength(1024)]
        public string FileName { get; set; }
        [StringLength(1024)]
        public string MobileFileName { get; set; }
        public string LinkUrl { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int MobileWidth { get; set; }
        public int MobileHeight { get; set; }
        /// <summary>
        /// datetime2 accepts dates from year 1 onward, so an unset DateTime can still be saved,
        /// unlike EF6's default datetime mapping.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime GueltigVon { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime GueltigBis { get; set; }
    }
}
