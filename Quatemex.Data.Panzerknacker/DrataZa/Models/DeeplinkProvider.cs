/*
 * Maps DeeplinkProvider: a Guid Id, a required Description of up to 255 characters and a creation
 * time.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("DeeplinkProvider")]
    public partial class DeeplinkProvider : IEntity
    {
        public System.Guid Id { get; set; }
        [Required]
        [StringLength(255)]
        public string Description { get; set; }
        /// <summary>
        /// With no datetime2 type given, this maps to datetime, whose range starts at 1753.
        /// </summary>
        public System.DateTime CreatedDate { get; set; }
    }
}
