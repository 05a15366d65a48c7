/*
 * Declares a contract of twenty-eight nullable TimeSpan properties, four for each weekday name
 * from Montag to Sonntag, that implementers expose for reading and writing. Null marks a time as
 * unset. Neither the interface nor the TimeSpan type enforces any order among a day's four values,
 * or keeps them within one day.
 */
using System;

namespace Quatemex.Data.Panzerknacker.DrataZa.Models
{
    public interface IOeffnungszeiten
    {
        /// <summary>
        /// Each day follows the same sequence of opening, pause start, pause end and closing, so
        /// code that walks the days can treat every group of four alike.
        /// </summary>
        TimeSpan? MontagOeffnung { get; set; }
        TimeSpan? MontagPauseBeginn { get; set; }
        TimeSpan? MontagPauseEnde { get; set; }
        TimeSpan? MontagSchliessung { get; set; }
        TimeSpan? DienstagOeffnung { get; set; }
        TimeSpan? DienstagPauseBeginn { get; set; }
        TimeSpan? DienstagPauseEnde { get; set; }
        TimeSpan? DienstagSchliessung { get; set; }
        TimeSpan? MittwochOeffnung { get; set; }
        TimeSpan? MittwochPauseBeginn { get; set; }
        TimeSpan? MittwochPauseEnde { get; set; }
        TimeSpan? MittwochSchliessung { get; set; }
        TimeSpan? DonnerstagOeffnung { get; set; }
        TimeSpan? DonnerstagPauseBeginn { get; set; }
        TimeSpan? DonnerstagPauseEnde { get; set; }
        TimeSpan? DonnerstagSchliessung { get; set; }
        TimeSpan? FreitagOeffnung { get; set; }
        TimeSpan? FreitagPauseBeginn { get; set; }
        TimeSpan? FreitagPauseEnde { get; set; }
        TimeSpan? FreitagSchliessung { get; set; }
        TimeSpan? SamstagOeffnung { get; set; }
        TimeSpan? SamstagPauseBeginn { get; set; }
        TimeSpan? SamstagPauseEnde { get; set; }
        TimeSpan? SamstagSchliessung { get; set; }
        TimeSpan? SonntagOeffnung { get; set; }
        TimeSpan? SonntagPauseBeginn { get; set; }
        TimeSpan? SonntagPauseEnde { get; set; }
        TimeSpan? SonntagSchliessung { get; set; }
    }
}
