using System;
using System.Runtime.InteropServices;

namespace TelmeLin
{
    /// <summary>
    /// The Win32 class.
    /// Windows Message Bridge
    /// </summary>
    public class Win32
    {
        /// <summary>
        /// COPYDATASTRUCT.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            /// <summary>
            /// The dwData.
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// The cbData.
            /// </summary>
            public int cbData;
            /// <summary>
            /// The lpData.
            /// </summary>
            public IntPtr lpData;
        }

        /// <summary>

        /// COPYDATASTRUCT_STR.

        /// </summary>

        public struct COPYDATASTRUCT_STR
        {
            /// <summary>
            /// The dwData.
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// The cbData.
            /// </summary>
            public int cbData;
            /// <summary>
            /// The lpData.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        /// <summary>
        /// The SendMessageTimeoutFlags.
        /// </summary>
        [Flags]
        public enum SendMessageTimeoutFlags : uint
        {
            /// <summary>
            /// The SMTO_NORMAL.
            /// </summary>
            SMTO_NORMAL = 0x0,
            /// <summary>
            /// The SMTO_BLOCK.
            /// </summary>
            SMTO_BLOCK = 0x1,
            /// <summary>
            /// The SMTO_ABORTIFHUNG.
            /// </summary>
            SMTO_ABORTIFHUNG = 0x2,
            /// <summary>
            /// The SMTO_NOTIMEOUTIFNOTHUNG.
            /// </summary>
            SMTO_NOTIMEOUTIFNOTHUNG = 0x8
        }
        /// <summary>
        /// The WM_COPYDATA.
        /// </summary>
        public const uint WM_COPYDATA = 0x004A;
        /// <summary>
        /// The WM_ACTIVATE.
        /// </summary>
        public const uint WM_ACTIVATE = 0x0006;

        /// <summary>
        /// The WM_USER.
        /// </summary>
        public const uint WM_USER = 0x1004;
        /// <summary>
        /// The WM_ACTIVATE_APP.
        /// </summary>
        public const uint WM_ACTIVATE_APP = 0x10E8;

        /// <summary>
        /// The WM_SYSCOMMAND.
        /// </summary>
        //http://msdn.microsoft.com/en-us/library/ms646360(VS.85).aspx
        public const uint WM_SYSCOMMAND = 0x0112;

        /// <summary>
        /// The WM_CLOSE
        /// </summary>
        public const Int32 WM_CLOSE = 0x0010;

        /// <summary>
        /// The WM_QUIT
        /// </summary>
        public const Int32 WM_QUIT = 0x0012;

        /// <summary>
        /// The SC_CLOSE.
        /// </summary>
        public const Int32 SC_CLOSE = 0xF060;

        /// <summary>
        /// RegisterWindowMessage.
        /// </summary>
        /// <param name="lpString"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern uint RegisterWindowMessage(string lpString);

        /// <summary>
        /// SendMessageTimeout.
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="fuFlags"></param>
        /// <param name="uTimeout"></param>
        /// <param name="lpdwResult"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageTimeout(
            IntPtr hWnd,
            uint Msg,
            IntPtr wParam,
            IntPtr lParam,
            SendMessageTimeoutFlags fuFlags,
            uint uTimeout,
            out IntPtr lpdwResult
        );

        /// <summary>
        /// SendMessage
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// SendMessage
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("User32.dll")]
        public static extern Int32 SendMessage(IntPtr hWnd, uint Msg, Int32 wParam, ref COPYDATASTRUCT_STR lParam);

        /// <summary>
        /// SendMessage
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern Int32 SendMessage(IntPtr hWnd, uint Msg, Int32 wParam, int lParam);

        /// <summary>
        /// FindWindow
        /// </summary>
        /// <param name="sClassName"></param>
        /// <param name="sAppName"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string sClassName, string sAppName);

        /// <summary>
        /// GetWindowThreadProcessId
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="lpdwProcessId"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, [Out] uint lpdwProcessId);
    }
}
