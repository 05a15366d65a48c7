/*
 * Read model for BilderView, identified by the composite key ObjektId plus Folge in that column
 * order.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("BilderView")]
    public partial class BilderView : IEntity
    {
        /// <summary>
        /// EF needs a key even for a view, and Column Order fixes the order in which Find expects
        /// the composite key values.
        /// </summary>
        [Key]
        [Column(Order=1)]
        public int ObjektId { get; set; }
        [Key]
        [Column(Order=2)]
        public int Folge { get; set; }
        [StringLength(255)]
        public string Titel { get; set; }
        public int? VerlagsNummer { get; set; }
        [StringLength(255)]
        public string Quelle { get; set; }
        public DateTime? Gespeichert { get; set; }
        public string VdzNrn { get; set; }
    }
}
