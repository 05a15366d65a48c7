/*
 * Maps a Grossist row keyed by a caller-assigned Grossonummer. It holds names, address, contact,
 * service and homepage URLs, four edge values and a Gebiet geography, feedback settings, and the
 * Haendler linked to it.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Grossist")]
    public partial class Grossist : IEntity
    {
        /// <summary>
        /// Haendler starts empty, so callers can add to it without a null check.
        /// </summary>
        public Grossist()
        {
            this.Haendler = new HashSet<Haendler>();
        }
    
        [StringLength(50)]
        public string Kurzname { get; set; }
        [StringLength(60)]
        public string Name { get; set; }
        [StringLength(50)]
        public string Name2 { get; set; }
        [StringLength(50)]
        public string Strasse { get; set; }
        [StringLength(10)]
        public string Postleitzahl { get; set; }
        [StringLength(100)]
        public string Ort { get; set; }
        [StringLength(100)]
        public string Ansprechpartner { get; set; }
        [StringLength(100)]
        public string Telefon { get; set; }
        [StringLength(500)]
        public string EinzelhaendlerServiceUrl { get; set; }
        [StringLength(500)]
        public string HomepageUrl { get; set; }
        /// <summary>
        /// Each of the four edges is optional, so a row may carry all, some or none of them.
        /// </summary>
        public Nullable<decimal> SouthEdge { get; set; }
        public Nullable<decimal> NorthEdge { get; set; }
        public Nullable<decimal> WestEdge { get; set; }
        public Nullable<decimal> EastEdge { get; set; }
        /// <summary>
        /// Aktiv and ServiceByQuatemex are computed by the database, so values set in code are not
        /// saved.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<bool> Aktiv { get; set; }
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<bool> ServiceByQuatemex { get; set; }
        /// <summary>
        /// DoppelGrosso and Geplant are nullable, so null stays distinct from 0 or false.
        /// </summary>
        public Nullable<short> DoppelGrosso { get; set; }
        public Nullable<bool> Geplant { get; set; }
        [StringLength(500)]
        public string FeedbackEmail { get; set; }
        /// <summary>
        /// Stored as a date only, and null means no date is set.
        /// </summary>
        [Column(TypeName = "date")]
        public Nullable<System.DateTime> FeedbackBisDatumAussetzen { get; set; }
        public System.Data.Entity.Spatial.DbGeography Gebiet { get; set; }
        /// <summary>
        /// EF finds the key through the Key attribute, not by position; None means inserts must set
        /// it.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Grossonummer { get; set; }
    
        public virtual ICollection<Haendler> Haendler { get; set; }
    }
}
