// Stand-in for the WPFLocalization library, which no registry serves: only the members that
// LorleVia, LorleVia.Controls and TelmeLin call. Texts come from the application's own resources
// (the entry assembly's *.Resources set) in the chosen UI culture.
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace WPFLocalization
{
    public static class LocalizationManager
    {
        private static CultureInfo uiCulture;
        private static ResourceManager resourceManager;

        /// <summary>
        /// The language of the texts. Setting it also sets the UI culture of the calling thread, so
        /// that lookups without a culture follow it.
        /// </summary>
        public static CultureInfo UICulture
        {
            get { return uiCulture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                uiCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }

        /// <summary>
        /// The application's resource set: the shortest "*.Resources" set in the entry assembly,
        /// or "&lt;assembly name&gt;.Resources" when it has none.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    var assembly = ApplicationAssembly;
                    var name = assembly.GetManifestResourceNames()
                        .Where(n => n.EndsWith(".Resources.resources"))
                        .OrderBy(n => n.Length)
                        .FirstOrDefault();
                    var baseName = name != null
                        ? name.Substring(0, name.Length - ".resources".Length)
                        : assembly.GetName().Name + ".Resources";
                    resourceManager = new ResourceManager(baseName, assembly);
                }
                return resourceManager;
            }
        }

        internal static Assembly ApplicationAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? typeof(LocalizationManager).Assembly; }
        }
    }
}
