/*
 * Maps TopDreiObjekteFuerHauptgruppen rows: per-object listing data such as title, subtitle,
 * search and display keywords, group byte codes, ranking, and optional publisher, collection and
 * parent references.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("TopDreiObjekteFuerHauptgruppen")]
    public partial class TopDreiObjekteFuerHauptgruppen : IEntity
    {
        /// <summary>
        /// None turns off the identity convention for an int key, so each row needs its Id set in
        /// code before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id { get; set; }
        public int ObjektNummer { get; set; }
        [Required]
        [StringLength(255)]
        public string Titel { get; set; }
        [StringLength(100)]
        public string Untertitel { get; set; }
        public string SuchSchlagworte { get; set; }
        public byte Erscheinungsweise { get; set; }
        public byte Hauptgruppe { get; set; }
        public byte Untergruppe { get; set; }
        public float Ranking { get; set; }
        public Nullable<int> VerlagId { get; set; }
        public Nullable<int> SammelobjektId { get; set; }
        /// <summary>
        /// Nullable, so a row can be true, false or unset, unlike the non-null flag below it.
        /// </summary>
        public Nullable<bool> Zeigen { get; set; }
        public bool BildFuerAktuellesteFolgeVorhanden { get; set; }
        public Nullable<int> MutterOid { get; set; }
        public string AnzeigeSchlagworte { get; set; }
        public string Beschreibung { get; set; }
    }
}
