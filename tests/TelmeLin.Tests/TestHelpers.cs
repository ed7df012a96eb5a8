using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// The tests share the process's settings, proxy and loopback device: they run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelmeLin.Tests
{
    /// <summary>
    /// Runs the built programs under Mono with a temporary home folder, so that their HKCU
    /// registry lands in a fresh Mono registry (files under HOME/.mono/registry, HKLM under HOME/machine).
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

        /// <summary>Runs a program (a name in bin/ or a full path) with stubs/bin on PATH.</summary>
        public int Run(string exe, params string[] args)
        {
            string output;
            return Start(exe, args, out output);
        }

        /// <summary>Runs a program as Run does, requires exit code 0 and gives its standard output.</summary>
        public string Output(string exe, params string[] args)
        {
            string output;
            Assert.Equal(0, Start(exe, args, out output));
            return output.Trim();
        }

        int Start(string exe, string[] args, out string output)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, exe) + "\" " +
                string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["HOME"] = Home;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Home, "machine");
            info.EnvironmentVariables["PATH"] = Path.Combine(Path.GetDirectoryName(Bin), "stubs", "bin") + ":" + info.EnvironmentVariables["PATH"];
            using (var p = Process.Start(info))
            {
                output = p.StandardOutput.ReadToEnd();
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
            return Value(UserKey(path), name);
        }

        /// <summary>A value of an HKLM key (under MONO_REGISTRY_PATH), or null.</summary>
        public string MachineValue(string path, string name)
        {
            return Value(Path.Combine(Home, "machine", "LocalMachine", path.ToLowerInvariant().Replace('\\', '/')), name);
        }

        static string Value(string key, string name)
        {
            var file = Path.Combine(key, "values.xml");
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
