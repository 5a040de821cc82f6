/*
 * Calls the native Get_MediaLength for a media file and returns its result divided by 1000, or 0
 * when the file is missing.
 */
using System.Runtime.InteropServices;
using System.IO;

namespace ControlsLib
{
    public class MediaFunctions
    {
        [DllImport("NativeTool.dll", CharSet = CharSet.Unicode)]
        private static extern int Get_MediaLength(
                       [MarshalAs(UnmanagedType.LPWStr)] string FileName);

        public static int GetMediaLength(string FileName)
        {
            // Integer division truncates, so 2500 gives 2.
            if (!File.Exists(FileName))
                return 0;
            else
                return Get_MediaLength(FileName) / 1000;
        }

    }
}
