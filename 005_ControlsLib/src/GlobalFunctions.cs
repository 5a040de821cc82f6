/*
 * Shared static helpers and state for the control library. They keep caches of fonts, brushes and
 * pens that controls draw with, build the text and number entry dialogs, and hold registries of
 * combo boxes and trend boxes that are walked in bulk. They also look up tag names in DataStore's
 * tag table and turn them into indices, types and formatted values. Controls send tag writes
 * through CallSysFunc, which forwards to the SystemFunc hook, and reach their own optional members
 * by reflection, so a control without those members is skipped. GetNumFromDlg needs the NumDlg
 * that InitialGlobalObjects creates, and DisposeGlobalObjects frees the dialogs and every cached
 * drawing object at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using System.Windows.Forms.Design;
using System.Data;
using System.IO;
using DataStore;
using NetToolKit;
using LanguageTool;

namespace ControlsLib
{
    public partial class GlobalFunctions
    {
        #region For SmartDCS Only

        public enum TagTypes
        {
            None,
            Digital,
            Analog,
            String,
        }

        public enum DataLocations
        {
            InternalStorage,
            RemovableDisk,
        }

        #region Pen Recognition Areas

        public delegate void SystemFuncDelegate(string FuncName, object Param1, object Param2);
        /// <summary>
        /// Hook that CallSysFunc forwards to. While it is null, every call through CallSysFunc does
        /// nothing, including the tag writes from the text controls.
        /// </summary>
        public static SystemFuncDelegate SystemFunc = null;

        public List<TAlmList> AlmList;
        #endregion

        #endregion
        
        [DllImport("Coredll.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        public static bool ShutDownFlag = false;

        public static DataStore.DataStore MyDataStore = null;
        public static SetTextDlg TextDlg = null;
        public static NumericDlg NumDlg = null;
        public static UserDlg UserDlg = null;
        public static NewRecordDlg NewRecordDlg = null;
        public static TestDlgcs TestDlg;
        public static String CopyString = "";

        public static bool DesignMode = false;
        public static bool BeepEnabled = true;
        public static int BeepVolume = 10;
        public static ScreenFm ActivePage = null;
        public static ScreenFm ActivePopup = null;
        public static Form m_MainForm = null;
        public static AutoResetEvent DumpAlarmEvent = new AutoResetEvent(false);
        public static int AlmChangeFlg = 0;
        public static bool HitTest = false;
        public static Bitmap AlphaBmp = null;
        public static Bitmap RgnBmp = null;
        public static Bitmap BufBmp1 = null;
        public static Bitmap BufBmp2 = null;
        public static Bitmap BufBmp3 = null;
        public static Bitmap BufBmp4 = null;
        /// <summary>
        /// TagList and TagTypeList are parallel: UpdateTagList appends a tag's name and its type at
        /// the same index, and GetTagType reads the type at the index where the name was found.
        /// </summary>
        public static List<String> TagList = new List<string>();
        public static List<String> TagTypeList = new List<String>();
        public static List<String> DataLogList = new List<String>();
        public static bool LeftBtnDown = false;
        public static bool StopSound = true;

        public static bool OperateByUser = false;
        public static bool SkipDropDown = false;
        /// <summary>
        /// Registries walked by HideComboBoxList and the trend-box helpers below; those helpers
        /// only iterate them and never add or remove entries.
        /// </summary>
        public static List<ComboBox> Cmbs = new List<ComboBox>();
        public static List<RealtimeTrendBox> RTs = new List<RealtimeTrendBox>();
        public static List<HistoricalTrendBox> HTs = new List<HistoricalTrendBox>();
        public static RTData PR_RTData = null;

        /// <summary>
        /// The TextBox drawn as focused. ShowFocus replaces it and tells the previous one to hide
        /// its editor, and ShowText paints this control with white text on blue.
        /// </summary>
        public static TextBox FocusedControl = null;
        public static Button FocusedBtn = null;

        /// <summary>
        /// Caches filled by CreateGlobalFont, GetBrush and GetPen. Each entry is shared by every
        /// caller, so a caller must not dispose one; DisposeGlobalObjects disposes and clears them
        /// all.
        /// </summary>
        public static List<Font> GlobalFonts = new List<Font>();
        public static List<SolidBrush> GlobalBrushes = new List<SolidBrush>();
        public static List<Pen> GlobalPens = new List<Pen>();

        #region Global Method

        public static void InitCulture()
        {
        }

        #region Combo Box
        /// <summary>
        /// Calls ControlList on every registered combo box, with SkipDropDown cleared during the
        /// calls. The count is taken before the loop, so afterwards SkipDropDown is true exactly
        /// when at least one combo box was registered on entry: two registered boxes leave it true,
        /// none leaves it false.
        /// </summary>
        public static void HideComboBoxList(Control Cmb)
        {

            int OldCmbCount = GlobalFunctions.Cmbs.Count;
            GlobalFunctions.SkipDropDown = false;
            for (int i = 0; i < GlobalFunctions.Cmbs.Count; i++)
            {
                GlobalFunctions.Cmbs[i].ControlList();
            }

            GlobalFunctions.SkipDropDown = (OldCmbCount > 0);
        }
        #endregion

        #region RealtimeTrendBox And HistoricalTrendBox

        /// <summary>
        /// Only trend boxes whose TagSrcList is still empty fetch their tag sources, so a repeated
        /// call does not refetch for boxes already filled.
        /// </summary>
        public static void InitRealtimeTrendBoxes()
        {
            for (int i = 0; i < GlobalFunctions.RTs.Count; i++)
            {
                if (GlobalFunctions.RTs[i].TagSrcList.Count == 0)
                    GlobalFunctions.RTs[i].GetTagSourceLst();
            }
        }

        /// <summary>
        /// Each realtime trend box is asked in registration order; with no registered boxes this
        /// and the two helpers below do nothing.
        /// </summary>
        public static void GetRealtimeTempData()
        {
            for (int i = 0; i < GlobalFunctions.RTs.Count; i++)
                GlobalFunctions.RTs[i].GetTempData();
        }

        public static void ClearRealtimeTempData()
        {
            for (int i = 0; i < GlobalFunctions.RTs.Count; i++)
                GlobalFunctions.RTs[i].ClearTempData();
        }

        public static void ClearAllHistoricalTrendBox()
        {
            for (int i = 0; i < GlobalFunctions.HTs.Count; i++)
                GlobalFunctions.HTs[i].ClearBuf();
        }

        #endregion

        #region Create and Destroy Global Object

        /// <summary>
        /// Builds the back buffer, and builds the numeric dialog only once, so a second call keeps
        /// the existing NumDlg. The text dialog is built here only when not on PR20 and only on the
        /// platform whose type string matches; anywhere else TextBox.GetTextFromDlg creates it on
        /// first use.
        /// </summary>
        public static void InitialGlobalObjects()
        {
            AlphaContainer.CreateBackBuffer();

            //Initial NumericDlg
            if (NumDlg == null)
                NumDlg = new NumericDlg();

            //Initial SetTextDlg if it's not PR platforms
            if (DataStore.GlobalFunctions.IsPR20 == false && GetPlatformType() == "SMDKV210")
            {
                if ((TextDlg == null) && (DataStore.GlobalFunctions.IsPR20 == false))
                    TextDlg = new SetTextDlg();
            }

        }

        /// <summary>
        /// Disposes the dialogs and, through the three Dispose helpers, every cached font, brush
        /// and pen. Any control still holding one of those objects is left holding a disposed
        /// object.
        /// </summary>
        public static void DisposeGlobalObjects()
        {
            AlphaContainer.DisposeBackBuffer();

            if (TextDlg != null)
                TextDlg.Dispose();

            if (NumDlg != null)
                NumDlg.Dispose();

            BcBase.DisposeClickTypes();
            DisposeGlobalFonts();
            DisposeBrushes();
            DisposePens();
        }
        #endregion

        #region Font Management

        /// <summary>
        /// Searches the cache linearly for a font with the same name, size and style, comparing the
        /// int size with Font.Size. A repeated request for the same face at size 12 Bold returns
        /// the first instance rather than a new one. A miss creates the font and adds it to the
        /// cache, where it stays until DisposeGlobalFonts.
        /// </summary>
        public static Font CreateGlobalFont(String name, int size, FontStyle style)
        {
            Font F = null;
            for (int i = 0; i < GlobalFonts.Count; i++)
            {
                if ((GlobalFonts[i].Name == name &&
                     GlobalFonts[i].Size == size) &&
                     GlobalFonts[i].Style == style)
                {
                    F = GlobalFonts[i];
                    break;
                }
            }
            if (F == null)
            {
                F = new Font(name, size, style);
                GlobalFunctions.GlobalFonts.Add(F);
            }

            return F;
        }

        /// <summary>
        /// Disposes every cached font and empties the list, so the next CreateGlobalFont builds
        /// fresh instances.
        /// </summary>
        public static void DisposeGlobalFonts()
        {
            for (int i = 0; i < GlobalFonts.Count; i++)
                GlobalFonts[i].Dispose();
            GlobalFonts.Clear();
        }
        #endregion

        #region Brushes

        /// <summary>
        /// Returns the cached brush whose Color equals Clr, or creates and caches one on a miss.
        /// The brush is shared, so the caller must not dispose it.
        /// </summary>
        public static SolidBrush GetBrush(Color Clr)
        {
            SolidBrush Brush = null;
            for (int i = 0; i < GlobalBrushes.Count; i++)
            {
                if (GlobalBrushes[i].Color == Clr)
                {
                    Brush = GlobalBrushes[i];
                    break;
                }
            }
            if (Brush == null)
            {
                Brush = new SolidBrush(Clr);
                GlobalBrushes.Add(Brush);
            }

            return Brush;
        }

        public static void DisposeBrushes()
        {
            for (int i = 0; i < GlobalBrushes.Count; i++)
                GlobalBrushes[i].Dispose();
            GlobalBrushes.Clear();
        }

        #endregion

        #region Pens

        /// <summary>
        /// Shorthand for a solid pen. It shares the cache with the dashed overload, so GetPen(c, 1)
        /// and GetPen(c, 1, Solid) return the same instance.
        /// </summary>
        public static Pen GetPen(Color Clr, float LineWidth)
        {
            Pen P = GetPen(Clr, LineWidth, BcDrawingBase.MyDashStyle.Solid);

            return P;
        }

        /// <summary>
        /// A cache hit needs equal color, width and dash style, with the styles compared as
        /// integers. The new pen's DashStyle is the numeric cast of Style, so MyDashStyle maps to
        /// DashStyle by number, the same numbers the lookup compares.
        /// </summary>
        public static Pen GetPen(Color Clr, float LineWidth, BcDrawingBase.MyDashStyle Style)
        {
            Pen Pn = null;
            for (int i = 0; i < GlobalPens.Count; i++)
            {
                if ((GlobalPens[i].Color == Clr && GlobalPens[i].Width == LineWidth)
                    && (int)GlobalPens[i].DashStyle == (int)Style)
                {
                    Pn = GlobalPens[i];
                    break;
                }
            }
            if (Pn == null)
            {
                Pn = new Pen(Clr, LineWidth);
                Pn.DashStyle = (System.Drawing.Drawing2D.DashStyle)Style;
                GlobalPens.Add(Pn);
            }

            return Pn;
        }

        public static void DisposePens()
        {
            for (int i = 0; i < GlobalPens.Count; i++)
                GlobalPens[i].Dispose();
            GlobalPens.Clear();
        }
        #endregion

        #region GDI
        /// <summary>
        /// Creates a Graphics for Ctrl only when g is null, so repeated calls within one routine
        /// reuse it. Whoever passed the reference owns the created object and must dispose it.
        /// </summary>
        public static void GetGraphics(ref Graphics g, Control Ctrl)
        {
            if (g == null)
                g = Ctrl.CreateGraphics();
        }
        #endregion

        #region UI Functions
        /// <summary>
        /// Guard for GetNumFromDlg: while the dialog is open, a nested call returns Text unchanged
        /// instead of showing the dialog again.
        /// </summary>
        private static bool IsModal = false;
        /// <summary>
        /// Shows the shared numeric dialog seeded with Text and returns its result on OK, or Text
        /// unchanged on any other result. NumDlg must already exist, which InitialGlobalObjects
        /// arranges.
        /// </summary>
        public static String GetNumFromDlg(String Text)
        {
            if (IsModal) return Text;

            IsModal = true;
            NumDlg.First = true;
            NumDlg.Result = Text;
            if (NumDlg.ShowDialog() == DialogResult.OK)
                Text = NumDlg.Result;
            IsModal = false;

            return Text;
        }
        #endregion

        #region File Management


        public static String GetFilePath(DataLocations DataLocation)
        {
            return DataStore.GlobalFunctions.DataStorePath;
        }

        /// <summary>
        /// Set position of form to Center
        /// </summary>
        /// <param name="fm">the form to be located.</param>
        public static void CenterWindow(Form fm)
        {
            GlobalFunctions.CenterWindow(fm, TextAlignment.MiddleCenter);
        }
        /// <summary>
        /// Set position of form according to alignment
        /// </summary>
        /// <param name="fm">the form to be located.</param>
        /// <param name="Align">the alignment.</param>
        public static void CenterWindow(Form fm, TextAlignment Align)
        {
            // The form is first shrunk to fit the main form's bounds, then placed by Align. With
            // main bounds 480x800 at the origin and a 300x200 form, MiddleCenter gives x 90 and y
            // 300, and BottomRight gives x 180 and y 600. m_MainForm must be set before any call.
            Rectangle r = m_MainForm.Bounds;
            if (fm.Width > r.Width)
                fm.Width = r.Width;
            if (fm.Height > r.Height)
                fm.Height = r.Height;

            // On a 480x800 main form, a text dialog is set to height 800.
            if (fm is SetTextDlg && r.Size == new Size(480, 800))
            {
                if (fm.Height != 800)
                    fm.Height = 800;
            }

            int x = 0; int y = 0;
            if (Align == TextAlignment.TopCenter ||
                Align == TextAlignment.MiddleCenter || Align == TextAlignment.BottomCenter)
                x = (r.Width - fm.Width) / 2;

            if (Align == TextAlignment.TopLeft ||
                Align == TextAlignment.MiddleLeft || Align == TextAlignment.BottomLeft)
                x = r.Left;

            if (Align == TextAlignment.TopRight ||
                Align == TextAlignment.MiddleRight || Align == TextAlignment.BottomRight)
                x = r.Right - fm.Width;

            if (Align == TextAlignment.MiddleCenter || Align == TextAlignment.MiddleLeft ||
                Align == TextAlignment.MiddleRight)
                y = (r.Height - fm.Height) / 2;

            if (Align == TextAlignment.TopLeft || Align == TextAlignment.TopCenter ||
                Align == TextAlignment.TopRight)
                y = r.Top;

            if (Align == TextAlignment.BottomCenter || Align == TextAlignment.BottomLeft ||
                Align == TextAlignment.BottomRight)
                y = r.Bottom - fm.Height;

            // Left and Top are assigned only when they differ from the computed position.
            if (fm.Left != x)
                fm.Left = x;

            if (fm.Top != y)
                fm.Top = y;
        }
        #endregion


        /// <summary>
        /// Appends one name and one type string per DataStore tag without clearing either list. The
        /// lists must start empty for index i to mean Tags[i], and a second call on the same lists
        /// duplicates every entry.
        /// </summary>
        public static void UpdateTagList(List<String> TagList, List<String> TagTypeList)
        {
            TagData[] Tags = DataStore.GlobalFunctions.Tags;
            for (int i = 0; i < Tags.Length; i++)
            {
                TagList.Add(Tags[i].m_Name);
                TagTypeList.Add(
                    DataStore.GlobalFunctions.GetTagType(Tags[i].m_Type));
            }
        }

        /// <summary>
        /// Outside design mode every name passes. In design mode only names already in TagList
        /// pass, so a name checked before UpdateTagList has filled TagList is rejected.
        /// </summary>
        public static bool IsValidName(string Name, bool DesignMode)
        {
            //If in design mode, only accept valid tag name
            if (DesignMode)
            {
                if (GlobalFunctions.TagList.IndexOf(Name) >= 0)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Bind everything
        /// </summary>
        /// <param name="TagSrcLst"></param>
        /// <param name="Initial">Just Bind variables on creation</param>
        public static void BindTagSource(List<BindData> TagSrcLst, bool Initial)
        {
            // Empty sources are skipped. On an initial pass only sources whose GetBindingType is 1
            // are marked bindable, and that includes names not found in TagDictionary. A pass with
            // Initial false marks every non-empty source, and nothing here clears m_Bindable.
            for (int i = 0; i < TagSrcLst.Count; i++)
            {
                if (TagSrcLst[i].m_TagSource != "")
                {
                    //Initial == true and this tag source need to bind everytime
                    if (Initial && GetBindingType(TagSrcLst[i].m_TagSource) != 1)
                        continue;

                    TagSrcLst[i].m_Bindable = true;
                }
            }
        }

        /// <summary>
        /// Call Func InitTagSrcList()
        /// </summary>
        /// <param name="Ctrl"></param>
        public static void CtrlInitTagSrcLst(Control Ctrl)
        {
            // Reflection lets any control take part: a control type with a public InitTagSrcList
            // has it invoked without arguments, and a control without one is skipped.
            MethodInfo Method = Ctrl.GetType().GetMethod("InitTagSrcList");
            if (Method != null)
                Method.Invoke(Ctrl, null);
        }

        public static void CtrlBindTag(Control Ctrl, bool Initial)
        {
            // Same pattern for BindTagSource, passing Initial as the single argument; if the
            // control's BindTagSource takes other parameters, Invoke throws.
            MethodInfo Method = Ctrl.GetType().GetMethod("BindTagSource");
            if (Method != null)
                Method.Invoke(Ctrl, new object[] { Initial });
        }
        /// <summary>
        /// Returns 2 for an empty source, the tag's m_Scan value for a name found in TagDictionary,
        /// and 1 for a name not found there.
        /// </summary>
        public static int GetBindingType(String TagSource)
        {
            int Idx;
            if (TagSource == "")
                return 2;

            Idx = DataStore.GlobalFunctions.TagDictionary.IndexOf(TagSource);
            if (Idx >= 0)
                return DataStore.GlobalFunctions.Tags[Idx].m_Scan;
            else
                return 1;
        }

        /// <summary>
        /// Ctrl is not consulted. A negative index gives null. A tag whose m_Type is 11 gives its
        /// ValueString and any other tag gives its boxed ValueDouble, so a caller that casts the
        /// result to double needs a tag of another type.
        /// </summary>
        public static object GetBindingValues(Control Ctrl, int TagIdx)
        {
            if (TagIdx >= 0)
            {
                if (DataStore.GlobalFunctions.Tags[TagIdx].m_Type == 11)
                    return DataStore.GlobalFunctions.Tags[TagIdx].ValueString;
                else
                    return DataStore.GlobalFunctions.Tags[TagIdx].ValueDouble;
            }
            else
                return null;
        }

        /// <summary>
        /// Reads a public property named BindingSrc from the main form by reflection; with no main
        /// form or no such property, the result is null.
        /// </summary>
        public static object GetBindingValues(String BindingSrc)
        {
            Form MyForm = m_MainForm;
            if (MyForm == null)
                return null;

            PropertyInfo MyPro = MyForm.GetType().GetProperty(BindingSrc);

            if (MyPro != null)
            {
                return MyPro.GetValue(MyForm, null);
            }
            else
                return null;
        }

        /// <summary>
        /// Ctrl is not forwarded; only the function name and the two parameters reach the
        /// SystemFunc hook.
        /// </summary>
        public static void CallSysFunc(Control Ctrl, String FuncName, object Param1, object Param2)
        {
            if (GlobalFunctions.SystemFunc != null)
                GlobalFunctions.SystemFunc(FuncName, Param1, Param2);
        }
        /// <summary>
        /// Ctrl's Parent must be a ScreenFm: any other parent type fails the cast, and a null
        /// parent fails on FormControls. Returns the first control in FormControls with that name,
        /// or null.
        /// </summary>
        public static object GetTarget(Control Ctrl, String Name)
        {
            ScreenFm frm = (ScreenFm)(Ctrl.Parent);
            foreach (Control c in frm.FormControls)
            {
                if (c.Name == Name)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Starts from an empty list, so a control without a StringList property yields an empty
        /// list. A property whose value is not a List&lt;string&gt; yields null through the as
        /// cast.
        /// </summary>
        public static List<string> GetStringList(Control Ctrl)
        {
            List<String> StringList = new List<String>();
            PropertyInfo MyPro = Ctrl.GetType().GetProperty("StringList");
            if (MyPro != null)
                StringList = MyPro.GetValue(Ctrl, null) as List<string>;

            return StringList;
        }

        /// <summary>
        /// Invokes the control's public UpdateStrings with StrLst if it has one; otherwise nothing
        /// happens.
        /// </summary>
        public static void UpdateStrings(Control Ctrl, List<String> StrLst)
        {
            MethodInfo MyPro = Ctrl.GetType().GetMethod("UpdateStrings");
            if (MyPro != null)
                MyPro.Invoke(Ctrl, new object[] { StrLst });
        }

        /// <summary>
        /// Accepts only digits, '-' and '.'. So "-3.5", ".5" and "7." pass, while "+5" and "1e3"
        /// fail in the loop, even though IsNumber accepts "+5".
        /// </summary>
        public static bool IsNumber_Runtime(string value)
        {
            //check trailing  '-'
            if (value == "" || value == "." || value == null)
                return false;

            // A '-' anywhere other than the first character rejects the string, so "1-2" fails.
            // A lone '-' or more than one dot, such as "1..2", is rejected as well.
            if (value.LastIndexOf('-') > 0 || value == "-." || value == "+" || value == "-"
                || value.IndexOf('.') != value.LastIndexOf('.'))
                return false;


            char[] temp = value.ToCharArray();

            for (int i = 0; i < temp.Length; i++)
            {
                if (!char.IsDigit(temp[i]))
                {
                    if (temp[i] == '-' || temp[i] == '.')
                        continue;
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// value must not be null. The pattern takes an optional sign, digits, an optional dot and
        /// digits, so "+5", "-.5" and "12." pass while "1.2.3", "1e3" and " 5" fail. The lone ".",
        /// "-", "-." and "+" are rejected before the pattern runs.
        /// </summary>
        public static bool IsNumber(string value)
        {
            if (value == "")
                return false;

            if (value.Length == 1 && value == "." || value == "-" || value == "-." || value == "+")
                return false;

            return System.Text.RegularExpressions.Regex.IsMatch(value, @"^[+-]?[0123456789]*[.]?[0123456789]*$");
        }
        /// <summary>
        /// Text that IsNumber_Runtime rejects comes back as it is, for example "abc" or "+5".
        /// Numeric text is parsed and formatted by the double overload.
        /// </summary>
        public static string GetTrendValue(string value, int Dec, bool rounding, bool Hex)
        {
            string MyValue = value;

            if (IsNumber_Runtime(value))
                MyValue = GetTrendValue(double.Parse(value), Dec, rounding, Hex);

            return MyValue;
        }

        public static string GetTrendValue(double value, int Dec, bool rounding)
        {
            return GetTrendValue(value, Dec, rounding, false);
        }

        /// <summary>
        /// Sentinels are checked first: NULL_DATA gives an empty string and ERROR_DATA gives
        /// "Comm.Error". Otherwise, with Dec 2, 2.678 gives "2.68" when rounding and "2.67" when
        /// not, because Truncate drops the extra digits before F2 formatting. Hex converts to int
        /// first, so 255.9 gives "FF".
        /// </summary>
        public static string GetTrendValue(double value, int Dec, bool rounding, bool Hex)
        {
            string ReturnValue = "";
            if (value == DataStore.GlobalFunctions.NULL_DATA)
                ReturnValue = "";
            else if (value == DataStore.GlobalFunctions.ERROR_DATA)
                ReturnValue = "Comm.Error";
            else
            {
                if (!rounding)
                    value = Truncate(value, Dec);
                if (Hex)
                    ReturnValue = ((int)value).ToString("X");
                else
                    ReturnValue = value.ToString("F" + Dec.ToString());
            }
            return ReturnValue;
        }

        /// <summary>
        /// Draws a dotted border only when Focused. Each loop pass advances three pixels (the inner
        /// i++ plus the step of 2) and draws a two-pixel segment, so on a width of 7 the segments
        /// start at offsets 0, 3 and 6. The first loop draws the top and bottom edges and the
        /// second the left and right, all with one cached pen.
        /// </summary>
        public static void DrawSelection(Graphics g, Rectangle rcSel, Color BackColor, bool Focused)
        {
            if (!Focused) return;

            Color SelClr; //Selection color
            Pen MyPen;
            int StartX, StartY;
            Point Pt;

            SelClr = Color.FromArgb(~BackColor.ToArgb() & 0x00FFFFFF); ;
            MyPen = GetPen(Color.DarkSlateGray, 1);

            StartX = rcSel.Left; StartY = rcSel.Top;
            for (int i = 0; i < rcSel.Width; i += 2)
            {
                Pt = new Point(StartX + i, rcSel.Top);
                g.DrawLine(MyPen, Pt.X, Pt.Y, Pt.X + 1, Pt.Y);

                Pt = new Point(StartX + i, rcSel.Bottom);
                g.DrawLine(MyPen, Pt.X, Pt.Y, Pt.X + 1, Pt.Y);

                i++;
            }
            for (int i = 0; i < rcSel.Height; i += 2)
            {
                Pt = new Point(rcSel.Left, StartY + i);
                g.DrawLine(MyPen, Pt.X, Pt.Y, Pt.X, Pt.Y + 1);

                Pt = new Point(rcSel.Right, StartY + i);
                g.DrawLine(MyPen, Pt.X, Pt.Y, Pt.X, Pt.Y + 1);
                i++;
            }

        }
        /// <summary>
        /// Draws a sunken two-pixel border on rc, including its right and bottom edges, so callers
        /// pass Width - 1 and Height - 1 to stay inside the control. The pens come from the cache
        /// and are not disposed here.
        /// </summary>
        public static void Draw3DFrame(Graphics g, Rectangle rc)
        {
            //draw dark gray line on top and left
            g.DrawLine(GetPen(SystemColors.ControlDark, 1), rc.Left, rc.Top, rc.Right, rc.Top);
            g.DrawLine(GetPen(SystemColors.ControlDark, 1), rc.Left, rc.Top, rc.Left, rc.Bottom);

            //draw gray line on top and left
            g.DrawLine(GetPen(SystemColors.ControlDarkDark, 1), rc.Left + 1, rc.Top + 1, rc.Right, rc.Top + 1);
            g.DrawLine(GetPen(SystemColors.ControlDarkDark, 1), rc.Left + 1, rc.Top + 1, rc.Left + 1, rc.Bottom);

            //draw white line on bottom and right
            g.DrawLine(GetPen(Color.White, 1), rc.Left, rc.Bottom, rc.Right, rc.Bottom);
            g.DrawLine(GetPen(Color.White, 1), rc.Right, rc.Top, rc.Right, rc.Bottom);

            //From inside, 3d effect.
            //draw light gray line on bottom and right
            g.DrawLine(GetPen(Color.LightGray, 1), rc.Left + 1, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
            g.DrawLine(GetPen(Color.LightGray, 1), rc.Right - 1, rc.Top + 1, rc.Right - 1, rc.Bottom - 1);
        }

        /// <summary>
        /// Reads the whole file into a byte array; FileMode.Open makes a missing file throw.
        /// </summary>
        public static byte[] LoadRegion(String filename)
        {
            Stream Str = File.Open(filename, FileMode.Open);
            byte[] Buf = new byte[Str.Length];
            Str.Read(Buf, 0, (int)Str.Length);
            Str.Close();
            return Buf;
        }




        /// <summary>
        /// Looks the name up in TagAliasLst when Alias is set and in TagList otherwise, then reads
        /// TagTypeList at that index. Aliases line up because UpdateTagNames and UpdateTagList both
        /// fill their lists in Tags order. An unknown or empty name gives None. The stored type
        /// text must match a TagTypes name exactly, case included, or Enum.Parse throws.
        /// </summary>
        public static TagTypes GetTagType(String TagName, bool Alias)
        {
            String TagType = "";
            int Idx = -1;
            if (TagName == "" || TagName == null) return TagTypes.None;

            if (Alias)
                Idx = DataStore.GlobalFunctions.TagAliasLst.IndexOf(TagName);
            else
                Idx = GlobalFunctions.TagList.IndexOf(TagName);

            if (Idx >= 0)
                TagType = GlobalFunctions.TagTypeList[Idx];

            if (TagType == "")
                return TagTypes.None;

            return (TagTypes)Enum.Parse(typeof(TagTypes), TagType, false);
        }

        public static String GetTagValue(TagTypes TagType, int Dec, object value, bool rounding)
        {
            return GetTagValue(TagType, Dec, value, rounding, false);
        }

        /// <summary>
        /// Digital and Analog values must be boxed doubles, since they are unboxed, and ERROR_DATA
        /// becomes "Comm.Error" for either. Digital and String use ToString, so a digital 1.0 shows
        /// "1". Analog is truncated when rounding is off, then shown in hex or with Dec decimals.
        /// None gives an empty string.
        /// </summary>
        public static String GetTagValue(TagTypes TagType, int Dec, object value, bool rounding, bool Hex)
        {
            String Ret = "";
            switch (TagType)
            {
                case TagTypes.Digital:
                case TagTypes.Analog:
                    if ((double)value == DataStore.GlobalFunctions.ERROR_DATA)
                        return "Comm.Error";
                    break;
            }

            switch (TagType)
            {
                case TagTypes.Digital:
                case TagTypes.String:
                    Ret = value.ToString();
                    break;
                case TagTypes.Analog:
                    if (!rounding)
                        value = Truncate((double)value, Dec);

                    if (Hex)
                        Ret = ((Int32)(double)value).ToString("X");
                    else
                        Ret = double.Parse(value.ToString()).ToString("F" + Dec.ToString());
                    break;
            }

            return Ret;
        }

        /// <summary>
        /// Scales by 10^Dec and cuts the fraction with an Int64 cast, which rounds toward zero:
        /// -2.678 with Dec 2 becomes -267.8, then -267, then -2.67. With Dec 0 there is no
        /// snapping, so 2.9 gives 2.
        /// </summary>
        public static double Truncate(double value, int Dec)
        {
            double pow = Math.Pow(10, Dec);

            value = value * pow;
            // A scaled value within floating-point error of a whole number, of either sign, is
            // that number. For example, 0.29 with Dec 2 scales to 28.999999999999996, which gives
            // 29 and then 0.29 instead of 0.28, while 0.99 with Dec 1 scales to 9.9 and gives 0.9.
            if (Dec > 0 && Math.Abs(value - Math.Round(value)) <= Math.Max(1, Math.Abs(value)) * 1E-13)
                value = Math.Round(value);
            else
                value = (Int64)value;

            value = value / pow;

            return value;
        }



        /// <summary>
        /// Rebuilds TagDictionary and TagAliasLst from Tags in order, so index i in either list is
        /// Tags[i]; UpdateTagName and GetTagIndex rely on that alignment.
        /// </summary>
        public static void UpdateTagNames()
        {
            DataStore.GlobalFunctions.TagDictionary.Clear();
            DataStore.GlobalFunctions.TagAliasLst.Clear();
            for (int i = 0; i < DataStore.GlobalFunctions.Tags.Length; i++)
            {
                DataStore.GlobalFunctions.TagDictionary.Add(DataStore.GlobalFunctions.Tags[i].m_Name);
                DataStore.GlobalFunctions.TagAliasLst.Add(DataStore.GlobalFunctions.Tags[i].m_Alias);
            }
        }

        /// <summary>
        /// A tag renamed from Old to New: its entries in TagAliasLst and TagDictionary take New;
        /// its default name in DefaultTagDic stays, so what is bound to the tag still finds it.
        /// </summary>
        public static void UpdateTagName(string Old, string New)
        {
            // Old is looked up in TagAliasLst, and that index is written in both lists. An Old
            // that is not in the alias list gives -1, and the indexer throws.
            if (Old == New) return;
            int idx = DataStore.GlobalFunctions.TagAliasLst.IndexOf(Old);
            DataStore.GlobalFunctions.TagAliasLst[idx] = New;
            DataStore.GlobalFunctions.TagDictionary[idx] = New;
        }

        /// <summary>
        /// _default: TagName is a default name (DefaultTagDic), which bindings and math
        /// expressions use; otherwise a current name (TagDictionary).
        /// </summary>
        public static int GetTagIndex(string TagName, bool _default)
        {
            // An empty name gives -1 without searching, and a name absent from the chosen list
            // also gives -1.
            if (TagName == "")
                return -1;
            else if (_default)
                return DataStore.GlobalFunctions.DefaultTagDic.IndexOf(TagName);
            else
                return DataStore.GlobalFunctions.TagDictionary.IndexOf(TagName);
        }

        /// <summary>
        /// Defaults to DefaultTagDic, so callers such as CheckSecurityLevel and TextBox.WriteTag
        /// look tags up by their default names.
        /// </summary>
        public static int GetTagIndex(string TagName)
        {
            return GetTagIndex(TagName, true);
        }

        /// <summary>
        /// Sends each character of Str to the control's window as a WM_CHAR message, one call per
        /// character in order, then focuses the control.
        /// </summary>
        public static void KeyInString(Control Ctrl, string Str)
        {
            int WM_CHAR = 0x0102;

            for (int i = 0; i < Str.Length; i++)
                SendMessage(Ctrl.Handle.ToInt32(), WM_CHAR, Str.ToCharArray()[i], 0);

            Ctrl.Focus();
        }

        #region SmartDCS PR-20 Utilities Support

        public static DialogResult ShowMsg(string Msg, string Title, MessageBoxButtons MsgBtn)
        {
            return DataStore.GlobalFunctions.ShowMsg(Msg, Title, MsgBtn);
        }

        public static bool CheckKeyPro(String Product)
        {
            return true;
        }

        private static uint SPI_GETPLATFORMTYPE = 257; //0x101   

        //<summary> 
        //Retrieves or sets the value of one of the system-wide parameters.  
        //</summary> 
        //<param name="uiAction">System-wide parameter to be retrieved or set.</param> 
        //<param name="uiparam">A parameter whose usage and format depends on the system parameter being queried or set.  
        //If not otherwise indicated, you must specify zero for this parameter.</param>  
        //<param name="pvParam">A parameter whose usage and format depends on the system parameter being queried or set.  
        //If not otherwise indicated, you must specify NULL for this parameter.</param> 
        //<param name="fWinIni">If a system parameter is being set, specifies whether the user profile is to be updated,  
        //and if so, whether the WM_SETTINGCHANGE message  is to be broadcast to all top-level windows to notify them of the change.  
        //This parameter can be zero if you do not want to update the user profile and you do not want to broadcast the WM_SETTINGCHANGE message.  
        //</param> 
        //<returns>Nonzero if the function succeeds, and zero if the function fails.</returns>                  
        [DllImport("coredll.dll")]        
        private static extern bool SystemParametersInfo( 
        uint uiAction, 
        uint uiParam, 
        StringBuilder pvParam, 
        uint fWinIni); 
        
        /// <summary>
    /// this API not support to Smart DCS PR20 and PR20SmartVu,       
    /// </summary>
        public static string PlatFormType = "";
        /// <summary>
        /// Queries the platform type once and caches it in PlatFormType. The return value of
        /// SystemParametersInfo is not checked, and if the buffer stays empty the cache stays
        /// empty, so the next call queries again.
        /// </summary>
        public static String GetPlatformType()
        {
            if (GlobalFunctions.PlatFormType != "") return GlobalFunctions.PlatFormType;

            StringBuilder stringBuilder = new StringBuilder(200); 
            SystemParametersInfo(SPI_GETPLATFORMTYPE, 200, stringBuilder, 0);
            GlobalFunctions.PlatFormType = stringBuilder.ToString();
            return GlobalFunctions.PlatFormType;
        }
         

        /// <summary>
        /// A control with no page parent is always allowed. Otherwise the tag with the default name
        /// CurrentSecurityLevel is compared with the control's int SecurityLevel property, taken as
        /// 0 if it has none. Current 3 against required 3 passes; current 2 against 3 fails and
        /// shows the SecurityLevelMsg text. That tag must exist and be numeric, since its value is
        /// unboxed as a double.
        /// </summary>
        public static bool CheckSecurityLevel(Control Ctrl)
        {
            bool Allow = false;
            ScreenFm ParentPage = GlobalClass.GetPageParent(Ctrl);
            if (ParentPage == null)
                return true;

            {
                Form Fm = ParentPage.ParentFm;
                int TagIdx = GetTagIndex("CurrentSecurityLevel");
                int CurrentSecurityLevel = (int)(double)GetBindingValues(Ctrl, TagIdx);
                int SecurityLevel = 0;
                PropertyInfo MyPro = Ctrl.GetType().GetProperty("SecurityLevel");
                if (MyPro != null)
                    SecurityLevel = (int)MyPro.GetValue(Ctrl, null);

                Allow = false;
                if (CurrentSecurityLevel >= SecurityLevel)
                    Allow = true;
                else
                {
                    Allow = false;
                    GlobalFunctions.ShowMsg(LangFuncs.GetString("SecurityLevelMsg"), "", MessageBoxButtons.OK);
                }

            }

            return Allow;
        }
        #endregion
        #endregion
    }
}
