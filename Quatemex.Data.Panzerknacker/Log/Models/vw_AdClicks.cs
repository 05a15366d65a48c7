/*
 * Maps rows of vw_AdClicks with an int Id, a Title, a GueltigVon to GueltigBis range and a
 * nullable Clicks count.
 */
using Quatemex.Model.Advanced.Entities;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quatemex.Data.Panzerknacker.Log.Models
{
    [Table("vw_AdClicks")]
    public class vw_AdClicks : IEntity
    {
        /// <summary>
        /// [Key] explicitly marks Id as the primary key; it is an int, unlike the long Ids of the
        /// other log entities.
        /// </summary>
        [Key]
        public int Id { get; set; }

        [StringLength(1024)]
        public string Title { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime GueltigVon { get; set; }
        [Column(TypeName = "datetime2")]
        public DateTime GueltigBis { get; set; }

        /// <summary>
        /// Anzahl der Aufrufe des Banners.
        /// </summary>
        public int? Clicks { get; set; }
    }
}
