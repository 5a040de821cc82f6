/*
 * Static helpers for ASCII string and byte conversion, path strings, point rescaling and color
 * work. Most of the code is in NetColor, where GetInterpolatedColor blends two colors in
 * thousandths. Brightness adjustment, grayscale recoloring and banded gradient drawing all call
 * that blend. HexToColor relies on HexToInt, and IntToHex relies on ReverseString.
 * DrawGradientRectangle keeps its brush in the static BandBrush field and fills it through
 * GlobalFunctions.GetBrush before each band.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics;

namespace NetToolKit
{
    public class NetString
    {
        public static byte[] StringToByteArray(string source)
        {
            // One output byte is made per input char, so the length always equals source.Length;
            // ASCII encoding turns any char outside 0 to 127 into a '?' byte.
            byte[] ret = new byte[source.Length];

            Encoding.ASCII.GetBytes(source.ToCharArray(), 0, source.Length, ret, 0);
            return ret;
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            // If the input array is null, then it is pointless to process it.
            if (bytes == null)
            {
                Debug.Assert(false, "ByteArrayToString: bytes array is null");
                return null;
            }
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            return encoding.GetString(bytes, 0, bytes.Length);
        }

        public static string AppendBackslash(string sPath)
        {
            // Null or empty paths trip the debug assertion and come back unchanged. Otherwise
            // exactly one backslash is added when missing, so "C:\temp" becomes "C:\temp\".
            if (sPath == null || sPath.Length <= 0)
            {
                Debug.Assert(false);
                return sPath;
            }

            if (sPath.EndsWith("\\"))
                return sPath;

            sPath = sPath.PadRight(sPath.Length + 1, '\\');
            return sPath;
        }

        public static String GetLastDirectoryName(String path)
        {
            String sDir = String.Empty;
            String fullPath;
            try
            {
                // GetFullPath only serves to reject malformed paths, which return an empty string;
                // the name itself is cut from the original path text, not from the resolved one.
                fullPath = Path.GetFullPath(path);
            }
            catch
            {
                Debug.Assert(false,path,"Invalid Path");
                return sDir;
            }

            if (fullPath == String.Empty)
            {
                Debug.Assert(false,path,"Invalid Path");
                return sDir;
            }

            // Trailing backslashes are trimmed first so a path ending in a separator still yields
            // its last folder: "C:\a\b\" becomes "C:\a\b" and the result is "b". With no backslash
            // at all, LastIndexOf gives -1, Remove(0, 0) removes nothing and the whole path is
            // returned.
            if (path.EndsWith("\\"))
                path = path.TrimEnd("\\".ToCharArray());

            int startPos = path.LastIndexOf("\\",path.Length);
            sDir = path.Remove(0, startPos + 1);
            return sDir;
        }

        public static String Reverse(String source)
        {
            char[] cArrray = new char[source.Length];

            // Fills the new array front to back while reading the source back to front. For an
            // empty string the index starts at -1, the loop never runs and an empty string
            // results.
            for (int index = source.Length - 1, count = 0; count <= index; count++)
                cArrray[count] = source[index - count];

            return new String(cArrray);
        }
    }

    public class NetFile
    {

        /// <summary>
        /// Each output comes from one System.IO.Path call on the same input. For "C:\dir\file.txt"
        /// this gives drive "C:\", dir "C:\dir", fname "file.txt" with its extension, and ext
        /// ".txt".
        /// </summary>
        public static void SplitPath(String sPath, ref String refDrive, ref String refDir, ref String refFname, ref String refExt)
        {
            refDrive = Path.GetPathRoot(sPath);
            refDir = Path.GetDirectoryName(sPath);
            refFname = Path.GetFileName(sPath);
            refExt = Path.GetExtension(sPath);
        }
    }

    public class NetGeometry
    {
        public NetGeometry()
        {
        }

        /// <summary>
        /// Rescales each point in place from the source rectangle's frame to the destination's.
        /// Points exactly on the source Left or Top snap to the destination Left or Top, and points
        /// on Right or Bottom snap to one unit inside the destination Right or Bottom. All other
        /// points scale proportionally with integer division, e.g. source Left 0 Width 100,
        /// destination Left 10 Width 200 and X 50 give 10 + 200 * 50 / 100 = 110.
        /// </summary>
        public void StretchPoints(Rectangle sourceRectangle, Rectangle destinationRectangle, ref Point[] points)
        {
            if (points == null || points.Length <= 0)
            {
                Debug.Assert(false, "Point array is null or contains no items");
                return;
            }
            int sourceWidth = sourceRectangle.Width;
            int sourceHeight = sourceRectangle.Height;
            int destinationWidth = destinationRectangle.Width;
            int destinationHeight = destinationRectangle.Height;
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i].X == sourceRectangle.Left)
                    points[i].X = destinationRectangle.Left;
                else if (points[i].X == sourceRectangle.Right)
                    points[i].X = destinationRectangle.Right - 1;
                else
                    points[i].X = destinationRectangle.Left + destinationWidth * (points[i].X - sourceRectangle.Left) / sourceWidth;

                if (points[i].Y == sourceRectangle.Top)
                    points[i].Y = destinationRectangle.Top;
                else if (points[i].Y == sourceRectangle.Bottom)
                    points[i].Y = destinationRectangle.Bottom - 1;
                else
                    points[i].Y = destinationRectangle.Top + destinationHeight * (points[i].Y - sourceRectangle.Top) / sourceHeight;

            }
        }
    }

    public class NetColor
    {
        public static SolidBrush BandBrush;

        /// <summary>
        /// Blends each channel in thousandths. Mills 0 returns startColor and 1000 returns endColor
        /// as given, alpha included; other values pass through NetMisc.NetClamp with bounds 0 and
        /// 1000 and yield an opaque color. Example: start R 200, end R 0 and mills 250 give 200 +
        /// (250 * -200) / 1000 = 150.
        /// </summary>
        public static Color GetInterpolatedColor(Color startColor, Color endColor, int mills)
        {
            if (mills == 0) return startColor;
            if (mills == 1000) return endColor;
            mills = NetMisc.NetClamp((short)mills, 0, 1000);

            byte r = (byte)(startColor.R + (mills * (endColor.R - startColor.R)) / 1000);
            byte g = (byte)(startColor.G + (mills * (endColor.G - startColor.G)) / 1000);
            byte b = (byte)(startColor.B + (mills * (endColor.B - startColor.B)) / 1000);

            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Each unit of adjust counts as 10 thousandths, so 30 moves the color 30% toward white,
        /// -50 moves it halfway toward black, 100 returns white exactly and 0 returns the input.
        /// </summary>
        public static Color GetAdjustColorBrightness(Color sourceColor,int adjust)
        {
            // lighter
            if (adjust > 0)
                return GetInterpolatedColor(sourceColor, Color.White, adjust * 10);

            // darker
            if (adjust < 0)
                return GetInterpolatedColor(sourceColor, Color.Black, -adjust * 10);

            return sourceColor;
        }

        /// <summary>
        /// Same blend for colors held as objects; both arguments must be boxed Color values or the
        /// casts throw, and the result comes back boxed.
        /// </summary>
        public static Object GetInterpolatedColor(Object start,Object end,int mills)
        {
            Color startColor= (Color)start;
            Color endColor= (Color)end;
            
            if (mills == 0) 
                return startColor;
            if (mills == 1000) 
                return endColor;
            mills = NetMisc.NetClamp((short)mills, 0, 1000);

            byte r = (byte)(startColor.R + (mills * (endColor.R - startColor.R)) / 1000);
            byte g = (byte)(startColor.G + (mills * (endColor.G - startColor.G)) / 1000);
            byte b = (byte)(startColor.B + (mills * (endColor.B - startColor.B)) / 1000);
            Color color = Color.FromArgb(r, g, b);

            return color;
        }

        /// <summary>
        /// Averages below 128 blend from black toward targetColor, and averages from 128 up blend
        /// from targetColor toward white, so mid gray lands on the target. Average 64 gives mills
        /// 1000 * 64 / 128 = 500, halfway from black; average 192 gives 500 toward white; average
        /// 255 gives 992.
        /// </summary>
        public static Color GrayscaleToColorGradient(Color sourceColor, Color targetColor)
        {
            if (sourceColor == Color.FromArgb(0, 0, 0))
                return Color.FromArgb(0, 0, 0);

            if (sourceColor == Color.FromArgb(255, 255, 255))
                return Color.FromArgb(255, 255, 255);

            byte avArgb = GetAverageRGBValue(sourceColor);

            if (avArgb < 128)
            {
                return GetInterpolatedColor(Color.Black, targetColor, 1000 * avArgb / 128);
            }
            else
            {
                return GetInterpolatedColor(targetColor, Color.White, 1000 * (avArgb - 128) / 128);
            }
        }

        public static Object GrayscaleToColorGradient(Object source, Object target)
        {
            Color sCol = (Color)source;
            Color tCol = (Color)target;
            if (sCol == Color.FromArgb(0, 0, 0))
                return Color.FromArgb(0, 0, 0);

            if (sCol == Color.FromArgb(255, 255, 255))
                return Color.FromArgb(255, 255, 255);

            byte avArgb = GetAverageRGBValue(sCol);

            if (avArgb < 128)
            {
                return GetInterpolatedColor(Color.FromArgb(0, 0, 0), tCol, 1000 * avArgb / 128);
            }
            else
            {
                return GetInterpolatedColor(tCol, Color.FromArgb(255, 255, 255), 1000 * (avArgb - 128) / 128);
            }
        }

        /// <summary>
        /// Truncated integer mean of red, green and blue with alpha ignored; the sum is at most
        /// 765, so the quotient always fits a byte.
        /// </summary>
        public static byte GetAverageRGBValue(Color color)
        {
            return (byte)((color.R + color.G + color.B) / 3);
        }
        public static byte GetAverageRGBValue(Object colorObject)
        {
            Color color = (Color)colorObject;
            return (byte)((color.R + color.G + color.B) / 3);
        }

        /// <summary>
        /// Draws a bands in the passed in rectangle with the number of bands continually adding colors among the grandients
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="isVertical"></param>
        /// <param name="bandCount"></param>
        /// <param name="fromColor"></param>
        /// <param name="toColor"></param>
        public static void DrawGradientRectangle(Graphics g, RectangleF bounds, bool isVertical, int bandCount, Color fromColor, Color toColor)
        {
            // The first band uses fromColor, the last uses toColor, and band i in between uses
            // mills 1000 * i / (bandCount - 1), so band 2 of 5 gets 500. A single band is drawn in
            // fromColor.
            if (g == null || bandCount < 1)
            {
                Debug.Assert(false);
                return;
            }
            for (int i = 0; i < bandCount; i++)
            {
                Color gradient;
                if (i == 0)
                    gradient = fromColor;
                else if (i == bandCount - 1)
                    gradient = toColor;
                else
                    gradient = NetColor.GetInterpolatedColor(fromColor, toColor, 1000 * i / (bandCount - 1));

                RectangleF bandRect;
                // Band i starts at fraction i / bandCount of the bounds, spans size / bandCount
                // truncated to whole units, then grows by one so neighbouring bands overlap
                // instead of leaving truncation gaps. Example: Top 0, Height 100 and 4 bands put
                // band 1 from 25 to 51.
                if (isVertical)
                {
                    RectangleF d = bounds;
                    int totalbands = bandCount;
                    double dd = ((double)i / totalbands);
                    d = RectF.FromLTRB(d.Left, (int) ((bounds.Top + bounds.Height * dd)), d.Right, d.Bottom);
                    d = RectF.FromLTRB(d.Left, d.Top, d.Right, (int)(d.Top + bounds.Height / bandCount));
                    d = RectF.FromLTRB(d.Left, d.Top, d.Right, d.Bottom + 1);
                    bandRect = d;
                }
                else
                {
                    RectangleF d = bounds;
                    int totalbands = bandCount;
                    double dd = ((double)i / totalbands);
                    d = RectF.FromLTRB((int) ((bounds.Left + bounds.Width * dd)), d.Top, d.Right, d.Bottom);
                    d = RectF.FromLTRB(d.Left, d.Top, (int)(d.Left + bounds.Width / bandCount), d.Bottom);
                    d = RectF.FromLTRB(d.Left, d.Top, d.Right + 1, d.Bottom);
                    bandRect = d;
                }

                // GetBrush gets the shared BandBrush field by reference with the band color; the
                // brush taken from it is disposed after its single fill.
                GlobalFunctions.GetBrush(ref BandBrush, gradient);
                SolidBrush brush = BandBrush;

                g.FillRectangle(brush, new Rectangle((int)bandRect.Left, (int)bandRect.Top, (int)bandRect.Width, (int)bandRect.Height));

                brush.Dispose();
                brush = null;
            }
        }

        /// <summary>
        /// 将字符串换算为颜色值 example:#FF8000
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static System.Drawing.Color HexToColor(string hexString)
        {
            // Only "#RRGGBB" with exactly seven characters is read, and any other form returns
            // opaque white. "#FF8000" gives 255, 128, 0, and a pair holding a non-hex digit
            // becomes 0 through HexToInt.
            if (hexString.StartsWith("#") && hexString.Length == 7)
            {
                int red = HexToInt(hexString.Substring(1, 2));
                int green = HexToInt(hexString.Substring(3, 2));
                int blue = HexToInt(hexString.Substring(5, 2));
                return System.Drawing.Color.FromArgb(red, green, blue);
            }
            return System.Drawing.Color.White;
        }

        /// <summary>
        /// 得到颜色的十六进制
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string GetHexString(System.Drawing.Color color)
        {
            // Writes two uppercase hex digits per channel and omits alpha, so pure red gives
            // "#FF0000", the form HexToColor reads back.
            string hexColor = "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
            return hexColor;
        }

        /// <summary>
        /// 16----10
        /// </summary>
        /// <param name="hexstr"></param>
        /// <returns></returns>
        public static int HexToInt(string hexstr)
        {
            // Reads digits right to left and weights each by 16 to the power of its distance from
            // the end. Case is folded first; '0' has code 48, and 'A' minus 55 gives 10. Example:
            // "8F" is 15 * 1 + 8 * 16 = 143. Any other character makes the whole result 0, as does
            // an empty string.
            int intnum = 0;
            hexstr = hexstr.ToUpper();
            char[] charnum = hexstr.ToCharArray();
            for (int i = charnum.Length - 1; i >= 0; i--)
            {
                if (charnum[i] >= '0' && charnum[i] <= '9')
                {
                    intnum += (charnum[i] - 48) * ((int)Math.Pow(16, charnum.Length - 1 - i));
                }
                else if (charnum[i] >= 'A' && charnum[i] <= 'F')
                {
                    intnum += (charnum[i] - 55) * ((int)Math.Pow(16, charnum.Length - 1 - i));
                }
                else
                {
                    intnum = 0;
                    break;
                }
            }
            return intnum;
        }

        /// <summary>
        /// 10---16
        /// </summary>
        /// <param name="hexint"></param>
        /// <returns></returns>
        public static string IntToHex(int hexint)
        {
            // Emits digits from least significant upward, then reverses them. For 26, step 1 takes
            // 26 % 16 = 10, written 'A', and hexint drops to 16. Step 2 takes (16 % 256) / 16 = 1,
            // written '1'. Then 15 + 15 is not above 256, so the loop ends and "A1" reverses to
            // "1A"; zero yields "0".
            int i = 1, n;
            string Hex = "";
            while (hexint + 15 > Math.Pow(16, i - 1))
            {
                n = (int)(hexint % Math.Pow(16, i));
                n = (int)(n / Math.Pow(16, i - 1));
                if (n <= 9)
                {
                    Hex += (char)(n + 48);
                }
                else
                {
                    Hex += (char)(n + 55);
                }
                hexint -= n;
                i += 1;
            }
            return ReverseString(Hex);
        }

        public static string ReverseString(string inStr)//将字符串反转
        {
            string outStr = "";
            for (int i = inStr.Length - 1; i >= 0; i--)
            {
                outStr += inStr[i];
            }
            return outStr;
        }

        /// <summary>
        ///  10---16
        ///  length    位数   输出结果位数
        /// </summary>
        /// <param name="hexint"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string IntToHex(int hexint, int length)
        {
            // Left-pads with '0' up to length, so IntToHex(10, 2) gives "0A". A result already
            // that long or longer is returned uncut.
            string hex = IntToHex(hexint);
            string temp = "";
            if (hex.Length < length)
            {
                for (int j = 0; j < (length - hex.Length); j++)
                {
                    temp += "0";
                }
            }
            return temp + hex;
        }
    }
}
