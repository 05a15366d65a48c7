/*
 * Object master entity with titles, keywords, display flags, byte codes and an optional MutterOid
 * that refers to another object.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    public class pkos_Objekt : IEntity
    {
        /// <summary>
        /// Because the key is not database-generated, the caller must assign oid.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int oid { get; set; }

        /// <summary>
        /// Required rejects a null or empty Titel on save.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Titel { get; set; }

        [StringLength(255)]
        public string Untertitel { get; set; }

        public string SuchSchlagworte { get; set; }

        /// <summary>
        /// Fest and Zeigen are non-nullable, so on a new instance they are false until set.
        /// </summary>
        public bool Fest { get; set; }

        public bool Zeigen { get; set; }

        public byte? ERW { get; set; }

        /// <summary>
        /// HG and UG are raw byte codes and have no navigation to Hauptgruppe or Untergruppe.
        /// </summary>
        public byte? HG { get; set; }

        public byte? UG { get; set; }

        public int? VLNR { get; set; }

        public float? Ranking { get; set; }

        public int? MutterOid { get; set; }

        public string AnzeigeSchlagworte { get; set; }

        public string Beschreibung { get; set; }
    }
}
