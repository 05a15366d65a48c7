/*
 * Holds one Ersatzbild per caller-assigned ObjektNummer, with a short Quelle, an optional update
 * time, raw Bytes and a BildQuelle navigation.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Ersatzbild")]
    public partial class Ersatzbild : IEntity
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektNummer { get; set; }
        /// <summary>
        /// short matches the type of BildQuelle.Id.
        /// </summary>
        public short Quelle { get; set; }
        public Nullable<System.DateTime> ZuletztAktualisiert { get; set; }
        public byte[] Bytes { get; set; }
    
        /// <summary>
        /// virtual lets EF6 lazy-load the related BildQuelle through a proxy.
        /// </summary>
        public virtual BildQuelle BildQuelle { get; set; }
    }
}
