// Stand-in for WPFLocalization's language list (see LocalizationManager.cs): the cultures for
// which the application ships a satellite resource assembly beside it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace WPFLocalization
{
    public class SupportedLanguage
    {
        /// <summary>The culture name, e.g. "de" or "pt-BR".</summary>
        public string Code { get; set; }

        /// <summary>The language's own name, e.g. "Deutsch".</summary>
        public string Name { get; set; }
    }

    public static class SupportedLanguages
    {
        public static IEnumerable<SupportedLanguage> Languages
        {
            get
            {
                var languages = new List<SupportedLanguage>();
                var assembly = LocalizationManager.ApplicationAssembly;
                var folder = Path.GetDirectoryName(assembly.Location);
                var satellite = assembly.GetName().Name + ".resources.dll";
                foreach (var dir in Directory.GetDirectories(folder))
                {
                    if (!File.Exists(Path.Combine(dir, satellite)))
                    {
                        continue;
                    }
                    try
                    {
                        var culture = CultureInfo.GetCultureInfo(Path.GetFileName(dir));
                        languages.Add(new SupportedLanguage { Code = culture.Name, Name = culture.NativeName });
                    }
                    catch (CultureNotFoundException)
                    {
                    }
                }
                return languages;
            }
        }
    }
}
