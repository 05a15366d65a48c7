/*
 * Read model for TorrarexView whose four-part key is obnr, folge, ra and wotag in that order.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("TorrarexView")]
    public partial class TorrarexView : IEntity
    {
        /// <summary>
        /// Only all four columns together identify a row; EF needs a key for the view, and Find
        /// takes the values in Column Order.
        /// </summary>
        [Key]
        [Column(Order=1)]
        public int obnr { get; set; }
        [Key]
        [Column(Order=2)]
        public int folge { get; set; }
        [Key]
        [Column(Order=3)]
        public byte ra { get; set; }
        [Key]
        [Column(Order=4)]
        public byte wotag { get; set; }
        /// <summary>
        /// Strings without StringLength are treated as unbounded, and remi is the only nullable
        /// date.
        /// </summary>
        public string name { get; set; }
        public string barcode { get; set; }
        public System.DateTime evt { get; set; }
        public Nullable<System.DateTime> remi { get; set; }
        public string erw { get; set; }
        public string og { get; set; }
        public string ug { get; set; }
        public int grnr { get; set; }
        public int eh_stat { get; set; }
    }
}
