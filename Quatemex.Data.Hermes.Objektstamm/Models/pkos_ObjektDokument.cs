/*
 * Stores up to two documents per object, each with a path, an optional validity window and its
 * file content as bytes.
 */
namespace Quatemex.Data.Hermes.Objektstamm.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    public class pkos_ObjektDokument : IEntity
    {
        /// <summary>
        /// The key is not database-generated, so ObjektId is supplied by the caller.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int ObjektId { get; set; }

        public string DokumentEinsPath { get; set; }

        public DateTime? DokumentEinsGueltigVon { get; set; }

        public DateTime? DokumentEinsGueltigBis { get; set; }

        public string DokumentZweiPath { get; set; }

        public DateTime? DokumentZweiGueltigVon { get; set; }

        public DateTime? DokumentZweiGueltigBis { get; set; }

        /// <summary>
        /// CreatedTime is non-nullable, so it must be set explicitly.
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// The byte arrays are ordinary columns, so querying this entity loads their full content.
        /// </summary>
        public byte[] DokumentEins { get; set; }

        public byte[] DokumentZwei { get; set; }
    }
}
