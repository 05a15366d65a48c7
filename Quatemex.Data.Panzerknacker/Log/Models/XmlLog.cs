/*
 * Maps one row of the XmlLog table. Each row holds a Verlagnummer and required Datei, optional
 * VdzNummer, Folge, Regionalausgabe and Wochentag, five bool flags, required Info text and a
 * timestamp.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("XmlLog")]
    public class XmlLog : IEntity
    {
        public long Id { get; set; }
        public int Verlagnummer { get; set; }
        [Required]
        [StringLength(127)]
        public string Datei { get; set; }
        /// <summary>
        /// These four ints are nullable so a row can leave any of them unset, while the five bools
        /// below always store true or false.
        /// </summary>
        public int? VdzNummer { get; set; }
        public int? Folge { get; set; }
        public int? Regionalausgabe { get; set; }
        public int? Wochentag { get; set; }
        public bool Importiert { get; set; }
        public bool ObjektBekannt { get; set; }
        public bool VerlagPasst { get; set; }
        public bool HatBild { get; set; }
        public bool BildImportiert { get; set; }
        /// <summary>
        /// Info must not be null or, by default, empty, but has no StringLength, so no length limit
        /// applies here.
        /// </summary>
        [Required]
        public string Info { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime Timestamp { get; set; }
    }
}
