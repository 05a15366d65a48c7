/*
 * Maps KoppelkaufRanking, holding a double Anteil for each pair of Obnr and KoppelObnr.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Quatemex.Model.Advanced.Entities;

    [Table("KoppelkaufRanking")]
    public class KoppelkaufRanking : IEntity
    {
        /// <summary>
        /// The composite key puts Obnr first; because the pair is ordered, (a, b) and (b, a) are
        /// separate rows that may hold different values.
        /// </summary>
        [Key, Column(Order = 0), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Obnr { get; set; }

        [Key, Column(Order = 1), DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int KoppelObnr { get; set; }

        public double Anteil { get; set; }
    }
}
