using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TelmeLin.Tests
{
    /// <summary>
    /// Runs the built programs under Mono with a temporary home folder, so that their HKCU
    /// registry lands in a fresh Mono registry (files under HOME/.mono/registry).
    /// </summary>
    public class MonoHome : IDisposable
    {
        public static readonly string Bin = Path.Combine(FindRoot(), "bin");

        public string Home { get; } = Path.Combine(Path.GetTempPath(), "telmelin-test-" + Guid.NewGuid().ToString("N"));

        public MonoHome()
        {
            Directory.CreateDirectory(Home);
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "TelmeLin.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        public int Run(string exe, params string[] args)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " +
                string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Home, "machine");
            using (var p = Process.Start(info))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>The folder of an HKCU key in the Mono registry.</summary>
        public string UserKey(string path)
        {
            return Path.Combine(Home, ".mono", "registry", "CurrentUser", path.ToLowerInvariant().Replace('\\', '/'));
        }

        /// <summary>A value of an HKCU key as Mono stores it (binary values as base64), or null.</summary>
        public string UserValue(string path, string name)
        {
            var file = Path.Combine(UserKey(path), "values.xml");
            if (!File.Exists(file))
                return null;
            var value = XDocument.Load(file).Root.Elements("value")
                .FirstOrDefault(v => (string)v.Attribute("name") == name);
            return value == null ? null : value.Value;
        }

        public void Dispose()
        {
            try { Directory.Delete(Home, true); } catch (IOException) { }
        }
    }
}
