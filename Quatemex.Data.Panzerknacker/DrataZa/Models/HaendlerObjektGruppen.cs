/*
 * Holds one flattened row that ties a retailer QR code and a VdzObjektNummer to a subgroup (the
 * UG_ fields) and its main group (the HG_ fields). Each group has a name, a visibility flag and
 * five language texts. There are no annotations, and Id becomes the key by naming convention.
 */
using Quatemex.Model.Advanced.Entities;

namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
   public class HaendlerObjektGruppen : IEntity
    {
        public long Id { get; set; }
        public string QrCode { get; set; }
        public int VdzObjektNummer { get; set; }
        public byte UG_HauptgruppeId { get; set; }
        public byte UG_Id { get; set; }
        public string UG_Bezeichnung { get; set; }
        public bool UG_Anzeigen { get; set; }
        public string UG_DE { get; set; }
        public string UG_IT { get; set; }
        public string UG_FR { get; set; }
        public string UG_EN { get; set; }
        public string UG_TR { get; set; }
        public byte HG_Id { get; set; }
        public string HG_Bezeichnung { get; set; }
        public bool HG_Anzeigen { get; set; }
        /// <summary>
        /// Only the HG side carries a sort position, and it is nullable.
        /// </summary>
        public byte? HG_Sortierung { get; set; }
        public string HG_DE { get; set; }
        public string HG_IT { get; set; }
        public string HG_FR { get; set; }
        public string HG_EN { get; set; }
        public string HG_TR { get; set; }
    }
}
