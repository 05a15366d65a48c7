/*
 * Maps one row of the ErrorLog table. Each row holds where the code ran (Source, Controller,
 * Action, Machine, Guid), the request details including its body, the user and user agent, one
 * Date, and the exception's message, stack trace and type. Its request fields have the same names
 * and lengths as those in Log.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("ErrorLog")]
    public class ErrorLog : IEntity
    {
        public long Id { get; set; }

        /// <summary>
        /// Each StringLength sets the column's maximum length and the limit that data-annotation
        /// validation checks.
        /// </summary>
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

        /// <summary>
        /// RequestContentBody and the three Exception fields have no StringLength, so no length
        /// limit applies to them here.
        /// </summary>
        public string RequestContentBody { get; set; }

        [StringLength(255)]
        public string RequestUri { get; set; }


        [StringLength(10)]
        public string RequestMethod { get; set; }

        [Column(TypeName = "datetime2")]
        public DateTime Date { get; set; }

        [StringLength(255)]
        public string User { get; set; }

        [StringLength(255)]
        public string UserAgent { get; set; }

        public string ExceptionMessage { get; set; }

        public string ExceptionStackTrace { get; set; }

        public string ExceptionType { get; set; }
    }
}
