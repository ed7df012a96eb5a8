using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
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
        static readonly string Root = Path.GetDirectoryName(MonoHome.Bin);

        static string Run(MonoHome home, string exe, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["HOME"] = home.Home;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home.Home, "machine");
            info.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs", "bin") + ":" + info.EnvironmentVariables["PATH"];
            using (var p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output.Trim();
            }
        }

        static string MachineValue(MonoHome home, string key, string name)
        {
            var file = Path.Combine(home.Home, "machine", "LocalMachine", key.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            return File.Exists(file)
                ? XDocument.Load(file).Root.Elements("value").Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault()
                : null;
        }

        [Theory]
        [InlineData("http://www.break.com/video/some-clip-123", "640", "360", 1)]
        [InlineData("http://www.example.com/video/some-clip-123", "640", "360", 0)]
        [InlineData("http://www.break.com/video/some-clip-123", "300", "200", 0)]
        public void DocumentCompleteButtonsLargeVideosOfSupportedSites(string url, string width, string height, int buttons)
        {
            using (var home = new MonoHome())
                Assert.Equal("buttons: " + buttons, Run(home, Path.Combine(MonoHome.Bin, "IEExtensionExample.exe"), url, width, height));
        }

        [Fact]
        public void InstallWritesTheFirefoxAndChromeExtensionKeys()
        {
            using (var home = new MonoHome())
            {
                Assert.Equal("Operation completed successfully", Run(home, Path.Combine(MonoHome.Bin, "InstallerDriver.exe"), "/install_ff", "/install_ch"));
                Assert.Equal(Path.Combine(MonoHome.Bin, "FireFox"), MachineValue(home, @"Software\Mozilla\Firefox\Extensions", "support@telmelin.com"));
                const string chrome = @"Software\Google\Chrome\Extensions\eoccbpoodnckjdnackiffhjfkogfhnhh";
                Assert.Equal(Path.Combine(MonoHome.Bin, "Chrome.crx"), MachineValue(home, chrome, "path"));
                Assert.Equal("3.2.800", MachineValue(home, chrome, "version"));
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
                Assert.Equal("Required file missed", Run(home, Path.Combine(app, "InstallerDriver.exe"), "/install_ff"));
            }
        }
    }
}
