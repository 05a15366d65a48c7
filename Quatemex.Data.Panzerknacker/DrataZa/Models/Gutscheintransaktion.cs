/*
 * Maps one row of eazers.Gutscheintransaktion, pairing an AppId, a retailer QR code, a voucher
 * number and VDZ_NR with an Einloesedatum and coordinates.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("eazers.Gutscheintransaktion")]
    public class Gutscheintransaktion : IEntity
    {
        public int Id { get; set; }

        [Required]
        [StringLength(40)]
        public string AppId { get; set; }

        /// <summary>
        /// The 8-character limit matches Haendler.QrCode, the key of the retailer table.
        /// </summary>
        [Required]
        [StringLength(8)]
        public string EinzelhaendlerQrCode { get; set; }

        [Required]
        [StringLength(6)]
        public string GutscheinNummer { get; set; }

        public int VDZ_NR { get; set; }

        /// <summary>
        /// As a nullable bool it has three states: true, false, and no value yet.
        /// </summary>
        public bool? Bestaetigung { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime Einloesedatum { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
