/*
 * Maps a Postleitdaten row: a required postal code of at most five characters, plus optional
 * place-name columns, keyed by a Guid Id.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;
    
    [Table("Postleitdaten")]
    public partial class Postleitdaten : IEntity
    {
        [Required]
        [StringLength(5)]
        public string plz { get; set; }
        [StringLength(64)]
        public string kreis { get; set; }
        [StringLength(64)]
        public string Gemeinde { get; set; }
        [StringLength(64)]
        public string ort { get; set; }
        [StringLength(64)]
        public string Ortsteil { get; set; }
        [StringLength(131)]
        public string OrtUndTeil { get; set; }
        /// <summary>
        /// No Key attribute is needed here, because Entity Framework takes a property named Id as
        /// the key by convention.
        /// </summary>
        public System.Guid Id { get; set; }
    }
}
