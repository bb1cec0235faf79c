/*
 * Declares the GDI and user32 functions, the structs they fill or read, and the few constants they
 * take. The structs are laid out in field order so their memory matches the Win32 records. A
 * drawing pass selects a font handle into the HDC, keeps the handle SelectObject returns, draws,
 * then selects that handle back before DeleteObject frees its own. PRINT.Joonista follows this
 * order.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CNotepad.tekst
{
    /// <summary>
    /// Win32 GDI kutsed, millega elemendid mõõdavad ja joonistavad Graphicsi HDC peale. Muudes
    /// süsteemides suunab programmi konfiguratsioon need stubs/gdi32 asenduse peale.
    /// </summary>
    public static class WIN32
    {
        /// <summary>
        /// FillRect leaves out the Right column and the Bottom row, so Right and Bottom lie one
        /// past the last filled pixel.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int nLeft, int nTop, int nRight, int nBottom)
            {
                Left = nLeft;
                Top = nTop;
                Right = nRight;
                Bottom = nBottom;
            }

            /// <summary>
            /// Rectangle's Right and Bottom are Left plus Width and Top plus Height. For example,
            /// Rectangle(2, 3, 10, 5) gives RECT 2, 3, 12, 8.
            /// </summary>
            public RECT(Rectangle r) : this(r.Left, r.Top, r.Right, r.Bottom)
            {
            }
        }

        /// <summary>
        /// The Unicode CharSet makes each char field two bytes wide, which is the layout that the
        /// Unicode GetTextMetrics fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TEXTMETRIC
        {
            public int tmHeight;
            public int tmAscent;
            public int tmDescent;
            public int tmInternalLeading;
            public int tmExternalLeading;
            public int tmAveCharWidth;
            public int tmMaxCharWidth;
            public int tmWeight;
            public int tmOverhang;
            public int tmDigitizedAspectX;
            public int tmDigitizedAspectY;
            public char tmFirstChar;
            public char tmLastChar;
            public char tmDefaultChar;
            public char tmBreakChar;
            public byte tmItalic;
            public byte tmUnderlined;
            public byte tmStruckOut;
            public byte tmPitchAndFamily;
            public byte tmCharSet;
        }

        public enum PenStyle
        {
            PS_SOLID = 0
        }

        public enum BkMode
        {
            TRANSPARENT = 1
        }

        public enum TernaryRasterOperations : uint
        {
            SRCCOPY = 0x00CC0020
        }

        /// <summary>
        /// The handle returned is the object that was selected before. It must be selected back
        /// before the caller deletes its own object.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateSolidBrush(int crColor);

        [DllImport("user32.dll")]
        public static extern int FillRect(IntPtr hDC, [In] ref RECT lprc, IntPtr hbr);

        /// <summary>
        /// With Unicode strings, cbString counts characters, not bytes.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetTextExtentPoint(IntPtr hdc, string lpString, int cbString, ref Size lpSize);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetTextMetrics(IntPtr hdc, out TEXTMETRIC lptm);

        [DllImport("gdi32.dll")]
        public static extern int SetTextColor(IntPtr hdc, int crColor);

        /// <summary>
        /// TRANSPARENT keeps TextOut from filling the background behind each glyph.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int SetBkMode(IntPtr hdc, BkMode iBkMode);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern bool TextOut(IntPtr hdc, int nXStart, int nYStart, string lpString, int cbString);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreatePen(PenStyle fnPenStyle, int nWidth, uint crColor);

        [DllImport("gdi32.dll")]
        public static extern bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        public static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, TernaryRasterOperations dwRop);
    }
}
