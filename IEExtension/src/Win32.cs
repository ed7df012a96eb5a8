/*
 * Declares the user32 functions, structures and message constants that TelmeLinBHO uses to find a
 * running TelmeLin window by title and class name and to send it text through WM_COPYDATA.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace IEExtension
{
    public class Win32
    {
        /// <summary>
        /// [Flags] lets these values be combined with bitwise OR.
        /// </summary>
        [Flags]
        public enum SendMessageTimeoutFlags : uint
        {
            SMTO_NORMAL = 0x00000000,
            SMTO_BLOCK = 0x00000001,
            SMTO_ABORTIFHUNG = 0x00000002,
            SMTO_NOTIMEOUTIFNOTHUNG = 0x00000008
        }

        /// <summary>
        /// Fields in the native order dwData, cbData, lpData, with lpData as a raw pointer the
        /// caller must fill.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// Same layout as COPYDATASTRUCT, but the marshaler turns lpData into a null-terminated
        /// ANSI buffer for the length of the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT_STR
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll", EntryPoint = "SendMessageTimeout")]
        public static extern IntPtr SendMessageTimeout(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam, SendMessageTimeoutFlags fuFlags, uint uTimeout, out IntPtr lpdwResult);
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// The struct is passed by reference, so lParam receives a pointer to the marshaled copy.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern Int32 SendMessage(IntPtr hWnd, uint Msg, Int32 wParam, ref COPYDATASTRUCT_STR lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(String sClassName, String sAppName);
        /// <summary>
        /// CharSet.Auto selects the Unicode entry point on current Windows.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string lclassName, string windowTitle);

        /// <summary>
        /// Writes the class name into lpClassName and returns its length, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        extern public static int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// The class name is truncated to 127 characters; that is enough for the prefix compared in
        /// FindTelmeLin.
        /// </summary>
        public static string GetWindowClassName(IntPtr hWnd)
        {
            StringBuilder sb = new StringBuilder(128);
            GetClassName(hWnd, sb, sb.Capacity);
            return sb.ToString();
        }

        public const uint WM_COPYDATA = 0x004A;
        public const uint WM_ACTIVATE = 0x0006;
        public const uint WM_USER = 0x1024;
        public const uint WM_ACTIVATE_APP = 0x1088;
    }
}
