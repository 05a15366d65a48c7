/*
 * Maps one row of the SortimentLog table: a GrossoNummer, the required Satzart and Datei, Start
 * and Ende times, and the counts Importiert and Verworfen.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("SortimentLog")]
    public class SortimentLog : IEntity
    {
        public long Id { get; set; }
        public int GrossoNummer { get; set; }
        [Required]
        [StringLength(5)]
        public string Satzart { get; set; }
        [Required]
        [StringLength(127)]
        public string Datei { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Start { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Ende { get; set; }
        /// <summary>
        /// Both counts are plain ints, so they are always stored and are 0 when never set.
        /// </summary>
        public int Importiert { get; set; }
        public int Verworfen { get; set; }
    }
}
