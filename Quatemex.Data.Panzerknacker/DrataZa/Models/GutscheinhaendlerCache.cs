/*
 * Maps a request URI to a stored string Value and the Date it was written.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Diagnostics.CodeAnalysis;
    using Quatemex.Model.Advanced.Entities;

    public class GutscheinhaendlerCache : IEntity
    {
        /// <summary>
        /// The URI is the primary key and the caller supplies it, so each URI holds at most one
        /// row.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.None)]
        public string RequestUri { get; set; }
        public DateTime Date { get; set; }
        public string Value { get; set; }
    }
}
