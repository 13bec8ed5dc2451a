/*
 * Holds string settings for the splash screen, set from /splash Name=value sub-arguments and then
 * app settings; App parses SplashTimeMS and SplashTimeoutMS as milliseconds and uses defaults when
 * they are not numeric.
 */
using System;

namespace Keysight.SignalStudio
{
    public class SplashInfo
    {
        public string SplashProductName { get; set; }
        public string AdditionalProductInfo { get; set; }
        public string ProductId { get; set; }
        public string CopyrightDates { get; set; }
        public string ModelNumber { get; set; }
        public string Version { get; set; }
        public string VersionDate { get; set; }
        public string ReleaseDate { get; set; }
        public string YearUpdate { get; set; }
        public string SplashTimeMS { get; set; }
        public string SplashTimeoutMS { get; set; }
    }
}
