/*
 * Maps one row of the HaendlerLog table. A row records when and from where a request came
 * (Timestamp, User, Ip, UserAgent, Latitude, Longitude), its RequestType and integer
 * RequestStatus, and the Vorgang and Grossonummer it concerns. It also carries nullable assortment
 * and shipping flags plus contact fields, so one row can also hold what was submitted along with
 * it.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("HaendlerLog")]
    public class HaendlerLog : IEntity
    {
        public long Id { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// [Required] makes User, Ip and RequestType non-null columns, and validation rejects null
        /// and, by default, empty strings; the other strings may be null.
        /// </summary>
        [Required]
        [StringLength(32)]
        public string User { get; set; }

        [Required]
        [StringLength(32)]
        public string Ip { get; set; }

        [Required]
        [StringLength(16)]
        public string RequestType { get; set; }

        /// <summary>
        /// RequestStatus, Vorgang and Grossonummer are non-nullable ints, so each row stores a
        /// value, 0 if never set.
        /// </summary>
        public int RequestStatus { get; set; }

        public int Vorgang { get; set; }

        public int Grossonummer { get; set; }

        public int? DoppelGrossonummer { get; set; }

        [StringLength(255)]
        public string Message { get; set; }

        [StringLength(255)]
        public string UserAgent { get; set; }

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
        /// Each bool? here has three states: null keeps "not recorded" apart from an explicit
        /// false.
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

        /// <summary>
        /// Unlike Timestamp, CreatedDate and UpdatedDate are nullable, so a row may leave them
        /// empty.
        /// </summary>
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
