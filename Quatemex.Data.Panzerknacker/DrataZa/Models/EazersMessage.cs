/*
 * Queued message row in eazers.EazersMessage. Three constructors fill it for a deactivation, a QR
 * code switch, or any Vorgang with contact, location, Has flags and credentials. Each of the three
 * stamps the local ReceivedDate and starts at TransmissionStatus.New. Transmitted, Status and
 * ErrorMessage record later progress.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Data.Panzerknacker.DrataZa.Enum;
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("eazers.EazersMessage")]
    public partial class EazersMessage : IEntity
    {
        /// <summary>
        /// EF6 needs a parameterless constructor to load rows; unlike the others, this one sets no
        /// ReceivedDate, and Status stays 0.
        /// </summary>
        public EazersMessage()
        { }

        /// <summary>
        /// Sets only QrCode, so Latitude and Longitude stay null and the Has flags stay false.
        /// </summary>
        public EazersMessage(string qrCode)
        {
            this.ReceivedDate = System.DateTime.Now;
            this.Vorgang = Vorgang.Deactivate;
            this.QrCode = qrCode;
            this.Status = TransmissionStatus.New;
        }

        public EazersMessage(string qrCode, string qrCodeNew)
        {
            this.ReceivedDate = System.DateTime.Now;
            this.Vorgang = Vorgang.SwitchQrCode;
            this.QrCode = qrCode;
            this.QrCodeNew = qrCodeNew;
            this.Status = TransmissionStatus.New;
        }

        /// <summary>
        /// latitude and longitude are non-nullable doubles here, so this path stores both
        /// coordinates.
        /// </summary>
        public EazersMessage(Vorgang vorgang, string qrCode, string eMail, double latitude, double longitude, bool hasBeverages, bool hasCandy, bool hasTobaccos, string name, string password)
        {
            this.ReceivedDate = System.DateTime.Now;
            this.Vorgang = vorgang;
            this.QrCode = qrCode;
            this.Email = eMail;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.HasBeverages = hasBeverages;
            this.HasCandy = hasCandy;
            this.HasTobaccos = hasTobaccos;
            this.Name = name;
            this.Password = password;
            this.Status = TransmissionStatus.New;
        }
        public long Id { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime ReceivedDate { get; set; }

        public Vorgang Vorgang { get; set; }

        /// <summary>
        /// QrCode is Required and QrCodeNew is optional, both capped at eight characters.
        /// </summary>
        [Required]
        [StringLength(8)]
        public string QrCode { get; set; }

        [StringLength(8)]
        public string QrCodeNew { get; set; }

        [StringLength(255)]
        public string Email { get; set; }

        /// <summary>
        /// Nullable because the two QR code constructors set no position.
        /// </summary>
        public Nullable<double> Latitude { get; set; }

        public Nullable<double> Longitude { get; set; }

        public bool HasBeverages { get; set; }

        public bool HasCandy { get; set; }

        public bool HasTobaccos { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(32)]
        public string Password { get; set; }

        [Column(TypeName = "datetime2")]
        public Nullable<DateTime> Transmitted { get; set; }

        public TransmissionStatus Status { get; set; }

        [StringLength(1023)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Values start at 1, so default(TransmissionStatus) is 0 and matches none of New, Sent or
        /// Error.
        /// </summary>
        public enum TransmissionStatus
        {
            New = 1,
            Sent = 2,
            Error = 3
        }
    }
}
