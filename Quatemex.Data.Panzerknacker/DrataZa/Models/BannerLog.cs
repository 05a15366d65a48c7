/*
 * Maps one BannerLog row: a deeplink, an optional MailToSendId, an email flag, a timestamp and an
 * IP string.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("BannerLog")]
    public partial class BannerLog : IEntity
    {
        public long Id { get; set; }
        [StringLength(255)]
        public string Deeplink { get; set; }
        /// <summary>
        /// Nullable, so a row can be written without any mail id.
        /// </summary>
        public long? MailToSendId { get; set; }
        public bool NotifiedViaEmail { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Timestamp { get; set; }
        [StringLength(255)]
        public string Ip { get; set; }
    }
}
