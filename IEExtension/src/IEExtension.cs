/*
 * Declares managed COM interop definitions for the shell's docking-window, input-object, OLE
 * window, command-target, service-provider, object-with-site and stream-persistence interfaces,
 * together with the plain structs and flag enum their signatures use, plus a static URL matcher.
 * Each interface is marked ComImport and IUnknown-based with a fixed IID, so a COM object can be
 * cast to it and called through its vtable, and the method order within each one must follow the
 * native slot order. SupportedSitesManager.IsSupported tests a URL against a fixed list of regular
 * expressions in order, stops at the first match, and yields false when nothing matches or
 * matching throws.
 */
using System;
using System.Windows.Forms;
using SHDocVw; // Remember to add SHDocVw to references in order for the COM calls to be interoped correctly
using mshtml; // Remember to add Microsoft.mshtml to references in order for the COM calls to be interoped correctly
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Principal;

namespace IEExtension
{
    /// <summary>
    /// Natively this interface extends IOleWindow, but a ComImport interface gets no vtable slots
    /// from a .NET base interface, so GetWindow and ContextSensitiveHelp are redeclared first to
    /// keep ShowDW, CloseDW and ResizeBorderDW in their native slots.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("012dd920-7b26-11d0-8ca9-00a0c92dbfe8")]
    public interface IDockingWindow
    {
        void GetWindow(out IntPtr phwnd);
        void ContextSensitiveHelp([In] bool fEnterMode);
        void ShowDW([In] bool fShow);
        void CloseDW([In] uint dwReserved);
        /// <summary>
        /// The border rectangle is passed as a raw pointer, so the runtime does no marshaling of
        /// it, and the toolbar site travels as a plain IUnknown.
        /// </summary>
        void ResizeBorderDW(IntPtr prcBorder, [In, MarshalAs(UnmanagedType.IUnknown)] object punkToolbarSite, bool fReserved);
    }

    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("f1db8392-7331-11d0-8c99-00a0c92dbfe8")]
    public interface IInputObjectSite
    {
        /// <summary>
        /// PreserveSig hands back the native HRESULT as an int instead of turning a failure code
        /// into an exception, so the caller must check the value itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int OnFocusChangeIS([MarshalAs(UnmanagedType.IUnknown)] object punkObj, int fSetFocus);
    }

    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("68284faa-6a48-11d0-8c78-00c04fd918b4")]
    public interface IInputObject
    {
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from UIActivateIO is raised as a COMException,
        /// while HasFocusIO and TranslateAcceleratorIO below return their HRESULTs as ints.
        /// </summary>
        void UIActivateIO(int fActivate, ref MSG msg);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int HasFocusIO();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int TranslateAcceleratorIO(ref MSG msg);
    } 

    /// <summary>
    /// Only the two window methods are declared, matching the first slots after IUnknown.
    /// </summary>
    [Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IOleWindow
    {
        void GetWindow(out IntPtr phwnd);
        void ContextSensitiveHelp([In] bool fEnterMode);
    }

    /// <summary>
    /// Neither method is PreserveSig, so any failing HRESULT from QueryStatus or Exec reaches
    /// managed code as an exception.
    /// </summary>
    [Guid("b722bccb-4e68-101b-a2bc-00aa00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface IOleCommandTarget
    {
        /// <summary>
        /// SizeParamIndex = 1 makes the marshaler take the array length from cCmds; for example,
        /// three OLECMD entries need cCmds = 3.
        /// </summary>
        void QueryStatus(ref Guid pguidCmdGroup, uint cCmds, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] OLECMD[] prgCmds, ref OLECMDTEXT CmdText);
        void Exec(ref Guid pguidCmdGroup, uint nCmdId, uint nCmdExecOpt, ref object pvaIn, ref object pvaOut);
    } 

    /// <summary>
    /// The three counts come first and rgwz is a single UTF-16 unit, so only the first character of
    /// the text buffer is laid out inside the managed struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OLECMDTEXT
    {
        public uint cmdtextf;
        public uint cwActual;
        public uint cwBuf;
        [MarshalAs(UnmanagedType.U2)]
        public char rgwz;
    }

    /// <summary>
    /// Uses the default sequential layout of C# structs, so cmdID precedes cmdf as two consecutive
    /// 32-bit fields.
    /// </summary>
    public struct OLECMD
    {
        public uint cmdID;
        public uint cmdf;
    }

    /// <summary>
    /// Field order follows the native message record, and the struct is passed by ref into
    /// UIActivateIO and TranslateAcceleratorIO.
    /// </summary>
    public struct MSG
    {
        public IntPtr hwnd;
        public uint message;
        public uint wParam;
        public int lParam;
        public uint time;
        public POINT pt;
    }

    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// The leading underscore keeps this name distinct from System.IServiceProvider, which is in
    /// scope through using System.
    /// </summary>
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComImport]
    public interface _IServiceProvider
    {
        /// <summary>
        /// The returned service arrives as an interface pointer in Obj, and a failing HRESULT
        /// surfaces as an exception.
        /// </summary>
        void QueryService(ref Guid guid, ref Guid riid, [Out, MarshalAs(UnmanagedType.Interface)] out object Obj);
    }

    /// <summary>
    /// Each member is a distinct power of two, so members combine with bitwise OR; MINSIZE | ACTUAL
    /// gives 0x0009, and a flag is tested with AND.
    /// </summary>
    [Flags]
    public enum DBIM : uint
    { 
        MINSIZE = 0x0001,   // ptMinSize is valid for input
        MAXSIZE = 0x0002,   // ptMaxSize is valid for input
        INTEGRAL = 0x0004,  // ptIntegral is valid for input
        ACTUAL = 0x0008,    // ptActual is valid for input
        TITLE = 0x0010,     // wszTitle is valid for input
        MODEFLAGS = 0x0020, // dwModeFlags is valid for input
        BKCOLOR = 0x0040,   // crBkgnd is valid for input
    } 

    /// <summary>
    /// Both methods are PreserveSig with a void return, so no HRESULT from SetSite or GetSite is
    /// surfaced to the caller.
    /// </summary>
    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352")]
    public interface IObjectWithSite
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetSite([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkSite);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetSite(ref Guid riid, [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppvSite);
    }

    [ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0000010c-0000-0000-C000-000000000046")]
    public interface IPersist
    {
        /// <summary>
        /// Single slot after IUnknown; the class ID comes back through the out parameter.
        /// </summary>
        void GetClassID(out Guid pClassID);
    }

    /// <summary>
    /// The native interface extends IPersist, so GetClassID is redeclared first. The stream
    /// arguments are typed as object and marshaled as interface pointers.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000109-0000-0000-C000-000000000046")]
    public interface IPersistStream
    {
        void GetClassID(out Guid pClassID);
        void IsDirty();
        void Load([In, MarshalAs(UnmanagedType.Interface)] object pStm);
        void Save([In, MarshalAs(UnmanagedType.Interface)] object pStm, [In] bool fClearDirty);
        void GetSizeMax(out ulong pcbSize);
    }

    /// <summary>
    /// Holds no instance state; the pattern list and the check are both static.
    /// </summary>
    internal class SupportedSitesManager
    {
        /// <summary>
        /// Only a few patterns carry ^ or \A, so most can match anywhere in the URL string.
        /// Case-insensitivity is spelled out with bracket classes such as [Aa] in some patterns and
        /// with the (?i) option in others.
        /// </summary>
        private static string[] supportedSiteExpressions = {
            @"(?:[Bb][Ll][Ii][Pp]\.[Tt][Vv]/file/)(\w[\w|-]*)",
            @"(?i)^http://www.break.com/(?!RealTime|channels|pictures|games|a|gotm|gotd).+/(?!movie-trailers.html|break-originals.html|cute-girls.html|tv-shows.html|game-trailers.html|movies_nsfw.html).+",
            @"(http://)?([\w]*.)?buzznet\.com(/[\w]*.)*/video/(.*/)*[0-9]*", 
            @"[http://]?(\w*.)?[cC][lL][eE][vV][vV][eE][rR]\.[cC][oO][mM]/(\w*.)?/[vV][iI][dD][eE][oO][fF]?/(?<vid>[0-9]*)/",
	    @"(?:[Dd][Aa][Ii][Ll][Yy][Mm][Oo][Tt][Ii][Oo][Nn]\..*video.(\w[\w|-]*))",
            @"(?:[Dd][Aa][Ll][Ee][Aa][Ll][Pp][Ll][Aa][Yy]\.[Cc][Oo][Mm]/informaciondecontenido.php\?con=)(\w[\w|-]*)",
            @"(http://)?espn\.go\.com\/video\/clip\?id=[0-9]*",
            @"(http://)?(\w*\.)*expotv\.com/[\w-/]*/[a-zA-Z0-9-]+",
	    @"(?:[fF][aA][cC][eE][Bb][oO][oO][kK]\.[Cc][Oo][Mm]([/\W|\w|-]*)/[vV][iI][dD][eE][oO]/[vV][iI][dD][eE][oO].[pP][hH][pP]\?v=)(\w[\w|-]*)",
            @"(http://)?.*flickr\.com/.*$",
            @"(http://)?.*funnyordie\.com/videos/(?<videoid>[a-z0-9]*)/",
	    @"(?:[Vv][Ii][Dd][Ee][Oo]\.[Gg][Oo][Oo][Gg][Ll][Ee]\.[Cc][Oo][Mm]/videoplay\?docid=)(-?(\w[\w|-]*))",
	    @"(http://)?.*guba\.com/watch/(?<videoid>[a-z0-9]*)/",
	    @"(?:[Mm][Ee][Gg][Aa][Vv][Ii][Dd][Ee][Oo]\.[Cc][Oo][Mm]/\?v=)(\w[\w|-]*)", 
            @"(?:[Mm][Ee][Tt][Aa][Cc][Aa][Ff][Ee]\.[Cc][Oo][Mm]/watch/)(\w[\w|-]*)/(\w[\w|-]*)", 
            @"(http://)?.*mevio\.com\/[\w]*/[0-9]*/",
            @"(http://)?video\.(.*\.)*msn\.com/watch/video",
            @"\A((http://)?([\w]*.)?mtv\.com\/videos/([a-z0-9\-_\%]*/)*([\?\&]v?id=)(?<id>[0-9]*))|((http://)?([\w]*.)?mtv\.com\/videos/([a-z0-9\-_\%]*/)*(?<id2>[0-9]*)/)",
            @"([Vv][Ii][Dd][Ss]\.[Mm][Yy][Ss][Pp][Aa][Cc][Ee]\.[Cc][Oo][Mm]/index\.cfm\?)|((www\.)?myspace.com(/[a-z0-9]*)*(/video[s]?))",
            @"(http://)?([a-z0-9]*\.)*myvideo\.de/watch/[0-9]*/.*",
            @"(http://)?([a-z0-9]*\.)*netlog\.com/go/explore/videos/videoid=[a-z\-0-9]*",
            @"(http://)?([\w]*.)?\.photobucket\.com",
            @"(?:[Mm][Ee][Dd][Ii][Aa]\.[Pp][Uu][Tt][Ff][Ii][Ll][Ee]\.[Cc][Oo][Mm]/)(\w[\w|-]*)",
            @"(?:http://(\w*\.)?[Rr][Ee][Dd][Tt][Uu][Bb][Ee]\.[Cc][Oo][Mm]/(-?\w[\w-]*))",
            @"(http://)?.*revver\.com\/video/[0-9]*/",
            @"(http://)?([a-z0-9]*\.)*sevenload\.com/videos/[a-zA-Z0-9\-]*",
            @"(http://)?.*tangle\.com\/view_video\?viewkey=\w*",
            @"[http://]?(\w*.)?[tT][uU][dD][oO][uU].[cC][oO][mM](/\w*)*/view/\w*",
            @"(http://)?([a-z0-9]*\.)*vbox7\.com/play:(?<vid>[a-zA-Z0-9\-]*)",
	    @"(?:[Vv][Ee][Oo][Hh]\.[Cc][Oo][Mm]/.+watch.+)",
            @"(?:[Vv][Ii][Mm][Ee][Oo]\.[Cc][Oo][Mm](/){0,1}$.*)|(?:[Vv][Ii][Mm][Ee][Oo]\.[Cc][Oo][Mm]/\d{7})",
            @"(:?http://)?(:?\w*.)?[xX][Tt][Uu][Bb][Ee]\.[Cc][Oo][Mm](/\w*)*/((watch_video\.php)|(play\.php)|(play_re\.php)|(watch\.php))", 
            @"[http://]?(\w*.)?[xX][vV][iI][dD][eE][oO][sS]\.[cC][oO][mM](/[vV][iI][dD][eE][oO][0-9]*)",
            @"((https?://)?[\w.]*video\.yahoo\.com(/.*)*\?id=[0-9a-z]*)|((https?://)?[\w.]*[Vv][Ii][Dd][Ee][Oo]\.[Yy][Aa][Hh][Oo][Oo]\.[Cc][Oo][Mm]/network(/.*)*\?v=[0-9a-z]*)|((https?://)?[\w.]*video\.yahoo\.com/watch/[0-9a-z]*)",
            @"youku\.com/(?:v_show/id_)?([-+_\w]+)=*\.html",
            @"[http://]?(\w*.)?[yY][oO][uU][pP][oO][rR][nN]\.[cC][oO][mM][\w\W]*(/[wW][aA][tT][cC][hH]/[0-9]*)",
	    @"(?:[Yy][Oo][Uu][Tt][Uu][Bb][Ee]\.[Cc][Oo][Mm]/((?:(?:(?:watch)|(?:watch_popup))(?:(?:\?|\#|\!|\&)?[\w]*=[\w]*)*(?:\?|\#|\!|\&)?v=(?<vid>-?\w[\w|-]*))|(?:v/(?<vid>-?\w[\w|-]*))))|(?:[Yy][Oo][Uu][Tt][Uu].[Bb][Ee]/(?<vid>-?\w[\w|-]*))",
	    @"[http://]?(\w*.)?[yY][uU][vV][uU][tT][uU]\.[cC][oO][mM][\w\W]*(video_id=)",
            @"(http://)?.*pornhub.com/view_video.php\?viewkey=[0-9]*",
            @"[http://]?(\w*.)?[cC][oO][lL][lL][eE][gG][eE][hH][uU][mM][oO][rR].[cC][oO][mM]/[vV][iI][dD][eE][oO]/(?<videoid>[0-9]*)/",
            @"[http://]?(\w*.)?[mM][tT][vV][hH][iI][vV][eE].[cC][oO][mM]/[aA][rR][tT][iI][sS][tT]/.*/[vV][iI][dD][eE][oO][sS]/(?<id>[0-9]*)/.*",
            @"[http://]?(\w*.)?[sS][pP][iI][kK][eE].[cC][oO][mM]/[vV][iI][dD][eE][oO]-[cC][lL][iI][pP][sS]/[a-z0-9]*/.*",
            @"([http://]?(\w*.)?[tT][vV].[cC][oO][mM]/[vV][iI][dD][eE][oO]/([0-9]*)/)|([http://]?(\w*.)?[tT][vV].[cC][oO][mM]/[sS][hH][oO][wW][sS]/.*/[wW][aA][tT][cC][hH]/*)",
            @"[http://]?(\w*.)?[yY][oO][uU][jJ][iI][zZ][zZ]\.[cC][oO][mM]/[vV][iI][dD][eE][oO][sS]/[a-zA-Z0-9/-]*",
            @"[http://]?(\w*.)?[jJ][iI][zZ][zZ][hH][uU][tT]\.[cC][oO][mM]/[vV][iI][dD][eE][oO][sS]/[a-zA-Z0-9/-]*",
            @"[http://]?(\w*.)?[jJ][iI][zZ][zZ][hH][uU][tT]\.[mM][eE]/[vV][iI][dD][eE][oO]/(?<video_id>[0-9]*)/[a-zA-Z0-9/-]*",
            @"[http://]?(\w*.)?[tT][uU][bB][eE]8.[cC][oO][mM]/[a-z]*/[a-z0-9/-]*/(?<video_id>[0-9]*)",            
	    @"([http://]?(\w*.)?thedailyshow.com/watch/([a-z0-9-]*)/([a-z0-9-]*))|([http://]?(\w*.)?thedailyshow.com/full-episodes/([a-z0-9-]*))",
            @"([http://]?(\w*.)?[sS][oO][uU][tT][hH][pP][aA][rR][kK][sS][tT][uU][dD][iI][oO][sS].[cC][oO][mM]/[cC][lL][iI][pP][sS]/[0-9]*/.*)|([http://]?(\w*.)?[sS][oO][uU][tT][hH][pP][aA][rR][kK][sS][tT][uU][dD][iI][oO][sS].[cC][oO][mM]/[fF][uU][lL][lL]-[eE][pP][iI][sS][oO][dD][eE][sS]/[a-z0-9-]*)",
            @"([http://]?(\w*.)?[cC][oO][mM][eE][dD][yY][cC][eE][nN][tT][rR][aA][lL].[cC][oO][mM]/[vV][iI][dD][eE][oO]-[cC][lL][iI][pP][sS]/[0-9a-z]*/[0-9a-z-]*)|([http://]?(\w*.)?[cC][oO][mM][eE][dD][yY][cC][eE][nN][tT][rR][aA][lL].[cC][oO][mM]/[eE][pP][iI][sS][oO][dD][eE][sS]/[a-z0-9]*/[0-9-a-z-]*)",
	    @"([http://]?(\w*.)?colbertnation.com/the-colbert-report-videos/[0-9]*/[a-z0-9-]*/[0-9a-z-]*)|([http://]?(\w*.)?colbertnation.com/full-episodes/[a-z0-9-]*)"
        };

        /// <summary>
        /// Returns true as soon as any pattern matches somewhere in url, and false otherwise.
        /// </summary>
        public static bool IsSupported(string url)
        {
            // Starting at false means an empty pattern list or an exception before any match both
            // yield false.
            bool supported = false;

            try 
	    {
                int supportedSiteExpressionsLength = supportedSiteExpressions.Length;

                // The !supported condition ends the loop at the first success. If the second
                // pattern matches, none of the later ones are evaluated.
                for (int i = 0; i < supportedSiteExpressionsLength && !supported; i++)
                {
                    // The static Regex.Match builds or reuses a cached Regex for the pattern. A
                    // null url or a pattern the parser rejects throws before the assignment, so
                    // supported keeps its previous value, which is false.
                    supported = System.Text.RegularExpressions.Regex.Match(url, supportedSiteExpressions[i]).Success; 
                }
	    }
	    catch (Exception)
	    {
	    }
            // After a swallowed exception this is still false, because the loop only keeps running
            // while no match has been found.
            return supported;
        }
    }
}
