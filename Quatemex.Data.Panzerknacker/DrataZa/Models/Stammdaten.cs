/*
 * Maps the scannow.Stammdaten table. Each record, keyed by Id, holds a status, a required QR
 * number, contact details, optional app coordinates, and yes/no flags for assortment and parcel
 * services.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;
    
    [Table("scannow.Stammdaten")]
    public partial class Stammdaten : IEntity
    {
        public int Id { get; set; }
        public int EH_STAT { get; set; }
        /// <summary>
        /// datetime2 accepts the full DateTime range, including the default DateTime.MinValue that
        /// an SQL datetime column would reject.
        /// </summary>
        [Column(TypeName="datetime2")]
        public System.DateTime Stand { get; set; }
        public int Vorgang { get; set; }
        [Required]
        [StringLength(8)]
        public string EH_QRNR { get; set; }
        [StringLength(60)]
        public string Email { get; set; }
        public bool EMailKontakt { get; set; }
        [StringLength(60)]
        public string UmgangssprachlicherName { get; set; }
        public Nullable<double> YKoordApp { get; set; }
        public Nullable<double> XKoordApp { get; set; }
        public bool FuehrtGetraenke { get; set; }
        public bool FuehrtSuesswaren { get; set; }
        public bool FuehrtTabakwaren { get; set; }
        public bool KeineAngabeSortiment { get; set; }
        [StringLength(10)]
        public string Paketdienste { get; set; }
        public bool PaketdienstInteressent { get; set; }
        public bool KeineAngabePaketdienst { get; set; }
        public bool Gemeldet { get; set; }
    }
}
