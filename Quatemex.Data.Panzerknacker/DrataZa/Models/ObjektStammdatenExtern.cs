/*
 * Maps one row of the ObjektStammdatenExtern table through Entity Framework data annotations. Each
 * row is identified by four integers that the application assigns, not by a single generated key.
 * Most other columns are nullable and optional. Two members exist only in memory, and one is
 * filled in by the database.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("ObjektStammdatenExtern")]
    public partial class ObjektStammdatenExtern : IEntity
    {
        /// <summary>
        /// VDZ_Nummer, Folge, Regionalausgabe and Wochentag together form the key. The Column Order
        /// values fix their order, which is also the order in which DbSet.Find expects its
        /// arguments. Because of DatabaseGeneratedOption.None, the caller must set all four before
        /// inserting.
        /// </summary>
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int VDZ_Nummer { get; set; }
        [Key]
        [Column(Order=1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Folge { get; set; }
        [Key]
        [Column(Order=2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Regionalausgabe { get; set; }
        [Key]
        [Column(Order=3)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Wochentag { get; set; }
        [StringLength(50)]
        public string AddOn { get; set; }
        public Nullable<System.DateTime> Angebotsende { get; set; }
        /// <summary>
        /// The numeric type name maps the decimal to an SQL numeric column, and null leaves the
        /// price unset.
        /// </summary>
        [Column(TypeName="numeric")]
        public Nullable<decimal> Copy_Preis { get; set; }
        [StringLength(50)]
        public string EAN { get; set; }
        public Nullable<int> Objektgruppe { get; set; }
        public Nullable<int> Erscheinungsweise { get; set; }
        public Nullable<System.DateTime> EVT { get; set; }
        public Nullable<System.DateTime> EVT_Verschiebung { get; set; }
        [StringLength(50)]
        public string ISPC_Absender { get; set; }
        public Nullable<int> Jugendschutzkennzeichnung { get; set; }
        [Column(TypeName="numeric")]
        public Nullable<decimal> MwSt_Satz { get; set; }
        [StringLength(50)]
        public string Regionalbezeichnung { get; set; }
        public string Beschreibung { get; set; }
        public string Beschreibung_Folge { get; set; }
        public string Suchschlagworte { get; set; }
        public string Anzeigeschlagworte { get; set; }
        public string Suchschlagworte_Folge { get; set; }
        public string Anzeigeschlagworte_Folge { get; set; }
        [StringLength(50)]
        public string Bezeichnung { get; set; }
        [StringLength(50)]
        public string Remimeldewoche { get; set; }
        public Nullable<System.DateTime> LastUpdate { get; set; }
        /// <summary>
        /// Computed, so Entity Framework leaves it out of inserts and updates and reads the
        /// database's value back after saving. A value set in code is never stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<int> FolgeJJFFFF { get; set; }
        /// <summary>
        /// NotMapped, like ObjektNummer below: neither is loaded from or saved to the table, so
        /// each keeps its default until other code sets it.
        /// </summary>
        [NotMapped]
        public byte[] Bild { get; set; }
        [NotMapped]
        public int ObjektNummer { get; set; }
    }
}
