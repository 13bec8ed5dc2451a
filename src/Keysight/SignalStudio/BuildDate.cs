/*
 * Finds when an assembly file was linked by reading the timestamp in its PE header, and exposes it
 * as a DateTime and as an en-US month-and-year string.
 */
using System;
using System.Linq;
using System.Globalization;
using System.IO;

namespace Keysight.SignalStudio
{
    public class BuildDate
    {
        public DateTime Value { get; private set; }
        public string MonthAndYear { get; private set; }

        public BuildDate(string assemblyFileName)
        {
            string filePath = assemblyFileName;
            // CodeBase values arrive as file: URIs and are converted to local paths, while plain
            // paths such as Assembly.Location pass through unchanged.
            if (assemblyFileName.StartsWith("file:", StringComparison.Ordinal))
            {
                filePath = new Uri(assemblyFileName).LocalPath;
            }

            this.Value = RetrieveLinkerTimestamp(filePath);

            var usCulture = new CultureInfo("en-US", false);
            // The "y" pattern gives the month name and year in US English, whatever the user's
            // culture.
            this.MonthAndYear = Value.ToString("y", usCulture.DateTimeFormat);
        }

        /// Borrowed from the internet: but then modified to UTC timestamps.
        /// <param name="filePath">The path to the file that has a linker timestamp which is required.</param>
        /// <returns>The DateTime of when the file was built/last-linked.</returns>
        private static DateTime RetrieveLinkerTimestamp(string filePath)
        {
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The header offsets below are read from this buffer, so they must fall within its
                // first 2048 bytes.
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // Offset 60 holds the file offset of the PE signature; the timestamp follows 8 bytes
            // later, after the 4-byte signature, the 2-byte machine field and the 2-byte section
            // count.
            int i = BitConverter.ToInt32(b, 60);
            int secondsSince1970 = BitConverter.ToInt32(b, i + 8);
            // The header stores seconds since the Unix epoch in UTC, and the result keeps that UTC
            // value with an unspecified DateTimeKind.
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0);
            time = time.AddSeconds(secondsSince1970);
            return time;
        }
    }
}
