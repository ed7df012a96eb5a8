using System;
using System.IO;
using Xunit;

namespace TelmeLin.Tests
{
    /// <summary>
    /// The IE helper object (004), driven by the example that plays IE, and ExtensionInstaller (002),
    /// driven by InstallerDriver that plays its user; both run under Mono with a temporary registry
    /// and stubs/bin on PATH.
    /// </summary>
    public class BrowserExtensionTests
    {
        [Theory]
        [InlineData("http://www.break.com/video/some-clip-123", "640", "360", 1)]
        [InlineData("http://www.example.com/video/some-clip-123", "640", "360", 0)]
        [InlineData("http://www.break.com/video/some-clip-123", "300", "200", 0)]
        public void DocumentCompleteButtonsLargeVideosOfSupportedSites(string url, string width, string height, int buttons)
        {
            using (var home = new MonoHome())
                Assert.Equal("buttons: " + buttons, home.Output("IEExtensionExample.exe", url, width, height));
        }

        [Fact]
        public void InstallWritesTheFirefoxAndChromeExtensionKeys()
        {
            using (var home = new MonoHome())
            {
                Assert.Equal("Operation completed successfully", home.Output("InstallerDriver.exe", "/install_ff", "/install_ch"));
                Assert.Equal(Path.Combine(MonoHome.Bin, "FireFox"), home.MachineValue(@"Software\Mozilla\Firefox\Extensions", "support@telmelin.com"));
                const string chrome = @"Software\Google\Chrome\Extensions\eoccbpoodnckjdnackiffhjfkogfhnhh";
                Assert.Equal(Path.Combine(MonoHome.Bin, "Chrome.crx"), home.MachineValue(chrome, "path"));
                Assert.Equal("3.2.800", home.MachineValue(chrome, "version"));
            }
        }

        [Fact]
        public void MissingRequiredFileIsReportedInTheWindow()
        {
            using (var home = new MonoHome())
            {
                var app = Directory.CreateDirectory(Path.Combine(home.Home, "app")).FullName;
                foreach (var exe in new[] { "ExtensionInstaller.exe", "InstallerDriver.exe" })
                    File.Copy(Path.Combine(MonoHome.Bin, exe), Path.Combine(app, exe));
                Assert.Equal("Required file missed", home.Output(Path.Combine(app, "InstallerDriver.exe"), "/install_ff"));
            }
        }
    }
}
