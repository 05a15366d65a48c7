/*
 * Maps an Einzelhaendler row keyed by a caller-assigned EinzelhaendlerStatistiknummer. It carries
 * address and phone strings, Geschaeftsart codes, a Standort geography value, Boolean category
 * flags and a Grossonummer. Seven groups of four nullable TimeSpan columns (…Oeffnung,
 * …PauseBeginn, …PauseEnde, …Schliessung) carry the times the class exposes through
 * IOeffnungszeiten.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;
    
    [Table("Einzelhaendler")]
    public partial class Einzelhaendler : IEntity, IOeffnungszeiten
    {
        /// <summary>
        /// DatabaseGeneratedOption.None stops EF treating this int key as identity, so the number
        /// is set before insert.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EinzelhaendlerStatistiknummer { get; set; }
        [StringLength(40)]
        public string Name { get; set; }
        [StringLength(40)]
        public string Strasse { get; set; }
        /// <summary>
        /// Capped at five characters; longer values fail validation on SaveChanges.
        /// </summary>
        [StringLength(5)]
        public string Postleitzahl { get; set; }
        [StringLength(40)]
        public string Ort { get; set; }
        [StringLength(15)]
        public string Telefonnummer { get; set; }
        /// <summary>
        /// Nullable shorts, so a missing code is stored as null rather than 0.
        /// </summary>
        public Nullable<short> Geschaeftsart { get; set; }
        public Nullable<short> Geschaeftsart2 { get; set; }
        public Nullable<bool> Sonntagshaendler { get; set; }
        /// <summary>
        /// EF6 maps each TimeSpan to a SQL Server time column, and null stores no value for that
        /// slot; for example, MontagPauseBeginn and MontagPauseEnde can both be null while
        /// MontagOeffnung holds 08:00.
        /// </summary>
        public Nullable<System.TimeSpan> MontagOeffnung { get; set; }
        public Nullable<System.TimeSpan> MontagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> MontagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> MontagSchliessung { get; set; }
        public Nullable<System.TimeSpan> DienstagOeffnung { get; set; }
        public Nullable<System.TimeSpan> DienstagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> DienstagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> DienstagSchliessung { get; set; }
        public Nullable<System.TimeSpan> MittwochOeffnung { get; set; }
        public Nullable<System.TimeSpan> MittwochPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> MittwochPauseEnde { get; set; }
        public Nullable<System.TimeSpan> MittwochSchliessung { get; set; }
        public Nullable<System.TimeSpan> DonnerstagOeffnung { get; set; }
        public Nullable<System.TimeSpan> DonnerstagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> DonnerstagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> DonnerstagSchliessung { get; set; }
        public Nullable<System.TimeSpan> FreitagOeffnung { get; set; }
        public Nullable<System.TimeSpan> FreitagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> FreitagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> FreitagSchliessung { get; set; }
        public Nullable<System.TimeSpan> SamstagOeffnung { get; set; }
        public Nullable<System.TimeSpan> SamstagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> SamstagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> SamstagSchliessung { get; set; }
        public Nullable<System.TimeSpan> SonntagOeffnung { get; set; }
        public Nullable<System.TimeSpan> SonntagPauseBeginn { get; set; }
        public Nullable<System.TimeSpan> SonntagPauseEnde { get; set; }
        public Nullable<System.TimeSpan> SonntagSchliessung { get; set; }
        /// <summary>
        /// DbGeography maps to a SQL Server geography column and can be null.
        /// </summary>
        public DbGeography Standort { get; set; }
        /// <summary>
        /// Non-nullable bools default to false, so an instance built in code starts with none of
        /// these flags set.
        /// </summary>
        public bool PressefachHaendler { get; set; }
        public bool Supermarkt { get; set; }
        public bool Tankstelle { get; set; }
        public bool Tabakhaendler { get; set; }
        public bool Lottoannahmestelle { get; set; }
        public bool TouchpointHaendler { get; set; }
        public bool GrosseSortimentsAuswahl { get; set; }
        /// <summary>
        /// A plain int with no navigation property here; it shares its name and type with the
        /// Grossist key.
        /// </summary>
        public int Grossonummer { get; set; }
    }
}
