/*
 * Each static property looks up a localized string: its getter first turns a fixed number into a
 * resource key through LookupStrings.StringTable.Get, then asks ResourceManager for that key in
 * resourceCulture. The properties keep no state of their own, so every read repeats both lookups
 * and follows whatever ResourceManager and resourceCulture hold at that moment.
 */
namespace TelmeLin
{
    internal partial class Resources
    {
        internal static string WatermarkPositionTopRight
        {
            // NoInlining makes the JIT keep this getter as a real call rather than copying its
            // body into callers.
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The number passed to Get is what picks the resource, so changing it changes the
                // text returned even though the property name stays the same.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40060), resourceCulture);
            }
        }

        internal static string WatermarkText
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each property uses its own number, so two properties never share one here.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40114), resourceCulture);
            }
        }

        internal static string Web
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40144), resourceCulture);
            }
        }

        internal static string Weekly
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40154), resourceCulture);
            }
        }

        internal static string Width
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40170), resourceCulture);
            }
        }

        internal static string Window
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40184), resourceCulture);
            }
        }

        internal static string YourEmailAddress
        {
            [global::System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The numbers rise in the same order as the property names down the class.
                return ResourceManager.GetString(LookupStrings.StringTable.Get(40200), resourceCulture);
            }
        }
    }
}
