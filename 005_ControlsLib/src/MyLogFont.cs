using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ControlsLib
{
    public class MyLogFont
    {

        /// <summary>
        /// Mirrors the Win32 LOGFONT layout field for field. ByValTStr embeds the face name inline
        /// as 32 Unicode characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class LOGFONT
        {
            public const int LF_FACESIZE = 32;

            public int lfHeight = 0;
            public int lfWidth = 0;
            public int lfEscapement = 0;
            public int lfOrientation = 0;
            public int lfWeight = 0;
            public byte lfItalic = 0;
            public byte lfUnderline = 0;
            public byte lfStrikeOut = 0;
            public byte lfCharSet = 0;
            public byte lfOutPrecision = 0;
            public byte lfClipPrecision = 0;
            public byte lfQuality = 0;
            public byte lfPitchAndFamily = 0;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = LOGFONT.LF_FACESIZE)] public string lfFaceName = null;
        }
        /// <summary>
        /// Returns a GDI font handle that the caller owns and must release with DeleteObject.
        /// </summary>
        [DllImport("coredll.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFontIndirect([In][MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf);

        [DllImport("coredll.dll")]
        public static extern bool DeleteObject(IntPtr handle);

        public static IntPtr MyCreateFont(string name, int size, FontStyle style)
        {
            LOGFONT lf = new LOGFONT();
            lf.lfCharSet =0;
            lf.lfPitchAndFamily = 0x20;
            // Passed unchanged in device units. A positive lfHeight means cell height and a
            // negative one means character height.
            lf.lfHeight = size;
            lf.lfFaceName = name;
            // Styles are compared with ==, so combined styles such as Bold | Italic match no
            // branch and give a plain normal-weight font. Bold never gets italic, underline or
            // strikeout.
            if (style == FontStyle.Bold)
                lf.lfWeight = FW_BOLD;
            else
            {
                lf.lfWeight = FW_NORMAL;
            if (style == FontStyle.Italic)
                lf.lfItalic = 1;
            if (style == FontStyle.Strikeout)
                lf.lfStrikeOut = 1;
            if (style == FontStyle.Underline)
                lf.lfUnderline = 1;
            }
            return CreateFontIndirect(lf);
            

        }

        const int FW_NORMAL = 400;
const int FW_BOLD = 700;
    
    
    }
}
