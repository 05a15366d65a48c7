/*
 * Maps one row of the HaendlerLog table. Each row starts with request data: timestamp, user, IP,
 * request type and status, Vorgang, Grossonummer, message and user agent. It then repeats the
 * Haendler fields, which are nullable here where Haendler has them non-nullable, so a log row can
 * leave any of them out. There is no constructor or logic, and no navigation property links the
 * row to a Haendler.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("HaendlerLog")]
    public class HaendlerLog : IEntity
    {
        public long Id { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime Timestamp { get; set; }

        [Required]
        [StringLength(32)]
        public string User { get; set; }

        [Required]
        [StringLength(32)]
        public string Ip { get; set; }

        [Required]
        [StringLength(16)]
        public string RequestType { get; set; }

        public int RequestStatus { get; set; }

        public int Vorgang { get; set; }

        public int Grossonummer { get; set; }

        /// <summary>
        /// Nullable, unlike Grossonummer, so a row can carry the first value without this one.
        /// </summary>
        public int? DoppelGrossonummer { get; set; }

        [StringLength(255)]
        public string Message { get; set; }

        [StringLength(255)]
        public string UserAgent { get; set; }

        /// <summary>
        /// It has the same 8-character limit as Haendler.QrCode, but here it is neither a key nor a
        /// navigation link.
        /// </summary>
        [StringLength(8)]
        public string QrCode { get; set; }

        public int? EinzelhaendlerStatistiknummer { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        [StringLength(255)]
        public string Kundenname { get; set; }

        [StringLength(255)]
        public string Geschaeftsname { get; set; }

        /// <summary>
        /// bool? gives three states, so a log row can tell false apart from not recorded, which the
        /// plain bool in Haendler cannot.
        /// </summary>
        public bool? HasTobaccos { get; set; }

        public bool? HasCandy { get; set; }

        public bool? HasBeverages { get; set; }

        public bool? NoExtraAssortment { get; set; }

        public bool? AssortmentNotSpecified { get; set; }

        public bool? ShipsWithDHL { get; set; }

        public bool? ShipsWithDPD { get; set; }

        public bool? ShipsWithHermes { get; set; }

        public bool? ShipsWithGLS { get; set; }

        public bool? ShipsWithUPS { get; set; }

        [StringLength(255)]
        public string AdditionalShippingWith { get; set; }

        public bool? NoParcelService { get; set; }

        public bool? InterestedInParcelService { get; set; }

        public bool? ParcelServiceNotSpecified { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? CreatedDate { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime? UpdatedDate { get; set; }

        [StringLength(60)]
        public string Email { get; set; }

        public bool? EmailNotificationAllowed { get; set; }

        [StringLength(32)]
        public string Password { get; set; }
    }
}
