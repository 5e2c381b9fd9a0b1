/*
 * Declares the user32 and gdi32 entry points behind window activation, messaging and the screen
 * capture in UtilityFunction; the window functions are public, while the messaging and drawing
 * ones are internal to this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// The user32 and gdi32 functions that the program calls.
    /// </summary>
    public static class Win32Functions
    {
        /// <summary>
        /// Returns nonzero when the window is minimized; it is declared as int, so callers compare
        /// it with zero.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern int SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Synchronous: it returns only after the target window has processed the message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The coordinates are client-relative, so left and top are zero and right and bottom give
        /// the size.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool GetClientRect(IntPtr hWnd, out RECT rect);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        /// <summary>
        /// Made compatible with the window DC rather than the memory DC, so it takes the screen's
        /// colour format instead of a new memory DC's one-pixel monochrome bitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll")]
        internal static extern bool BitBlt(IntPtr hDestDC, int x, int y, int width, int height, IntPtr hSrcDC, int xSrc, int ySrc, int rop);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// The field order left, top, right, bottom matches the native RECT, and sequential layout
        /// preserves it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }
    }
}
