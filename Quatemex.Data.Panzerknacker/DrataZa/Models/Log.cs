/*
 * Maps one row of the Log table for a request and its response. The request side holds action and
 * controller, identifiers, referrer, client IP, content type, body, URI, method and timestamp. The
 * response side holds content type, reason, status code and timestamp, followed by source, user
 * agent and user.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("Log")]
    public class Log : IEntity
    {
        public long Id { get; set; }

        [StringLength(64)]
        public string Action { get; set; }

        [StringLength(64)]
        public string Controller { get; set; }

        /// <summary>
        /// 36 characters fits a GUID in its hyphenated text form of 8-4-4-4-12 hex digits.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }

        [StringLength(255)]
        public string Machine { get; set; }

        [StringLength(1023)]
        public string Referrer { get; set; }

        /// <summary>
        /// 39 characters fits the longest plain IPv6 text, eight groups of four hex digits joined
        /// by seven colons.
        /// </summary>
        [StringLength(39)]
        public string RequestIp { get; set; }

        [StringLength(255)]
        public string RequestContentType { get; set; }

        /// <summary>
        /// This is the only string without StringLength, so the body has no length limit here.
        /// </summary>
        public string RequestContentBody { get; set; }

        [StringLength(255)]
        public string RequestUri { get; set; }

        [StringLength(10)]
        public string RequestMethod { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime RequestTimestamp { get; set; }

        [StringLength(255)]
        public string ResponseContentType { get; set; }

        [StringLength(255)]
        public string ResponseReason { get; set; }

        public int ResponseStatusCode { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime ResponseTimestamp { get; set; }

        [StringLength(10)]
        public string Source { get; set; }

        [StringLength(255)]
        public string UserAgent { get; set; }

        [StringLength(255)]
        public string User { get; set; }
    }
}
