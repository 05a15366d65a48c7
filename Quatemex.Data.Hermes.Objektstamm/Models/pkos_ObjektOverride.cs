/*
 * Per-object override record whose nullable ovr fields hold replacement values. Aktiv and
 * InRegionalausgabenZerlegen are non-nullable switches. The context maps the ovr strings as
 * non-Unicode and ovrVKPreis as decimal(6,2).
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    public class pkos_ObjektOverride : IEntity
    {
        /// <summary>
        /// Because the key is not database-generated, the caller must set oid.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int oid { get; set; }

        public int? Vlnr { get; set; }

        public bool? ovrZeigen { get; set; }

        [StringLength(255)]
        public string ovrTitel { get; set; }

        [StringLength(255)]
        public string ovrUntertitel { get; set; }

        /// <summary>
        /// ovrSchlagworte allows up to 1024 characters, while the titles allow 255.
        /// </summary>
        [StringLength(1024)]
        public string ovrSchlagworte { get; set; }

        public byte? ovrERW { get; set; }

        public byte? ovrHG { get; set; }

        public byte? ovrUG { get; set; }

        public decimal? ovrVKPreis { get; set; }

        /// <summary>
        /// LetzteAenderung is nullable and is not set anywhere in this class.
        /// </summary>
        public DateTime? LetzteAenderung { get; set; }

        /// <summary>
        /// Both switches default to false on a new instance.
        /// </summary>
        public bool Aktiv { get; set; }

        public bool InRegionalausgabenZerlegen { get; set; }
    }
}
