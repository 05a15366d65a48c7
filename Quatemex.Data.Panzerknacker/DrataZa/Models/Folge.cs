/*
 * Maps a Folge row keyed by ObjektId plus Folge. It holds a date-only Erstverkaufsdatum and
 * optional Remissionsdatum, a byte Erscheinungsweise code, optional price and sales figures, and
 * the owning Objekt.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Folge")]
    public partial class Folge : IEntity
    {
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ObjektId { get; set; }
        /// <summary>
        /// C# forbids a member named like its enclosing type, so the property is Folge1 and Column
        /// maps it back to the Folge column.
        /// </summary>
        [Key]
        [Column("Folge", Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Folge1 { get; set; }
        /// <summary>
        /// The date column type keeps only the day, so any time of day set here is lost on save.
        /// </summary>
        [Column(TypeName = "date")]
        public System.DateTime Erstverkaufsdatum { get; set; }
        [Column(TypeName = "date")]
        public Nullable<System.DateTime> Remissionsdatum { get; set; }
        public byte Erscheinungsweise { get; set; }
        public Nullable<decimal> Verkaufspreis { get; set; }
        public Nullable<long> VerkaeufeAbsolut { get; set; }
        public Nullable<bool> BildVorhanden { get; set; }
    
        public virtual Objekt Objekt { get; set; }
    }
}
