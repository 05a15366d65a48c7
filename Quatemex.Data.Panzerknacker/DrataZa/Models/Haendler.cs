/*
 * Maps a retailer row in scannow.Haendler, keyed by an 8-character QR code, with location, names,
 * assortment and parcel-service flags, contact data and timestamps. The constructor creates an
 * empty HashSet for StoreView, so the collection is not null on a new object. Virtual navigation
 * properties link the row to Grossist, QrCode and StoreView entities, and HasParcelService derives
 * one answer from the separate carrier fields.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using Quatemex.Model.Advanced.Entities;

    [Table("scannow.Haendler")]
    public class Haendler : IEntity
    {
        public Haendler()
        {
            this.StoreView = new HashSet<StoreView>();
        }

        [Key]
        [StringLength(8)]
        public string QrCode { get; set; }

        public int? EinzelhaendlerStatistiknummer { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        [StringLength(255)]
        public string Kundenname { get; set; }

        [StringLength(255)]
        public string Geschaeftsname { get; set; }

        public bool HasTobaccos { get; set; }

        public bool HasCandy { get; set; }

        public bool HasBeverages { get; set; }

        public bool NoExtraAssortment { get; set; }

        public bool AssortmentNotSpecified { get; set; }

        public bool ShipsWithDHL { get; set; }

        public bool ShipsWithDPD { get; set; }

        public bool ShipsWithHermes { get; set; }

        public bool ShipsWithGLS { get; set; }

        public bool ShipsWithUPS { get; set; }

        [StringLength(255)]
        public string AdditionalShippingWith { get; set; }

        public bool NoParcelService { get; set; }

        public bool InterestedInParcelService { get; set; }

        public bool ParcelServiceNotSpecified { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime CreatedDate { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime UpdatedDate { get; set; }

        [StringLength(60)]
        public string Email { get; set; }

        public bool EmailNotificationAllowed { get; set; }

        [StringLength(32)]
        public string Password { get; set; }

        public int Grossonummer { get; set; }

        public virtual Grossist Grossist { get; set; }

        /// <summary>
        /// Named QrCode1 because the string key already uses the name QrCode, and two members
        /// cannot share a name.
        /// </summary>
        public virtual QrCode QrCode1 { get; set; }

        public virtual ICollection<StoreView> StoreView { get; set; }

        /// <summary>
        /// Returns true when any of the five ShipsWith flags is set or AdditionalShippingWith has
        /// text. It does not read NoParcelService, InterestedInParcelService or
        /// ParcelServiceNotSpecified, so ShipsWithDHL true with NoParcelService true still yields
        /// true, and all flags false with AdditionalShippingWith "" yields false.
        /// </summary>
        public bool HasParcelService()
        {
            return this.ShipsWithDHL || this.ShipsWithDPD || this.ShipsWithGLS || this.ShipsWithHermes || this.ShipsWithUPS || !string.IsNullOrEmpty(this.AdditionalShippingWith);
        }
    }
}
