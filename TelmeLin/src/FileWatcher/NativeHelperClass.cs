/*
 * Finds the per-user LocalLow known folder through the shell's SHGetKnownFolderPath and returns a
 * TelmeLin subfolder inside it, creating the subfolder on first use. GetLocalLowVDFolderPath
 * chains GetKnownFolderPath and CreateLocalLocalVDFolder. A failing shell call reaches the caller
 * as an exception, and no folder is created.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using VD.Core;

namespace TelmeLin.FileWatcher
{
    public class NativeHelperClass
    {
        [SuppressMessage("Microsoft.Security", "CA2118:ReviewSuppressUnmanagedCodeSecurityUsage")]
        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);
     
        private static string GetKnownFolderPath(Guid knownFolderId)
        {
            IntPtr pszPath = IntPtr.Zero;
            try
            {
                int hr = SHGetKnownFolderPath(knownFolderId, 0, IntPtr.Zero, out pszPath);
                // Any non-negative HRESULT counts as success, so S_OK (0) and other success codes
                // all return the path. Negative codes are turned into a matching exception and
                // thrown.
                if (hr >= 0)
                    return Marshal.PtrToStringAuto(pszPath);
                throw Marshal.GetExceptionForHR(hr);
            }
            finally
            {
                // The shell allocates the string with the COM task allocator, so it is freed with
                // FreeCoTaskMem. The finally block runs after the text has been copied into a
                // managed string, on both the return path and the throw path.
                if (pszPath != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(pszPath);
            }
        }

        public static string GetLocalLowVDFolderPath()
        {
            // This is FOLDERID_LocalAppDataLow see http://msdn.microsoft.com/en-us/library/dd378457.aspx
            Guid FOLDERID_LocalAppDataLow = new Guid("A520A1A4-1780-4FF6-BD18-167343C5AF16");

            string localLocalLowPath = GetKnownFolderPath(FOLDERID_LocalAppDataLow);

            return CreateLocalLocalVDFolder(localLocalLowPath);
        }

        /// <summary>
        /// Returns the existing folder unchanged, or creates it. The result is always
        /// "&lt;LocalLow&gt;\TelmeLin".
        /// </summary>
        private static string CreateLocalLocalVDFolder(string localLowPath)
        {
            string localLowVDPath = localLowPath + "\\TelmeLin";

            if (Directory.Exists(localLowVDPath))
                return localLowVDPath;

            DirectoryInfo di = Directory.CreateDirectory(localLowVDPath);
            return di.FullName;
        }
    }
}
