/*
 * Tests command-line parsing, the usage text and the reading of an assembly's build date, using
 * xunit. Each parsing test calls CommandLine.ProcessArgs with one switch and its sub-arguments. It
 * then checks that the switch's enabled flag is set and either parses the sub-arguments into an
 * info object or reads the usage text. The build-date test reads the test assembly's own file.
 */
using System;
using System.Globalization;
using Keysight.SignalStudio;
using Xunit;

// CommandLine and CultureManager hold static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShowWindow.Tests
{
    /// <summary>
    /// Each test gives its own switch once: CommandLine keeps the sub-arguments of every call.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void SplashSubArgumentsFillSplashInfo()
        {
            // Both name=value and name:value pairs are given, along with an unknown name and an
            // entry with no separator; the assertions check that these last two leave the other
            // fields intact.
            CommandLine.ProcessArgs(new[]
            {
                "/Splash", "SplashProductName=Product X", "ProductId:for Tests", "AdditionalProductInfo=Version: 2.0\\nBuild 7",
                "VersionDate=2014-03-01 10:30", "NoSuchProperty=1", "NoSeparator"
            });

            Assert.True(CommandLine.SplashEnabled);
            SplashInfo info = CommandLine.Parse<SplashInfo>(CommandLine.Splash);
            Assert.Equal("Product X", info.SplashProductName);
            Assert.Equal("for Tests", info.ProductId);
            // The sub-argument holds a backslash followed by n, which the parse turns into a real
            // newline.
            Assert.Equal("Version: 2.0\nBuild 7", info.AdditionalProductInfo);
            Assert.Equal("2014-03-01 10:30", info.VersionDate);
            // No ModelNumber was given, so it stays null.
            Assert.Null(info.ModelNumber);
        }

        [Fact]
        public void AboutValuesFromCommandLineWinOverAppSettings()
        {
            // "Version=" gives an empty value.
            CommandLine.ProcessArgs(new[] { "/About", "ApplicationName=Name From Command Line", "Version=" });

            Assert.True(CommandLine.AboutEnabled);
            AboutInfo info = CommandLine.Parse<AboutInfo>(CommandLine.About);
            StaticMethods.ReadConfigurations(info);

            Assert.Equal("Name From Command Line", info.ApplicationName);
            // The empty command-line Version does not stand: the value read by ReadConfigurations,
            // 9.8.7, is kept, while the non-empty command-line name wins.
            Assert.Equal("9.8.7", info.Version);
            Assert.Equal("default", info.ReleaseDate.Return("default"));
        }

        [Fact]
        public void QuestionMarkShowsEverySwitchInTheUsageText()
        {
            CommandLine.ProcessArgs(new[] { "/?" });

            Assert.True(CommandLine.HelpEnabled);
            string text = CommandLine.GetDescriptions();
            Assert.Contains("/help" + Environment.NewLine + "   Get help", text);
            foreach (string name in new[] { "Splash", "About", "Close", "Debug" })
            {
                // Each switch appears lowercased after a slash, then on the next line three spaces
                // and text starting with its name; for About that is "/about", a newline, then "
                // About".
                Assert.Contains("/" + name.ToLower() + Environment.NewLine + "   " + name, text);
            }
        }

        [Fact]
        public void BuildDateIsTheLinkTimeOfTheAssembly()
        {
            string path = typeof(BuildDate).Assembly.Location;
            var buildDate = new BuildDate(path);

            // The freshly built test assembly should have a build time within a day of now.
            Assert.InRange(buildDate.Value, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(1));
            // MonthAndYear is Value formatted as the full English month name and four-digit year.
            Assert.Equal(buildDate.Value.ToString("MMMM yyyy", new CultureInfo("en-US")), buildDate.MonthAndYear);
            // The splash passes a "file:" URI, as CodeBase gives it.
            Assert.Equal(buildDate.Value, new BuildDate(new Uri(path).AbsoluteUri).Value);
        }
    }
}
