/*
 * Maps the scannow.StoreView table: an image for a Haendler under a required eight-character QR
 * code, with a Guid RowId beside the int Id.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("scannow.StoreView")]
    public partial class StoreView : IEntity
    {
        public int Id { get; set; }
        public System.Guid RowId { get; set; }
        [Required]
        [StringLength(8)]
        public string QrCode { get; set; }
        /// <summary>
        /// Required only rules out null; an empty array still passes validation.
        /// </summary>
        [Required]
        public byte[] Bild { get; set; }
    
        public virtual Haendler Haendler { get; set; }
    }
}
