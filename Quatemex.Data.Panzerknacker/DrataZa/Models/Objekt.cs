/*
 * Maps the Objekt table: an item with a caller-supplied int Id, an ObjektNummer, titles, keywords,
 * a ranking and flags. Virtual navigation properties link it to Erscheinungsweise, Hauptgruppe,
 * Untergruppe, Sammelobjekt, Verlag, Folge and SubObjekt. The constructor creates empty HashSets
 * for Folge and SubObjekt, so neither is null on a new object.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    using Quatemex.Model.Advanced.Entities;

    [Table("Objekt")]
    public class Objekt : IEntity
    {
        public Objekt()
        {
            this.Folge = new HashSet<Folge>();
            this.SubObjekt = new HashSet<SubObjekt>();
        }

        /// <summary>
        /// With DatabaseGeneratedOption.None the Id must be set before insert, because the database
        /// does not assign it.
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

        /// <summary>
        /// These byte values match the byte type of Hauptgruppe.Id; the navigation properties carry
        /// a 1 suffix because a member cannot share a name with them.
        /// </summary>
        public byte Hauptgruppe { get; set; }

        public byte Untergruppe { get; set; }

        public float Ranking { get; set; }

        public int? VerlagId { get; set; }

        public int? SammelobjektId { get; set; }

        public bool Zeigen { get; set; }

        public bool BildFuerAktuellesteFolgeVorhanden { get; set; }

        public int? MutterOid { get; set; }

        public string AnzeigeSchlagworte { get; set; }

        public string Beschreibung { get; set; }

        public virtual Erscheinungsweise Erscheinungsweise1 { get; set; }

        public virtual ICollection<Folge> Folge { get; set; }

        public virtual Hauptgruppe Hauptgruppe1 { get; set; }

        public virtual Sammelobjekt Sammelobjekt { get; set; }

        public virtual Verlag Verlag { get; set; }

        public virtual Untergruppe Untergruppe1 { get; set; }

        public virtual ICollection<SubObjekt> SubObjekt { get; set; }
    }
}
