/*
 * Maps one row of the Log table, which pairs a request with its response. Origin fields (Source,
 * Controller, Action, Machine, Guid) and the request fields match ErrorLog in names and lengths.
 * The response side adds content type, reason and status code, and each side has its own
 * timestamp.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("Log")]
    public class Log : IEntity
    {
        public long Id { get; set; }

        [StringLength(10)]
        public string Source { get; set; }

        [StringLength(64)]
        public string Controller { get; set; }

        [StringLength(64)]
        public string Action { get; set; }

        [StringLength(255)]
        public string Machine { get; set; }

        [StringLength(36)]
        public string Guid { get; set; }

        [StringLength(1023)]
        public string Referrer { get; set; }

        [StringLength(39)]
        public string RequestIp { get; set; }

        [StringLength(255)]
        public string RequestContentType { get; set; }

        public string RequestContentBody { get; set; }

        [StringLength(255)]
        public string RequestUri { get; set; }


        [StringLength(10)]
        public string RequestMethod { get; set; }

        /// <summary>
        /// Both timestamps are non-nullable datetime2, so one never set is saved as
        /// DateTime.MinValue, which datetime2 accepts.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime RequestTimestamp { get; set; }

        [StringLength(255)]
        public string ResponseContentType { get; set; }

        [StringLength(255)]
        public string ResponseReason { get; set; }

        /// <summary>
        /// Nullable, unlike the timestamps, so a row can be stored without a status code.
        /// </summary>
        public int? ResponseStatusCode { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime ResponseTimestamp { get; set; }

        [StringLength(255)]
        public string User { get; set; }

        [StringLength(255)]
        public string UserAgent { get; set; }
    }
}
