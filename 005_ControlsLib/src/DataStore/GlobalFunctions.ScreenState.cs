using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DataStore
{
    /// <summary>
    /// The screen state the ControlsLib controls read: the LCD and dialog state that lets the page
    /// pass a touch to its controls, the pressed buttons, the screen model and the resource folder.
    /// </summary>
    public static partial class GlobalFunctions
    {
        /// <summary> 1 while the LCD is on; a page hit-tests its controls only then. </summary>
        public static int LCDStatus = 1;
        /// <summary> 1 while no dialog covers the page. </summary>
        public static int NoDialog = 1;
        public static bool BlockedByMsg = false;
        public static List<Control> PressedBtns = new List<Control>();
        public static int m_UI = 0;
        public static Rectangle m_ScreenBounds { get { return Screen.PrimaryScreen.Bounds; } }
        public static string ResourceFolder = Application.StartupPath + "\\Resource";
        public static bool IsDebug = false;
        public static string ChangeZoomMsg { get { return LanguageTool.LangFuncs.GetString("ChangeZoomMsg"); } }

        /// <summary> The page shown: the one ControlsLib.GlobalFunctions.ActivePage holds. </summary>
        public static ControlsLib.ScreenFm ActivePage { get { return ControlsLib.GlobalFunctions.ActivePage; } }
    }
}
