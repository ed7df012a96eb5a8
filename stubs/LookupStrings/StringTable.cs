// Stand-in for the obfuscator's string table (LookupStrings.StringTable), which is not in the
// repository. The Resources getters of 009 fetch their resource key from it by number. It
// decodes nothing: it hands back the number itself, which names no entry of the resource set,
// so those getters read nothing (null) and throw nothing.
using System.Globalization;

namespace LookupStrings
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static string HMktJSLUEf(int id)
        {
            return Get(id);
        }
    }
}
