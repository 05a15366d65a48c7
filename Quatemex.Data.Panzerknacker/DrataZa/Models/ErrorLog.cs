/*
 * Stores one ErrorLog row: controller and action names, a Guid string, machine, referrer and
 * request data, the time, source, user agent and user, and the exception's message, stack trace
 * and type.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("ErrorLog")]
    public partial class ErrorLog : IEntity
    {
        public long Id { get; set; }
        [StringLength(64)]
        public string Action { get; set; }
        [StringLength(64)]
        public string Controller { get; set; }
        /// <summary>
        /// 36 characters fits a Guid in hyphenated text form, which is 32 hex digits plus 4
        /// hyphens.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        [StringLength(255)]
        public string Machine { get; set; }
        [StringLength(1023)]
        public string Referrer { get; set; }
        /// <summary>
        /// 39 characters fits the longest plain IPv6 text form, which is 8 groups of 4 hex digits
        /// plus 7 colons.
        /// </summary>
        [StringLength(39)]
        public string RequestIp { get; set; }
        [StringLength(255)]
        public string RequestContentType { get; set; }
        /// <summary>
        /// With no StringLength, EF6 maps this and the three exception strings to nvarchar(max), so
        /// the schema does not cut them short.
        /// </summary>
        public string RequestContentBody { get; set; }
        [StringLength(255)]
        public string RequestUri { get; set; }
        [StringLength(10)]
        public string RequestMethod { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Date { get; set; }
        [StringLength(10)]
        public string Source { get; set; }
        [StringLength(255)]
        public string UserAgent { get; set; }
        [StringLength(255)]
        public string User { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionStackTrace { get; set; }
        public string ExceptionType { get; set; }
    }
}
