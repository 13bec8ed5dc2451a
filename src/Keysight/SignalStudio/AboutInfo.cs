/*
 * Holds string settings for the About dialog, set by property name from /about Name=value
 * sub-arguments and then from application settings; MainWindow.About substitutes its own defaults
 * for several of them that stay empty.
 */
using System;

namespace Keysight.SignalStudio
{
    public class AboutInfo
    {
        public string ApplicationName { get; set; }
        public string ProductUrl { get; set; }
        public string YearUpdate { get; set; }
        public string CopyrightDates { get; set; }
        public string Version { get; set; }
        public string VersionDate { get; set; }
        public string ReleaseDate { get; set; }
        public string ApplicationNameSubtitle { get; set; }
        public string AdditionalInformation { get; set; }
        public string ApplicationLicenseInformation { get; set; }
    }
}
