/*
 * Maps one row of the BannerLog table: a deeplink, an optional MailToSendId, an email-notified
 * flag, a timestamp and an IP string.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("BannerLog")]
    public class BannerLog : IEntity
    {
        public long Id { get; set; }

        [StringLength(255)]
        public string Deeplink { get; set; }

        public long? MailToSendId { get; set; }

        public bool NotifiedViaEmail { get; set; }

        /// <summary>
        /// datetime2 also stores DateTime.MinValue, which a plain datetime column rejects, so an
        /// unset Timestamp still saves.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime Timestamp { get; set; }

        [StringLength(255)]
        public string Ip { get; set; }
    }
}
