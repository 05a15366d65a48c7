/*
 * Records a Guid-keyed deeplink for an ObjektNummer and VerlagNummer, with its creation time and
 * up to 100 characters of SearchPlace. There is no Table attribute, so the table name follows EF
 * naming conventions.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using Quatemex.Model.Advanced.Entities;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity.Spatial;
    
    public partial class Deeplinks : IEntity
    {
        public System.Guid Id { get; set; }
        public int ObjektNummer { get; set; }
        public int VerlagNummer { get; set; }
        public System.DateTime CreatedDate { get; set; }
        [StringLength(100)]
        public string SearchPlace { get; set; }
    }
}
