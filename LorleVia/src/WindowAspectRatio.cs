using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace LorleVia
{
    /// <summary>
    /// Keeps a window's width to height ratio (the one it has when registered) while the user
    /// drags its border.
    /// </summary>
    public class WindowAspectRatio
    {
        private const int WM_SIZING = 0x214;
        private const int WMSZ_TOP = 3, WMSZ_BOTTOM = 6;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left, Top, Right, Bottom;
        }

        private readonly double _ratio;

        private WindowAspectRatio(Window window)
        {
            _ratio = window.ActualWidth / window.ActualHeight;
            if (double.IsNaN(_ratio) || double.IsInfinity(_ratio) || _ratio <= 0)
                _ratio = window.Width / window.Height;
            HwndSource source = (HwndSource)PresentationSource.FromVisual(window);
            if (source != null)
                source.AddHook(DragHook);
        }

        public static void Register(Window window)
        {
            if (window != null)
                new WindowAspectRatio(window);
        }

        private IntPtr DragHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg != WM_SIZING || double.IsNaN(_ratio) || _ratio <= 0)
                return IntPtr.Zero;

            RECT rc = (RECT)Marshal.PtrToStructure(lParam, typeof(RECT));
            int edge = wParam.ToInt32();
            int width = rc.Right - rc.Left;
            int height = rc.Bottom - rc.Top;
            if (edge == WMSZ_TOP || edge == WMSZ_BOTTOM)
                rc.Right = rc.Left + (int)(height * _ratio);
            else
                rc.Bottom = rc.Top + (int)(width / _ratio);
            Marshal.StructureToPtr(rc, lParam, true);
            handled = true;
            return IntPtr.Zero;
        }
    }
}
