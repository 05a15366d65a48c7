/*
 * Holds one record that combines a retailer's name, address, coordinates and identifiers with a
 * voucher number and a full week of opening hours. It is a plain property bag with no logic. It
 * implements IEntity and IOeffnungszeiten, so code written against those interfaces can consume
 * it. Unlike the other entities here, it declares no key attribute, no Id property and no table
 * mapping of its own.
 */
namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    using System;
    using Quatemex.Model.Advanced.Entities;

    public class Gutscheinhaendler : IEntity, IOeffnungszeiten
    {
        public string Name { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public DateTime Created { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int EinzelhaendlerStatistiknummer { get; set; }
        public string EinzelhaendlerQrCode { get; set; }
        /// <summary>
        /// Each weekday has four nullable TimeSpan values in the same order: Oeffnung, PauseBeginn,
        /// PauseEnde, Schliessung. A null leaves that point of the day without a value, and nothing
        /// here checks that the four values ascend.
        /// </summary>
        public TimeSpan? MontagOeffnung { get; set; }
        public TimeSpan? MontagPauseBeginn { get; set; }
        public TimeSpan? MontagPauseEnde { get; set; }
        public TimeSpan? MontagSchliessung { get; set; }
        public TimeSpan? DienstagOeffnung { get; set; }
        public TimeSpan? DienstagPauseBeginn { get; set; }
        public TimeSpan? DienstagPauseEnde { get; set; }
        public TimeSpan? DienstagSchliessung { get; set; }
        public TimeSpan? MittwochOeffnung { get; set; }
        public TimeSpan? MittwochPauseBeginn { get; set; }
        public TimeSpan? MittwochPauseEnde { get; set; }
        public TimeSpan? MittwochSchliessung { get; set; }
        public TimeSpan? DonnerstagOeffnung { get; set; }
        public TimeSpan? DonnerstagPauseBeginn { get; set; }
        public TimeSpan? DonnerstagPauseEnde { get; set; }
        public TimeSpan? DonnerstagSchliessung { get; set; }
        public TimeSpan? FreitagOeffnung { get; set; }
        public TimeSpan? FreitagPauseBeginn { get; set; }
        public TimeSpan? FreitagPauseEnde { get; set; }
        public TimeSpan? FreitagSchliessung { get; set; }
        public TimeSpan? SamstagOeffnung { get; set; }
        public TimeSpan? SamstagPauseBeginn { get; set; }
        public TimeSpan? SamstagPauseEnde { get; set; }
        public TimeSpan? SamstagSchliessung { get; set; }
        public TimeSpan? SonntagOeffnung { get; set; }
        public TimeSpan? SonntagPauseBeginn { get; set; }
        public TimeSpan? SonntagPauseEnde { get; set; }
        public TimeSpan? SonntagSchliessung { get; set; }
        public string GutscheinNummer { get; set; }
        /// <summary>
        /// Set to DateTime.Now, which is local time, when the object is constructed, so a new
        /// instance has a timestamp even if no caller sets one; Created gets no such default and
        /// stays DateTime.MinValue until set.
        /// </summary>
        public DateTime Updated { get; set; } = DateTime.Now;
    }
}
