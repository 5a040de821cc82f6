/*
 * Holds the recorder's shared configuration state and the routines that build it and fill it with
 * defaults. ConstructTagCfg starts the set-up: it calls GetModelData, which picks the model from
 * the screen width and sets the per-model counts and tag-index blocks. It then calls GetIOData,
 * which builds the channel tables, and links slices of the shared Tags and Alarms arrays into
 * per-channel config objects. LoadDefaultCfg then writes default values into those objects, the
 * display pages and pens, and, on request, the instrument and user settings. Everything is static,
 * so ConstructTagCfg must run before LoadDefaultCfg, the job helpers or DoJob touch TagCfg, DOCfg
 * or TimerCfg.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Data;
using System.Diagnostics;
using DataStore;
using Microsoft.WindowsCE.Forms;
using ControlsLib;
using ListBox = System.Windows.Forms.ListBox;

namespace PR20_Lib
{
    /// <summary>
    /// Every member is static. Other screens read the arrays and counts directly, so changing a
    /// count or a layout here changes what every caller indexes.
    /// </summary>
    public class PR20_Global
    {
        /// <summary>
        /// The enum starts at No = 0, so each event kind is its position in this list: H is 1 and
        /// Error is 7.
        /// </summary>
        public enum EventTypes {No=0, H, L, HH, LL, Dev_P, Dev_N, Error};
        public const int    PR20 = 20;
        public const int    PR48 = 48;
        public const int    PR06 = 6;
        /// <summary>
        /// M_1_Deg is M_PI / 180, the number of radians in one degree.
        /// </summary>
        public const Double M_PI = 3.14159265358979323846;
        public const Double M_1_Deg = 0.0174532925199433;
        /// <summary>
        /// The time spans are counted in 100-ns ticks. ONE_SEC is 10,000,000 and ONE_MSEC is
        /// 10,000. ONE_MONTH is 30 days: 30 × 864,000,000,000.
        /// </summary>
        public const UInt64 ONE_MONTH = 25920000000000;
        public const UInt64 ONE_WEEK = 6048000000000;
        public const UInt64 ONE__DAY = 864000000000;
        public const UInt64 ONE_HOUR = 36000000000;
        public const UInt64 ONE_SEC = 10000000;
        public const UInt64 ONE_MIN = 600000000;
        public const UInt64 _100MSEC = 1000000;
        public const Int32  ONE_MSEC = 10000;
        public const Int32  MAX_NAME_LEN = 18;
        public const Int32  MAX_UNIT_LEN = 8;
        public const Int32  MAX_DESC_LEN = 36;
        public const Int32  MAX_MSG_LEN = 40;
        public const Int32  MAX_IP_LEN = 15;
        public const Int32  MAX_WEBADDR_LEN = 50;
        public const Int32  MAX_INSTRU_NAME_LEN = 9;
        public const Int32  MAX_TRANSFORM = 64;
        public const Int32  MAX_PHONENUMBER = 18;
        /// <summary>
        /// NULL_DATA marks a value that has no data. ERROR_DATA marks a failed value, and
        /// LoadDefaultCfg writes this same number (1.7E+308) as the setpoint of error alarms.
        /// </summary>
        public const Double NULL_DATA = 1E+14;
        public const Double ERROR_DATA = 1.7E+308;
        /// <summary>
        /// These are the error marks for narrower storage: about the largest 4-byte float, and
        /// 32767, the largest Int16.
        /// </summary>
        public const Double ERROR_DATA_4B = 3.4E+038;
        public const Double ERROR_DATA_2B = 32767.0;
        /// <summary>
        /// Setpoint of an Error (failure) event, which has no real setpoint: the ERROR_DATA mark.
        /// </summary>
        public const Double m_DisValue = ERROR_DATA;
        //Display mode
        public const Int32 MD_DISABLE = 0;
        /// <summary>
        /// These display-mode numbers are stored in Displays[i].m_Mode. LoadDefaultCfg gives
        /// MD_TREND to pages that have pens, MD_DISABLE to pages that end up with none, and MD_ALL
        /// to the slot just after the last page.
        /// </summary>
        public const Int32 MD_TREND = 1;
        public const Int32 MD_BAR = 2;
        public const Int32 MD_DIGITAL = 3;
        public const Int32 MD_MIX = 4;
        public const Int32 MD_CIRCULAR = 5;
        public const Int32 MD_ALL = 6;
        public const Int32 MD_HIST = 7;

        public const Int32 MAX_DATA = 1024;
        public const Int32 DATA_LIMIT = 1000;
        public const Int32 MAX_WIDTH = 800;
        public const Int32 MAX_HEIGHT = 400;
        public const Int32 MAX_JOB = 27;
        /// <summary>
        /// JB_NONE to JB_LOGEVNT are values for an alarm's m_Job (what gets logged). JB_SEND_MAIL
        /// to JB_PRINT are the action numbers for m_Job1/m_Job2 and index JobTable. The two sets
        /// overlap, so JB_LOGALM and JB_SEND_MAIL are both 1.
        /// </summary>
        public const Int32 JB_NONE = 0;
        public const Int32 JB_LOGALM = 1;
        public const Int32 JB_LOGACKALM = 2;
        public const Int32 JB_LOGEVNT = 3;
        public const Int32 JB_SEND_MAIL = 1;
        public const Int32 JB_SEND_SMS = 2;
        public const Int32 JB_STOP = 3;
        public const Int32 JB_START = 4;
        public const Int32 JB_SOUND = 5;
        public const Int32 JB_DUMP = 6;
        public const Int32 JB_DO_LH_ON = 7;
        public const Int32 JB_DO_LH_OFF = 8;
        public const Int32 JB_DO_PROCESS = 9;
        public const Int32 JB_EN_TIMER = 10;
        public const Int32 JB_DS_TIMER = 11;
        public const Int32 JB_PRST_TOLZ = 12;
        public const Int32 JB_RST_TOLZ = 13;
        public const Int32 JB_EN_TOLZ = 14;
        public const Int32 JB_DS_TOLZ = 15;
        public const Int32 JB_PRST_CNT = 16;
        public const Int32 JB_RST_CNT = 17;
        public const Int32 JB_INC_CNT = 18;
        public const Int32 JB_DEC_CNT = 19;
        public const Int32 JB_LOG_RPT = 20;
        public const Int32 JB_RST_MINMAXAVE = 21;
        public const Int32 JB_LOG_MSG = 22;
        public const Int32 JB_PRINT = 23;

        /// <summary>
        /// The MAX_ fields are fixed ceilings that set the tag-table block sizes in GetModelData
        /// and SetDesignTimeTag, the same on every model. The per-model counts in use are the m_n
        /// fields that GetModelData and GetIOData set.
        /// </summary>
        public static Int32 MAX_PENS = 8;
        public static Int32 MAX_CHANNELS = 108;
        public static Int32 MAX_SLOT = 5;
        public static Int32 MAX_IO_CH = 48;
        public static Int32 MAX_AI = 48;
        public static Int32 MAX_DI = 48;
        public static Int32 MAX_AO = 48;
        public static Int32 MAX_DO = 48;
        public static Int32 MAX_MATH = 60;
        public static Int32 MAX_EXTTAG = 240;
        public static Int32 MAX_MSG = 40;
        public static Int32 MAX_PAGE = 12;
        public static Int32 MAX_TIMER = 48;
        public static Int32 MAX_CONT = 48;
        public static Int32 MAX_TOLZ = 48;
        public static Int32 MAX_SECUR = 30;
        public static Int32 MAX_SYS = 10;
        public static Int32 MAX_COLOR = 17;
        /// <summary>
        /// Position equals the job number used in m_Job1/m_Job2 (0 "No Action" through 23
        /// "Print"). Reordering entries changes what every stored job displays.
        /// </summary>
        public static string[] JobTable = { "No Action", "Send Email", "Send SMS", "Stop", "Start", "Sound Buzzer"
                                            , "Dump Data", "DO Latch On", "DO Latch Off", "DO Process", "Enable Timer"
                                            ,"Disable Timer", "Preset Totalizer", "Reset Totalizer"
                                           , "Enable Totalizer", "Disable Totalizer", "Preset Counter", "Reset Counter"
                                           , "Inc Counter", "Dec Counter", "Log Report", "Reset MinMaxAve"
                                           , "Log Message", "Print"};

        /// <summary>
        /// IOData has one row per channel with four columns: [0] the type code (1 AI, 2 DI, 3 AO, 4
        /// DO, 0 none), [1] the raw hardware code, [2] the sensor index into IORangeTable, IOUnit
        /// and IOSensorTable, and [3] a scale value that is always 0.
        /// </summary>
        public static Int16[,] IOData;
        /// <summary>
        /// IOSort has one row per type (AI, DI, AO, DO). Each row lists the IOData channel numbers
        /// of that type in order and is padded with -1. GetIOData allocates it and sets it.
        /// </summary>
        public static Int16[,] IOSort = null;
        public static Int16[,] AO_V_Table = { { 0, 5 }, { 1, 5 }, { 0, 10 } };
        public static Int16[,] AO_I_Table = { { 0, 20 }, { 4, 20 } };
        //9 type array:No Function, AI, DI, AO, DO, SIM, MATH, TOLZ, CONT
        public static string[] IOTypeTable = { "No Function", "AI", "DI", "AO", "DO", "SIM", "MATH", "TOLZ", "CONT" };
        /// <summary>
        /// The index here is the same sensor code used by IOUnit and IORangeTable. From index 2 the
        /// thermocouple and RTD entries come in pairs, the even index in °C and the odd one in °F.
        /// Electrical inputs start at index 32.
        /// </summary>
        public static string[] IOSensorTable = { "", "", "Thermocouple J Type", "Thermocouple J Type", "Thermocouple K Type", "Thermocouple K Type"
                                                                  , "Thermocouple T Type", "Thermocouple T Type", "Thermocouple E Type", "Thermocouple E Type"
                                                                  , "Thermocouple B Type", "Thermocouple B Type", "Thermocouple R Type", "Thermocouple R Type"
                                                                  , "Thermocouple S Type", "Thermocouple S Type", "Thermocouple N Type", "Thermocouple N Type"
                                                                  , "Thermocouple L Type", "Thermocouple L Type", "Thermocouple TC1 Type", "Thermocouple TC1 Type"
                                                                  , "", "", "RTD PT100 Type", "RTD PT100 Type", "RTD JPT100 Type", "RTD JPT100 Type"
                                                                  , "RTD RTD1 Type", "RTD RTD1 Type", "", ""
                                                                  , "Milli-Volts", "", "Milli-Volts", "", "Volts", "", "Current", ""
                                                                  , "Volts", "", "Volts", "", "Current", "", "Volts", ""
                                                                  , "Volts", "", "Volts", "", "Current", ""
                                                                  , "", "", "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Units are looked up by the same sensor code. LoadDefaultCfg uses this table only for
        /// codes below 32; electrical inputs get "%" instead.
        /// </summary>
        public static string[] IOUnit = { "", "", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F"
                                                            , "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F", "°C", "°F"
                                                            , "°C", "°F", "mV", "mV", "mV", "mV", "V", "V", "mA", "",  "V", "",   "V", "", "mA", "", "mV", "",  "V", "",  "V", "", "mA", ""
                                                            , "", "", "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Each row is {range high, range low, decimal places} for one sensor code. Row 2 means
        /// -120 to 1000 with 1 decimal. All-zero rows are codes with no fixed range.
        /// </summary>
        public static Double[,] IORangeTable = { 
            {0, 0, 0},  //No Function
            {0, 0, 0},  //reserved
            {1000, -120, 1},
            {1832, -184, 1},    //J-type
            {1370, -200, 1},
            {2498, -328, 1},    //K-type
            {400, -250, 1},
            {752, -418, 1},     //T-type
            {900, -100, 1},
            {1652, -148, 1},    //E-type
            {1820,  0, 1},
            {3308,  32, 1},     //B-type
            {1767.8,  0, 1},
            {3214,  32, 1},     //R-type
            {1767.8,  0, 1},
            {3214,  32, 1},     //S-type
            {1300, -250, 1},
            {2732, -418, 1},    //N-type
            { 900, -200, 1},
            {1652, -328, 1},    //L-type
            {1820, -250, 1},
            {3308, -418, 1},    //TC1 type
            {0, 0, 0},          //TC2(not use)
            {0, 0, 0},          //TC3(not use)
            { 700, -210, 1},
            {1292, -346, 1},    //PT100-type
            { 600, -200, 1},
            {1112, -328, 1},    //JPT100-type
            {1820, -250, 1},
            {3308, -418, 1},    //RTD1-type
            {0, 0, 0},          //RTD2(not use)
            {0, 0, 0},          //RTD3(not use)
            {60,  0, 3},        //0~60mV,
            {0, 0, 0},          //empty
            {1000, 0, 1},       //0~1000mV
            {0, 0, 0},          //empty
            {10, 0, 3},         //0~10V
            {0, 0, 0},          //empty
            {20, 0, 3},         //0~20mA
            {0, 0, 0},          //empty
            {5, 0, 3},          //0~5V
            {0, 0, 0},          //empty
            {5, 1, 3},          //1~5V
             { 0, 0, 0 },          //empty
            { 20, 4, 3 },          //4~20mA
            { 0, 0, 0 },          //empty
            {60, -60, 3},       //±60mV
            {0, 0, 0},          //empty
            {2, -2, 4},         //±2V
            {0, 0, 0},          //empty
            {20, -20, 3},       //±20V
            {0, 0, 0},          //empty
            {20, -20, 3},       //±20mA
            {0, 0, 0},          //empty
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0},          //Depends on Transducer Type
            {0, 0, 0}           //Depends on Transducer Type
         };
        /// <summary>
        /// The index is a decimal-place count, so 1 / Dec_Table[d] is one step in the last shown
        /// digit: d = 2 gives 0.01. A count above 5 has no entry.
        /// </summary>
        public static Double[] Dec_Table = { 1, 10, 100, 1000, 10000, 100000 };
        /// <summary>
        /// InitialDialogs creates only pTableDlg. The other dialog references stay null until
        /// something assigns them.
        /// </summary>
        public static ControlsLib.SetTextDlg pTextDlg;
        public static SelectDlg pSelDlg;
        public static SetNumDlg pNumDlg;
        public static SetJobDlg pJobDlg;
        public static SetMathDlg pMathDlg;
        public static SetTableDlg pTableDlg;
        /// <summary>
        /// TagCfg holds the m_nAI analog-input configs first, then the m_nMath math configs.
        /// ConstructTagCfg and LoadDefaultCfg both index it that way.
        /// </summary>
        public static DataStore.PRTagCfg[] TagCfg = null;
        public static TDICfg[] DICfg = null;
        public static TDOCfg[] DOCfg = null;
        public static TAOCfg[] AOCfg = null;
        public static DataStore.ScheduleData[] TimerCfg = null;
        /// <summary>
        /// There are ten slots each. LoadDefaultCfg(true) fills the email list, giving a value only
        /// to slot 0.
        /// </summary>
        public static String[] m_EmailAddrList = new String[10];
        public static String[] m_Phone = new String[10];
        /// <summary>
        /// This is the memory-space alarm. ConstructTagCfg takes it from the Alarms slot just after
        /// the DI alarms and binds it to the "MemoryAvailablePresent" tag.
        /// </summary>
        public static AlarmData m_MemAlm = null;
        public static TSysCfg[] SysCfg = null;
        public static TSysCfg InternalMemory = null;
        public static TSysCfg USBMemory = null;
        public static TSysCfg SDMemory = null;
        public static TBatchCfg BatchCfg = null;
        public static TMsgCfg[] MsgCfg = null;
        public static TAutoPrintCfg AutoPrintCfg = null;
        public static Font CfgFont = new Font("Tahoma", 12f, FontStyle.Bold);
        public static Size BtnSize = new Size(148, 76);
        /// <summary>
        /// The arrow and enter images are read from resources embedded in this assembly when the
        /// class is first used.
        /// </summary>
        public static Bitmap BmpLeft = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.Left.bmp"));
        public static Bitmap BmpRight = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.Right.bmp"));
        public static Bitmap BmpUp = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.Up.bmp"));
        public static Bitmap BmpDn = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.Down.bmp"));
        public static Bitmap BmpUpDn = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.UpDn.bmp"));
        public static Bitmap BmpEnter = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("PR20_Lib.Bmp.Enter.bmp"));
        /// <summary>
        /// These are the first index of each tag block inside the shared Tags array. GetModelData
        /// computes them from the system-tag count.
        /// </summary>
        public static Int32 m_StAI = 0;
        public static Int32 m_StDI = 0;
        public static Int32 m_StAO = 0;
        public static Int32 m_StDO = 0;
        public static Int32 m_StMsg = 0;
        public static Int32 m_StMath = 0;
        public static Int32 m_StExtTag = 0;
        public static Int32 m_nSlot = 0;
        /// <summary>
        /// These are the live per-model counts. GetIOData sets the I/O counts, and GetModelData
        /// sets math, pages, pens, timers and the external-tag count.
        /// </summary>
        public static Int32 m_nAI = 0;
        public static Int32 m_nDI = 0;
        public static Int32 m_nAO = 0;
        public static Int32 m_nDO = 0;
        public static Int32 m_nMath = 0;
        public static Int32 m_nCont = 0;
        public static Int32 m_nTolz = 0;
        public static Int32 m_nMsg = 0;
        public static Int32 m_nExtTag;
        /// <summary>
        /// This is the index one past the last external tag, which is the total length of the tag
        /// layout.
        /// </summary>
        public static Int32 m_nAllTags = 0;
        public static Int32 m_nAlarms = 0;
        public static Int32 m_nPage = 0;
        public static Int32 m_nPen = 0;
        public static Int32 m_nTimer = 0;
        /// <summary>
        /// IsDemo = 1 makes LoadDefaultCfg set AI channel types, seed math equations and use the
        /// preset pen ranges.
        /// </summary>
        public static Int32 IsDemo = 1;
        public static Int32 FDA_Flg = 0;
        public static String DefaultPassword = "DEFAULT_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// GetModelData replaces this value with 12, 20 or 48.
        /// </summary>
        public static Int32 m_nCH = 6;
        /// <summary>
        /// Only the table dialog is created here.
        /// </summary>
        public static void InitialDialogs()
        {
            pTableDlg = new SetTableDlg();
        }
        /// <summary>
        /// Sizes a control for the current model. Model 48 grows every control by the same fixed
        /// amount, model 6 sizes by control type from the screen size, and any other model leaves
        /// the control as it is.
        /// </summary>
        public static void ResizeCtrl(Control Ctrl)
        {
            Int32 width = 0, height = 0;
            //在48通道BASE上使用控制項做左右上下操作時的ResizeCtrl
            switch (DataStore.GlobalFunctions.m_Model)
            {
                // The 224 is the 1024-pixel screen width that GetModelData maps to PR48 minus the
                // 800-pixel width it maps to PR20. Model 48 returns here, so none of the
                // type-specific sizing below applies to it.
                case 48:
                    width = 224;
                    height = 288;
                    Ctrl.Width += width; Ctrl.Height += height;     //同設計時,長寬增加
                    return;
                // Only model 6 falls through to the type-specific sizing below.
                case 6:
                    break;
                // Model 20, or any model GetModelData did not set, keeps the size from design
                // time.
                default:
                    return;
            }
            //設定控制項大小
            if (Ctrl as PR20_Lib.ControlDlg != null)
            {
                // A ControlDlg fills the whole screen below the title bar.
                Ctrl.Width = Screen.PrimaryScreen.Bounds.Width;
                Ctrl.Height = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Title_Height;

            }
            else if (Ctrl is RT_Status)
            {
                // RT_Status also leaves room for the button row and keeps a 6-pixel margin on both
                // axes.
                Ctrl.Width = Screen.PrimaryScreen.Bounds.Width - 6;
                Ctrl.Height = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Btn_Height - RealtimePageCtrl.Title_Height - 6;
            }
            else if (Ctrl is Config_Main)
            {
                // Config_Main grows from its design size rather than taking a screen-derived size.
                width = 320;
                height = 208;
                Ctrl.Width += width; Ctrl.Height += height;     //同設計時,長寬增加
            }
            else if (Ctrl is ControlsLib.RealtimeAlarmBox)
            {
                // The alarm box leaves one button column on the side and two button heights
                // vertically.
                Ctrl.Width = Screen.PrimaryScreen.Bounds.Width - RealtimePageCtrl.Btn_Width;
                Ctrl.Height = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Btn_Height * 2;
            }
            else
            {
                // Any other control leaves a button column plus 10 pixels of width, and two button
                // heights plus 2 pixels of height.
                Ctrl.Width = Screen.PrimaryScreen.Bounds.Width - RealtimePageCtrl.Btn_Width - 10;
                Ctrl.Height = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Btn_Height * 2 - 2;
            }
        }
        //設定此控制項向右移動，以符和48通道
        public static void MoveCtrl_H(Control Ctrl)
        {
            MoveCtrl_H(Ctrl, 1);
        }
        /// <summary>
        /// Shifts the control right only on model 48, by 224 × rate pixels cast to int. A rate of
        /// 0.5 moves it 112 pixels, and the one-argument overload uses 1.
        /// </summary>
        public static void MoveCtrl_H(Control Ctrl, Double rate)
        {
            if (DataStore.GlobalFunctions.m_Model == PR48)
            {
                int width = 224;     //在48通道BASE上使用控制項做左右上下操作
                Ctrl.Left += (int)(width * rate);
            }
        }
        //設定此控制項向右移動，以符和48通道
        public static void MoveCtrl_H(ref System.Drawing.Point Pt)
        {
            // This is the point form of the horizontal shift. It always moves by the full 224
            // pixels, and only on model 48.
            if (DataStore.GlobalFunctions.m_Model == PR48)
            {
                int width = 224;     //在48通道BASE上使用控制項做左右上下操作
                Pt.X += width;
            }
        }
        //設定此控制項向下移動，以符和48通道
        public static void MoveCtrl_V(Control Ctrl)
        {
            //若48通道，需做高度增加處理
            if (DataStore.GlobalFunctions.m_Model == PR48)
            {
                // Moves the control down by 288 pixels, only on model 48.
                int height = 288;     //在48通道BASE上使用控制項做左右上下操作
                Ctrl.Top += height;
            }
        }
        //設定此控制項向下移動，以符和48通道
        public static void MoveCtrl_V(ref System.Drawing.Point Pt)
        {
            //若48通道，需做高度增加處理
            if (DataStore.GlobalFunctions.m_Model == PR48)
            {
                // This is the point form of the vertical shift: Pt.Y grows by 288 on model 48
                // only.
                int height = 288;     //在48通道BASE上使用控制項做左右上下操作
                Pt.Y += height;
            }
        }
        //雖然windows screen可相容，但銘板上很難看出，所以直接以螢幕大小判斷
        public static void GetModelData(Int32 SystemTags)
        {
            // Picks the model from the screen width, because the other layout code branches on
            // m_Model.
            Rectangle scr = Screen.PrimaryScreen.Bounds;
            // Widths 480, 800 and 1024 map to models 6, 20 and 48. Any other width leaves m_Model
            // unchanged. If that value is not 6, 20 or 48, the count switch below changes nothing
            // either.
            switch (scr.Width)
            {
                case 480:
                    DataStore.GlobalFunctions.m_Model = 6;
                    break;
                case 800:
                    DataStore.GlobalFunctions.m_Model = 20;
                    break;
                case 1024:
                    DataStore.GlobalFunctions.m_Model = PR48;
                    break;
            }
            // These are the per-model limits. For example, model 20 gets 5 slots, 40 math
            // channels, 8 pages of 8 pens and 20 timers.
            switch (DataStore.GlobalFunctions.m_Model)
            {
                case 6:
                    m_nSlot = 3;
                    m_nCH = 12;
                    m_nMath = 12;
                    m_nPage = 5;
                    m_nPen = 4;
                    m_nTimer = 6;
                    m_nExtTag = 0;
                    break;
                case 20:
                    m_nSlot = 5;
                    m_nCH = 20;
                    m_nMath = 40;
                    m_nPage = 8;
                    m_nPen = 8;
                    m_nTimer = 20;
                    m_nExtTag = 120;
                    break;
                case 48:
                    m_nSlot = 12;
                    m_nCH = 48;
                    m_nMath = 60;
                    m_nPage = 10;
                    m_nPen = 10;
                    m_nTimer = 48;
                    m_nExtTag = 240;
                    break;
            }
            // Counters and totalizers start at zero here. The message count is the fixed MAX_MSG
            // on every model.
            m_nCont = 0;
            m_nTolz = 0;
            m_nMsg = PR20_Lib.PR20_Global.MAX_MSG;
            // Tag blocks are stacked after the system tags using the MAX_ sizes, not the per-model
            // counts. With SystemTags = S this gives AI at S, DI at S+48, AO at S+96, DO at S+144,
            // Math at S+192, Msg at S+252, ExtTag at S+292, and m_nAllTags = S+532.
            Int32 offset = SystemTags;
            m_StAI = offset;
            offset += PR20_Lib.PR20_Global.MAX_AI;
            m_StDI = offset;
            offset += PR20_Lib.PR20_Global.MAX_DI;
            m_StAO = offset;
            offset += PR20_Lib.PR20_Global.MAX_AO;
            m_StDO = offset;
            offset += PR20_Lib.PR20_Global.MAX_DO;
            m_StMath = offset;
            offset += PR20_Lib.PR20_Global.MAX_MATH;
            m_StMsg = offset;
            offset += PR20_Lib.PR20_Global.MAX_MSG;
            m_StExtTag = offset;
            offset += PR20_Lib.PR20_Global.MAX_EXTTAG;
            m_nAllTags = offset;
        }
        //設備第一次上電時做初值
        public static void SetDesignTimeCfg(DataSet TagDataSet, DataSet hmiDataSet)
        {
            // These calls only rename rows in existing tables. Each one indexes rows by fixed
            // block sizes, so the tables must already hold enough rows.
            SetDesignTimeTag(TagDataSet);
            SetDesignTimeAlarm(hmiDataSet);
            SetDesignTimeDataLog(hmiDataSet);
        }
        /// <summary>
        /// Names TagTable rows in the same block order as GetModelData's layout, but starting at
        /// row 0 instead of after system tags. This needs at least 48+48+48+48+60+40+240 = 532
        /// rows.
        /// </summary>
        public static void SetDesignTimeTag(DataSet TagDataSet)
        {
            DataTable dt = TagDataSet.Tables["TagTable"];
            int Offset = 0;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_AI; i++)
            {
                dt.Rows[i]["Name"] = "AI" + (i + 1).ToString();
                dt.Rows[i]["SimulationIdx"] = 0;       //初始時,若此tag為simulate,因所選的AI為首個,所以其SimulationIdx為0
            }
            Offset += PR20_Lib.PR20_Global.MAX_AI;
            // Each block numbers its names from 1, so row 48 becomes DI1 and row 192 becomes
            // Math1.
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_DI; i++) dt.Rows[Offset + i]["Name"] = "DI" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_DI;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_AO; i++) dt.Rows[Offset + i]["Name"] = "AO" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_AO;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_DO; i++) dt.Rows[Offset + i]["Name"] = "DO" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_DO;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_MATH; i++) dt.Rows[Offset + i]["Name"] = "Math" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_MATH;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_MSG; i++) dt.Rows[Offset + i]["Name"] = "Message" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_MSG;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_EXTTAG; i++) dt.Rows[Offset + i]["Name"] = "ExtTag" + (i + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_EXTTAG;
        }
        /// <summary>
        /// Event alarms are stored five rows per tag, AI first and then Math. The tag number comes
        /// from integer division by 5.
        /// </summary>
        public static void SetDesignTimeAlarm(DataSet hmiDataSet)
        {
            DataTable dt = hmiDataSet.Tables["EventAlarm"];
            int Offset = 0;
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_AI * 5; i++)
            {
                // Rows 0 to 4 become AI1 and rows 5 to 9 become AI2.
                dt.Rows[i]["Tag"] = "AI" + ((i/5) + 1).ToString();
            }
            Offset += PR20_Lib.PR20_Global.MAX_AI * 5;
            // The Math block starts at row MAX_AI × 5 = 240 and fills 300 rows, so the table needs
            // at least 540 rows.
            for (Int32 i = 0; i < PR20_Lib.PR20_Global.MAX_MATH * 5; i++) dt.Rows[Offset + i]["Tag"] = "Math" + ((i / 5) + 1).ToString();
            Offset += PR20_Lib.PR20_Global.MAX_MATH * 5;
        }
        /// <summary>
        /// Every DataLog row is set to log one tag, using the same action, trigger, method and
        /// speed values.
        /// </summary>
        public static void SetDesignTimeDataLog(DataSet hmiDataSet)
        {
            DataTable dt = hmiDataSet.Tables["DataLog"];
            DataRow dr; string TagName = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dr = dt.Rows[i];
                // The first 48 rows are AI1 to AI48. Later rows are Math1 upward, so row 48
                // becomes Math1.
                if (i < PR48) TagName = "AI" + (i+1).ToString();
                else TagName = "Math" + (i - PR48 + 1).ToString();
                dr["Tag"] = TagName;
                dr["Action"] = 1;
                dr["Trigger"] = 0;
                dr["Method"] = 0;
                dr["Speed"] = 1;
            }
        }
        /// <summary>
        /// Builds IOData and IOSort for IOCnt channels and then derives the per-type counts. In
        /// demo mode the hardware codes and sensor indices are made up here, and the counts are
        /// then overwritten with fixed per-model values.
        /// </summary>
        public static void GetIOData(bool Demo, Int32 IOCnt)
        {
            Int32 MaxChNum = IOCnt;
            IOData = new Int16[MaxChNum, 4];
            IOSort = new Int16[4, MaxChNum];
            Int16[] IOType = new Int16[MaxChNum];
            Int16[] IOIdx = new Int16[MaxChNum];
            // Demo marks every channel with the AI code 0x80. Each channel's sensor index depends
            // on which block of m_nPen channels it falls in.
            if (Demo)
            {
                Int32 type = 0;
                for (Int32 i1 = 0; i1 < IOCnt; i1++)
                {
                    IOType[i1] = 0x80;
                    // m_nPen comes from GetModelData, so that must have run first. For example,
                    // model 20 has 8 pens, so channels 0–7 are in block 0 and channels 8–15 are in
                    // block 1.
                    type = i1 / PR20_Lib.PR20_Global.m_nPen;
                    switch (DataStore.GlobalFunctions.m_Model)
                    {
                        // With 10 pens: channels 0–9 get codes 2–20, channels 10–19 get 3–21,
                        // channels 20–29 get 32–50, and channels 30–39 get 3–21. Channels 40 and
                        // up match no branch and keep code 0.
                        case 48:
                            if (type == 0) IOIdx[i1] = (SByte)(2 + i1 * 2);   //AI
                            else if (type == 1) IOIdx[i1] = (SByte)(((i1 - 9) * 2) + 1); //DI
                            else if (type == 2) IOIdx[i1] = (SByte)(((i1 - 19) * 2) + 30);//AO
                            else if (type == 3) IOIdx[i1] = (SByte)(((i1 - 30) * 2) + 3);   //DO
                            break;
                        // With 8 pens and 20 channels: channels 0–7 get even codes 2–16 (°C rows),
                        // channels 8–15 get odd codes 3–17 (°F rows), and channels 16–19 get 32,
                        // 34, 36 and 38, the first four electrical rows.
                        case 20:
                            if (type == 0) IOIdx[i1] = (SByte)(2 + i1 * 2);
                            else if (type == 1) IOIdx[i1] = (SByte)(((i1-7) * 2) + 1);
                            else if (type == 2) IOIdx[i1] = (SByte)(((i1 - 15) * 2) + 30);
                            break;
                        // With 4 pens and 6 channels: channels 0–3 get codes 2, 4, 6 and 8, and
                        // channels 4–5 get 3 and 5.
                        case 6:
                            if (type == 0) IOIdx[i1] = (SByte)(2 + i1 * 2);
                            else if (type == 1) IOIdx[i1] = (SByte)(((i1 - 3) * 2) + 1);
                            break;
                    }

                }
            }
            // Turns each raw hardware code into a type code 1–4, with 0 for unknown codes. Only AI
            // keeps a sensor index, and every other type gets sensor 0.
            for (Int32 j = 0; j < IOCnt; j++)
            {
                IOData[j, 1] = IOType[j];
                Int32 j_type;
                Int32 j_sen;
                // Both 0xa0 and 0xa1 count as AO.
                switch (IOData[j, 1])
                {
                    case 0x80:
                        j_type = 1;     //AI
                        j_sen = IOIdx[j];
                        break;
                    case 0xa0:
                        j_type = 3;     //AO
                        j_sen = 0;
                        break;
                    case 0xa1:
                        j_type = 3;     //AO
                        j_sen = 0;
                        break;
                    case 0xc0:
                        j_type = 2;     //DI
                        j_sen = 0;
                        break;
                    case 0xe0:
                        j_type = 4;     //DO
                        j_sen = 0;
                        break;
                    default:
                        j_type = 0;     //None
                        j_sen = 0;
                        break;
                }
                IOData[j, 0] = (Int16)j_type;       //IO type
                IOData[j, 2] = (Int16)j_sen;           //sensor type
                IOData[j, 3] = 0;                   //scale value
            }
            // The counts are reset because they are rebuilt from IOSort below.
            m_nAI = 0; m_nDI = 0; m_nAO = 0; m_nDO = 0;
            // For each type, the row is first filled with -1 and then the matching channels are
            // packed to the front in channel order. Type j+1 goes in row j.
            for (Int32 j = 0; j < 4; j++)
            {
                for (Int32 k = 0; k < IOCnt; k++) IOSort[j, k] = -1;
                Int32 m = 0;
                for (Int32 k = 0; k < IOCnt; k++)
                {
                    if (IOData[k, 0] == j + 1)
                    {
                        IOSort[j, m] = (Int16)k; m++;
                    }
                }
            }
            if (Demo)
            {
                // Demo then forces DI, AO and DO to channels 0–5, 6–11 and 12–17. This needs IOCnt
                // of at least 6, which holds for every model number passed by ConstructTagCfg.
                for (Int32 j = 0; j < 6; j++)
                {
                    IOSort[1, j] = (Int16)j;
                    IOSort[2, j] = (Int16)(j + 6);
                    IOSort[3, j] = (Int16)(j + 6 + 6);
                }
            }
            // The AI count includes every non-negative entry in the row.
            for (Int32 j = 0; j < IOCnt; j++)
            {
                if (IOSort[0, j] >= 0)
                    m_nAI++;
            }
            // The DI and AO counts stop at the first -1, while the AI and DO loops scan the whole
            // row. Packed rows give the same result either way.
            for (Int32 j = 0; j < IOCnt; j++)
            {
                if (IOSort[1, j] >= 0) m_nDI++; else break;
            }
            for (Int32 j = 0; j < IOCnt; j++)
            {
                if (IOSort[2, j] >= 0) m_nAO++; else break;
            }
            for (Int32 j = 0; j < IOCnt; j++)
            {
                if (IOSort[3, j] >= 0) m_nDO++;
            }
            // Demo replaces the counts from the tables with fixed per-model values. These decide
            // how large the DI, AO and DO config arrays are in ConstructTagCfg.
            if (Demo)
            {
                switch (DataStore.GlobalFunctions.m_Model)
                {
                    case 6:
                        m_nAI = 6; m_nDI = 6; m_nAO = 6; m_nDO = 6;
                        break;
                    case 20:
                        m_nAI = 20; m_nDI = 8; m_nAO = 4; m_nDO = 8;
                        break;
                    case 48:
                        m_nAI = 40; m_nDI = 6; m_nAO = 2; m_nDO = 6;
                        break;
                }
            }
        }
        /// <summary>
        /// Creates every config object and links each one to its slice of the shared Tags and
        /// Alarms arrays. It must run before LoadDefaultCfg, which writes into exactly these
        /// objects.
        /// </summary>
        public static void ConstructTagCfg(TagData[] Tags, AlarmData[] Alarms, DataStore.ScheduleData[] Timers)
        {
            // Tags that are not user tags are treated as the system-tag count, so the AI block
            // starts right after them.
            Int32 TagCnt = Tags.Length - DataStore.GlobalFunctions.TagHeader.UserTagCnt;
            GetModelData(TagCnt);
            // GetIOData is always called in demo mode here, with the model number as the channel
            // count: 6, 20 or 48 channels.
            GetIOData(true, DataStore.GlobalFunctions.m_Model);
            // AI configs come first, then math configs. Model 20 in demo gives 20 + 40 = 60
            // entries.
            TagCfg = new DataStore.PRTagCfg[m_nAI + m_nMath];
            DICfg = new TDICfg[m_nDI];
            AOCfg = new TAOCfg[m_nAO];
            DOCfg = new TDOCfg[m_nDO];
            MsgCfg = new TMsgCfg[m_nMsg];
            TimerCfg = Timers;
            SysCfg = new TSysCfg[PR20_Lib.PR20_Global.MAX_SYS];
            InternalMemory = new TSysCfg();
            USBMemory = new TSysCfg();
            SDMemory = new TSysCfg();
            BatchCfg = new TBatchCfg();
            AutoPrintCfg = new TAutoPrintCfg();
            Int32 ChCounter = 0;
            Int32 AlmCounter = 0;
            Int32 ChIdx = 0;
            // Each AI takes five consecutive alarms starting at i × 5. Each alarm's m_Tag is set
            // back to the AI's index in the Tags array.
            for (Int32 i = 0; i < m_nAI; i++)
            {
                TagCfg[i] = new DataStore.PRTagCfg();
                TagCfg[i].m_Tag = Tags[m_StAI + i];
                for (Int32 j = 0; j < TagCfg[i].m_Alm.Length; j++)
                {
                    TagCfg[i].m_Alm[j] = Alarms[(i * 5) + j];
                    TagCfg[i].m_Alm[j].m_Tag = m_StAI + i;
                }
            }
            ChCounter += m_nAI;
            AlmCounter += m_nAI * 5;
            // The math alarms start right after m_nAI × 5 alarms, so this layout depends on the
            // model's AI count. It does not follow the fixed MAX_AI × 5 rows that
            // SetDesignTimeAlarm names.
            for (Int32 i = 0; i < m_nMath; i++)
            {
                ChIdx = ChCounter + i;
                TagCfg[ChIdx] = new DataStore.PRTagCfg();
                TagCfg[ChIdx].m_Tag = Tags[m_StMath + i];
                // Each math tag gets its own position as its scale-table index, 0 to m_nMath-1.
                TagCfg[ChIdx].m_Tag.m_ScaleTableIdx = (Byte)i;
                for (Int32 j = 0; j < TagCfg[ChIdx].m_Alm.Length; j++)
                {
                    TagCfg[ChIdx].m_Alm[j] = Alarms[AlmCounter + (i * 5) + j];
                    TagCfg[ChIdx].m_Alm[j].m_Tag = m_StMath + i;
                }
            }
            AlmCounter += m_nMath * 5;
            // Each DI takes two alarms, packed right after the math alarms.
            for (Int32 i = 0; i < m_nDI; i++)
            {
                DICfg[i] = new TDICfg();
                DICfg[i].m_Tag = Tags[m_StDI + i];
                for (Int32 j = 0; j < DICfg[i].m_Alm.Length; j++)
                {
                    DICfg[i].m_Alm[j] = Alarms[AlmCounter + (i * 2) + j];
                    DICfg[i].m_Alm[j].m_Tag = m_StDI + i;
                }
            }
            AlmCounter += DICfg.Length * 2;
            // DO configs are linked to tags but get no alarms.
            for (Int32 i = 0; i < m_nDO; i++)
            {
                DOCfg[i] = new TDOCfg();
                DOCfg[i].m_Tag = Tags[m_StDO + i];
            }
            // Every AO is defaulted to a range of 0 to 100 with 3 decimals.
            for (Int32 i = 0; i < m_nAO; i++)
            {
                AOCfg[i] = new TAOCfg();
                AOCfg[i].m_Tag = Tags[m_StAO + i];
                AOCfg[i].m_Tag.m_Decimal = 3;
                AOCfg[i].m_Tag.m_RangeLow = 0;
                AOCfg[i].m_Tag.m_RangeHigh = 100;
            }
            for (Int32 i = 0; i < m_nMsg; i++)
            {
                MsgCfg[i] = new TMsgCfg();
                MsgCfg[i].m_Tag = Tags[m_StMsg + i];
            }
            // The memory alarm takes the slot right after the DI alarms.
            m_MemAlm = Alarms[AlmCounter];
            m_MemAlm.m_Tag = DataStore.GlobalFunctions.TagDictionary.IndexOf("MemoryAvailablePresent");
            AlmCounter++;
            // m_nAlarms is m_nAI×5 + m_nMath×5 + m_nDI×2 + 1. Model 20 in demo gives 100 + 200 +
            // 16 + 1 = 317.
            m_nAlarms = AlmCounter;
            DataStore.GlobalFunctions.MemorySetpoint = 3;

        }

        /// <summary>
        /// Writes default values into the objects that ConstructTagCfg linked. It covers AI and
        /// math tags with their alarms, DI alarms, demo equations, message texts, display pages and
        /// pens. With All set it also writes instrument, network, email, memory-alarm and user
        /// defaults, and it finishes by refreshing the tag dictionary.
        /// </summary>
        public static void LoadDefaultCfg(Boolean All)
        {
            Int32 ioType;
            Double rangeLow, rangeHigh, alarmLimit;
            TagData pTag = null;
            AlarmData[] pAlm;
            for (int i = 0; i < m_nAI; i++)
            {
                pTag = TagCfg[i].m_Tag;
                pTag.m_Name = "AI" + (i + 1).ToString();
                pTag.m_Desc = "";
                // The AI channel type is written only in demo mode. Otherwise it keeps whatever
                // value it had.
                if (IsDemo == 1) pTag.m_ChType = (Byte)TagChannelTypes.Input;
                pTag.m_Type = (Byte)TagTypes.Tag;
                pTag.m_DataType = (Byte)TagDataTypes.Unknown;
                pTag.m_Trigger = (Byte)TagTriggerTypes.Period;
                pTag.m_Method = (Byte)TagRecordingMethodsTypes.Momentary;
                pTag.m_Speed = (Byte)TagRecordingSpeedTypes.Normal;
                pTag.m_Offset = 0;
                pTag.m_Gain = 1;
                pTag.m_GainDecimal = 1;
                // This is the physical channel number of the i-th AI, taken from GetIOData's sort
                // table.
                pTag.m_ChNo = (Byte)IOSort[0, i];
                pTag.m_Filter = 0;
                // The sensor index picks the range row. The table stores the high value in column
                // 0 and the low value in column 1.
                ioType = IOData[i, 2];
                pTag.m_FuncNo = (Byte)ioType;
                pTag.m_RangeLow = IORangeTable[ioType, 1];
                pTag.m_RangeHigh = IORangeTable[ioType, 0];
                // Thermocouple and RTD codes below 32 scale in their own units and decimals.
                // Electrical codes from 32 up scale to 0–100 % with 2 decimals, while
                // m_RangeLow/m_RangeHigh keep the electrical range.
                if (ioType < 32)
                {
                    pTag.m_Decimal = (Byte)IORangeTable[ioType, 2];
                    pTag.m_Unit = IOUnit[ioType];
                    pTag.m_ScaleLow = pTag.m_RangeLow;
                    pTag.m_ScaleHigh = pTag.m_RangeHigh;
                }
                else
                {
                    pTag.m_Decimal = (Byte)2;
                    pTag.m_Unit = "%";
                    pTag.m_ScaleLow = 0;
                    pTag.m_ScaleHigh = 100;
                }
                // The tolerance is one step of the last decimal: 1 decimal gives 0.1 and 2
                // decimals give 0.01.
                pTag.m_Tolerance = 1 / PR20_Lib.PR20_Global.Dec_Table[(Int32)pTag.m_Decimal];
                pTag.m_ToleDecimal = pTag.m_Decimal;

                rangeLow = pTag.m_ScaleLow;
                rangeHigh = pTag.m_ScaleHigh;
                pAlm = TagCfg[i].m_Alm;
                for (Int32 j = 0; j < pAlm.Length; j++)
                {
                    pAlm[j].m_Active = 1;
                    Int32 type;
                    // Alarm slots 0–3 keep types 0–3, and slot 4 becomes type 6, whose setpoint
                    // below is the 1.7E+308 error mark.
                    if (j == 4) type = 6; else type = j;
                    pAlm[j].m_Type = (Byte)type;
                    switch (type)
                    {
                        // For a -120 to 1000 scale (span 1120), the limits are 776, 104, 860 and
                        // 20. For a 0–100 scale they are 80, 20, 87.5 and 12.5.
                        case 0: alarmLimit = rangeHigh - (rangeHigh - rangeLow) / 5; break;    //H: Set 20% of Fullscale 
                        case 1: alarmLimit = rangeLow + (rangeHigh - rangeLow) / 5; break;    //L: Set 20% of Fullscale 
                        case 2: alarmLimit = rangeHigh - (rangeHigh - rangeLow) / 8; break;    //HH: Set 12.5% of Fullscale 
                        case 3: alarmLimit = rangeLow + (rangeHigh - rangeLow) / 8; break;    //LL: Set 12.5% of Fullscale 
                        default: alarmLimit = 1.7E+308; break;
                    }
                    pAlm[j].m_SetpointValue = alarmLimit;
                    pAlm[j].m_Job = (Byte)PR20_Lib.PR20_Global.JB_LOGALM;
                    pAlm[j].m_Job1 = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                    pAlm[j].m_Job2 = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                    pAlm[j].m_Hysteresis = 0;
                }
            }
            // Splits the math channels into plain math, counters and totalizers by position. Model
            // 20 with 40 channels gives Math1–20, Counter1–10 and Totalizer1–10. Model 48 with 60
            // gives 30 math, 10 counters and 20 totalizers. Model 6 with 12 gives 6 math and 6
            // counters.
            Int32 iMax = m_nMath;
            Int32 mathNum = 0;
            Int32 counterNum = 0;
            Int32 totalizerNum = 0;
            switch (DataStore.GlobalFunctions.m_Model)
            {
                case 6:
                    mathNum = 6;
                    counterNum = 6;
                    totalizerNum = 14;
                    break;
                case 20:
                    mathNum = 20;
                    counterNum = 20;
                    totalizerNum = 30;
                    break;
                case 48:
                    mathNum = 30;
                    counterNum = 30;
                    totalizerNum = 40;
                    break;
            }
            for (Int32 i = 0; i < iMax; i++)
            {
                pTag = TagCfg[m_nAI + i].m_Tag;
                pTag.m_Name = "Math" + (i + 1).ToString();
                if (i < mathNum)
                {
                    pTag.m_Name = "Math" + (i + 1).ToString();
                    pTag.m_ChType = (Byte)TagChannelTypes.Math;
                }
                else if (i < totalizerNum)
                {
                    // Counter numbering starts at counterNum, which equals mathNum in every case,
                    // so the first counter is Counter1.
                    pTag.m_Name = "Counter" + (i - counterNum + 1).ToString();
                    pTag.m_ChType = (Byte)TagChannelTypes.Counter;
                }
                else
                {
                    pTag.m_Name = "Totalizer" + (i - totalizerNum + 1).ToString();
                    pTag.m_ChType = (Byte)TagChannelTypes.Totalizer;
                }
                pTag.m_Desc = "";
                pTag.m_Type = (Byte)TagTypes.Tag;
                pTag.m_DataType = (Byte)TagDataTypes.Float;
                pTag.m_Trigger = (Byte)TagTriggerTypes.Period;
                pTag.m_Method = (Byte)TagRecordingMethodsTypes.Momentary;
                pTag.m_Speed = (Byte)TagRecordingSpeedTypes.Normal;
                pTag.m_MathExpr = "";
                pTag.m_Offset = 0;
                pTag.m_Gain = 1;
                pTag.m_GainDecimal = 0;
                pTag.m_FuncNo = 0;
                pTag.m_RangeLow = 0;
                pTag.m_RangeHigh = 0;
                pTag.m_Source = 0;
                pTag.m_Active = false;
                pTag.m_Period = 1;
                pTag.m_Decimal = 1;
                pTag.m_Tolerance = 1 / PR20_Lib.PR20_Global.Dec_Table[(Int32)pTag.m_Decimal];
                pTag.m_ToleDecimal = pTag.m_Decimal;
                pTag.m_Unit = "";
                pTag.m_SclType = (Byte)TagScaleTypes.ScaleValue; ;
                pTag.m_ScaleLow = 0;
                pTag.m_ScaleHigh = 100;
                pAlm = TagCfg[m_nAI + i].m_Alm;
                // Only plain math channels keep an active alarm, in slot 4 as the error alarm.
                // Every other slot, and every alarm on counters and totalizers, is turned off.
                for (Int32 j = 0; j < pAlm.Length; j++)
                {
                    if (pTag.m_ChType == (Byte)TagChannelTypes.Math && j == 4)
                    {
                        pAlm[j].m_Active = 1;
                        pAlm[j].m_Type = 6;   //Error Alarm
                        pAlm[j].m_SetpointValue = 1.7E+308;
                        pAlm[j].m_Job = (Byte)PR20_Lib.PR20_Global.JB_LOGALM;
                    }
                    else
                    {
                        pAlm[j].m_Active = 0;
                        pAlm[j].m_Type = 0;   //Disable
                        pAlm[j].m_SetpointValue = 0;
                        pAlm[j].m_Job = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                    }
                    pAlm[j].m_Job1 = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                    pAlm[j].m_Job2 = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                    pAlm[j].m_Hysteresis = 0;
                }
            }

            // Each DI gets two inactive alarms that log when they fire: slot 0 has type 0 and
            // every other slot has type 1.
            for (Int32 i = 0; i < m_nDI; i++)
            {
                DICfg[i].m_Tag.m_Name = "DI" + (i + 1).ToString();
                DICfg[i].m_Tag.m_Type = 1;
                DICfg[i].m_Tag.m_ChType = (Byte)TagChannelTypes.DInput;
                pAlm = DICfg[i].m_Alm;
                for (Int32 j = 0; j < DICfg[i].m_Alm.Length; j++)
                {
                    pAlm[j].m_Active = 0;
                    if (j == 0) pAlm[j].m_Type = 0;
                    else pAlm[j].m_Type = 1;
                    pAlm[j].m_Job = (Byte)PR20_Lib.PR20_Global.JB_LOGALM;
                    pAlm[j].m_Job1 = (Byte)PR20_Lib.PR20_Global.JB_NONE;
                }
            }
            // Demo seeds equations on the first math channels and forces those channels to the
            // Math type. On model 48 only 20 equations are set, while 30 channels were named Math.
            // An m_Model other than 6, 20 or 48 leaves ChEquation null.
            if (IsDemo == 1)
            {
                String[] ChEquation = null;
                switch (DataStore.GlobalFunctions.m_Model)
                {
                    case 6:
                        ChEquation = new String[] { "AI5", "AI5", "AI5-AI1", "AI6-AI2", "Math1-AI3", "Math2-AI4" };
                        break;
                    case 20:
                        ChEquation = new String[] { "100-AI17", "100-AI18", "100-AI19", "100-AI20", "AI9-AI1", "AI10-AI2"
                                                                    , "AI11-AI3", "AI12-AI4", "AI13-AI5", "AI14-AI6"
                                                                    , "AI15-AI7", "AI16-AI8", "HI(AI17,Math4)", "HI(AI18,Math3)"
                                                                    , "HI(AI19,Math2)", "HI(AI20,Math1)", "LO(Math1,AI20+50)"
                                                                    , "LO(Math2,AI19+50)", "LO(Math3,AI18+50)", "LO(Math4,AI17+50)"};
                        break;
                    case 48:
                        ChEquation = new String[] { "AI11-AI1", "AI12-AI2", "AI13-AI3", "AI14-AI4", "AI15-AI5"
                                                                    , "AI16-AI6", "AI17-AI7", "AI18-AI8", "AI19-AI9", "AI20-AI10"
                                                                    , "HI(AI21,AI30)", "HI(AI22,AI29)", "HI(AI23,AI28)", "HI(AI24,AI27)"
                                                                    , "HI(AI25,AI26)", "LO(AI26,AI25+50)", "LO(AI27,AI24+50)", "LO(AI28,AI23+50)"
                                                                    , "LO(AI29,AI22+50)", "LO(AI30,AI21+50)"};
                        break;
                }
                for (Int32 i = 0; i < ChEquation.Length; i++)
                {
                    Int32 idx = i + m_nAI; pTag = TagCfg[idx].m_Tag;
                    pTag.m_ChType = (Byte)TagChannelTypes.Math; pTag.m_MathExpr = ChEquation[i];
                }
            }
            // Each message tag's text defaults to Message1, Message2 and so on.
            for (Int32 i = 0; i < MsgCfg.Length; i++)
            {
                MsgCfg[i].m_Tag.ValueString = "Message" + (i + 1).ToString();
            }
            // Pens are handed out in order across the pages, one tag per pen, until all AI and
            // math tags are used. Model 20 has 8 pages × 8 pens and 60 tags, so page 7 gets 4
            // pens. Model 6 has 5 × 4 and 18 tags, so page 4 gets 2 pens.
            Int32 NumOfPen = 0, TagIdx = 0, PenIdx = 0;
            Double rangeLo = 0, rangeHi = 0;
            DispData[] Displays = DataStore.GlobalFunctions.Displays;
            PenData[] Pens = DataStore.GlobalFunctions.Pens;
            for (Int32 i = 0; i < m_nPage; i++)
            {
                Displays[i].m_Mode = PR20_Global.MD_TREND;
                Displays[i].m_Speed = (Byte)TagRecordingSpeedTypes.Normal;
                Displays[i].m_direction = (Byte)TrendDirectionTypes.LeftToRight;
                Displays[i].m_Color = (Byte)BackgroundColorType.Gray;
                IndexToColor(ref Displays[i]);
                // TagIdx records the pen count when the page starts. If no pen is added on the
                // page, the page is disabled below.
                TagIdx = NumOfPen;
                for (Int32 j = 0; j < m_nPen; j++)
                {
                    PenIdx = (i * m_nPen) + j;
                    // Once every tag has a pen, the remaining pens on later pages are left as they
                    // were.
                    if (NumOfPen >= m_nAI + m_nMath) continue;
                    // Pen sources are 1-based tag positions: the first pen shows TagCfg[0] as
                    // source 1.
                    Pens[PenIdx].m_Source = (Int16)(NumOfPen + 1);
                    Pens[PenIdx].m_Decimal = TagCfg[NumOfPen].m_Tag.m_Decimal;
                    // Pen 1 on each page takes the last color in the palette, and every other pen
                    // takes its own position as the color index.
                    if (j == 1) Pens[PenIdx].m_Color = (Byte)(Cfg_Base.Colors.Length - 1);
                    else Pens[PenIdx].m_Color = (Byte)j;
                    IndexToColor(ref Pens[PenIdx]);
                    Pens[PenIdx].m_Width = 0;
                    if (IsDemo == 1)
                    {
                        // On model 6, page 1 pens 2 and 3 and every pen on page 2 get preset
                        // ranges. All other pens fall back to their tag's scale, because rangeLo
                        // equals rangeHi there.
                        if (DataStore.GlobalFunctions.m_Model == 6)
                        {
                            rangeLo = rangeHi = 0;
                            switch (i)
                            {
                                case 1:
                                    if (j > 1)
                                    {
                                        if (j == 2)         //_4~20mA
                                        {
                                            rangeLo = -1192;
                                            rangeHi = 2840;
                                        }
                                        else                //_4~20mA
                                        {
                                            rangeLo = -3208;
                                            rangeHi = 4856;
                                        }
                                    }
                                    break;
                                case 2:
                                    rangeLo = -1200;
                                    rangeHi = 2400;
                                    break;
                            }
                            if (rangeLo == rangeHi)
                            {
                                rangeLo = TagCfg[NumOfPen].m_Tag.m_ScaleLow;
                                rangeHi = TagCfg[NumOfPen].m_Tag.m_ScaleHigh;
                            }
                        }
                        else
                        {
                            // For other models, a page or pen with no case here keeps the
                            // rangeLo/rangeHi of the previous pen, because the variables are not
                            // reset per pen. For example, model 20 pages 5 to 7 repeat page 4's
                            // 50–100.
                            switch (i)
                            {
                                case 0:
                                case 1:
                                case 2:
                                    if (i == 2 && j > 3)
                                    {
                                        rangeLo = 0;
                                        rangeHi = 100;
                                    }
                                    else
                                    {
                                        rangeLo = TagCfg[NumOfPen].m_Tag.m_ScaleLow;
                                        rangeHi = TagCfg[NumOfPen].m_Tag.m_ScaleHigh;
                                    }
                                    break;
                                case 3:
                                    if (DataStore.GlobalFunctions.m_Model == 48)
                                    {
                                        rangeLo = TagCfg[NumOfPen].m_Tag.m_ScaleLow;
                                        rangeHi = TagCfg[NumOfPen].m_Tag.m_ScaleHigh;
                                    }
                                    else
                                    {
                                        rangeLo = -1200;
                                        rangeHi = 2400;
                                    }
                                    break;
                                case 4:
                                    rangeLo = 50;
                                    rangeHi = 100;
                                    if (DataStore.GlobalFunctions.m_Model == 48)
                                    {
                                        rangeLo = -1200;
                                        rangeHi = 2400;
                                    }
                                    break;
                                case 5:
                                    if (DataStore.GlobalFunctions.m_Model == 48)
                                    {
                                        rangeLo = 50;
                                        rangeHi = 100;
                                    }
                                    break;
                            }
                        }
                        Pens[PenIdx].m_RangeLo = rangeLo;
                        Pens[PenIdx].m_RangeHi = rangeHi;
                    }
                    else
                    {
                        Pens[PenIdx].m_RangeLo = TagCfg[NumOfPen].m_Tag.m_ScaleLow;
                        Pens[PenIdx].m_RangeHi = TagCfg[NumOfPen].m_Tag.m_ScaleHigh;
                    }
                    // The counter advances only for pens that received a tag.
                    NumOfPen = NumOfPen + 1;
                }
                if (TagIdx == NumOfPen) Displays[i].m_Mode = PR20_Global.MD_DISABLE;
                Displays[i].m_Status = 0;
                for (Int32 j = 0; j < Displays[i].m_StatusBar1.Length; j++)
                {
                    Displays[i].m_StatusBar1[j] = 0;
                    Displays[i].m_StatusBar2[j] = 0;
                }
            }
            // The slot after the last page holds the history view, so Displays needs at least
            // m_nPage + 1 entries.
            Displays[m_nPage].m_Mode = PR20_Global.MD_ALL; //here is history pages
            // Instrument, communication, email, memory-alarm and user defaults are reset only when
            // All is true.
            if (All)
            {
                TInstrumentCfg pInstru = DataStore.GlobalFunctions.Instrument;
                pInstru.m_Model = DataStore.GlobalFunctions.m_Model;
                pInstru.m_DateStyle = (Byte)DateStyleTypes.YearMonthDay;
                pInstru.m_SummmerEnable = 0;
                pInstru.m_SummmerMonthStart = 4;
                pInstru.m_SummmerDayStart = 1;
                pInstru.m_SummmerHourStart = 2;
                pInstru.m_SummmerMinStart = 0;
                pInstru.m_SummmerMonthEnd = 10;
                pInstru.m_SummmerDayEnd = 31;
                pInstru.m_SummmerHourEnd = 3;
                pInstru.m_SummmerMinEnd = 0;
                // The instrument name depends on the demo flag.
                if (IsDemo == 1) pInstru.m_Name = "DEMO"; else pInstru.m_Name = "PR20";
                pInstru.m_Language = (Byte)LanguageTypes.English;
                pInstru.m_Security = (Byte)SecurityTypes.Disable;
                for (Int32 i = 0; i < pInstru.m_SecurityLevels.Length; i++) pInstru.m_SecurityLevels[i] = 9;
                pInstru.m_Batch = (Byte)BatchTypes.Disable;
                pInstru.m_Sound = 1;
                pInstru.m_LCDBright = 4;
                pInstru.m_AutoHide = 0;
                pInstru.m_AutoHide = 0;
                pInstru.m_ScanPage = 0;
                pInstru.m_ScanRate = 0;
                pInstru.m_Logout = (Byte)LogoutTypes.ViewSecurityLevels;
                pInstru.m_PswValidTime = 0;
                // IP mode is Auto only when the running executable's friendly name matches one
                // fixed name. Otherwise it is Manual.
                String sAppFriendlyName = AppDomain.CurrentDomain.FriendlyName;
                if (sAppFriendlyName == "TestAp.exe") pInstru.m_IP = (Byte)IPTypes.Auto;
                else pInstru.m_IP = (Byte)IPTypes.Manual;
                pInstru.m_IPAddress = "192.168.0.184";
                pInstru.m_IPMask = "255.255.255.0";
                pInstru.m_IPGatway = "192.168.0.1";
                pInstru.m_IPDNSServer = "168.95.1.1";
                String sIPStr1 = "", sIPStr2 = "";
                // The fixed address, mask and gateway are passed by ref, so GetIPInfo can replace
                // them with the values it reads.
                Cfg_SysInfo.GetIPInfo(ref sIPStr1, ref sIPStr2, ref pInstru.m_IPAddress, ref pInstru.m_IPMask, ref pInstru.m_IPGatway);
                pInstru.m_TcpPort = 502;
                //* 通訊埠設/
                pInstru.m_Com1_Type = (Byte)ComTypes.Disable;
                pInstru.m_Com1_Address = 0;
                pInstru.m_Com1_DataFormat = (Byte)ComDataFormatTypes.MODBUSRTU;
                pInstru.m_Com1_BaudRate = (Byte)ComBaudRateTypes.BaudRate9600;
                //* 通訊埠設/
                pInstru.m_Com2_Type = (Byte)ComTypes.Disable;
                pInstru.m_Com2_Address = 0;
                pInstru.m_Com2_DataFormat = (Byte)ComDataFormatTypes.MODBUSRTU;
                pInstru.m_Com2_BaudRate = (Byte)ComBaudRateTypes.BaudRate9600;
                //Email/
                pInstru.m_EmailEnable = 0;
                pInstru.m_SMTPHost = "";
                pInstru.m_SMTPPort = 25;
                pInstru.m_SMTPUser = "";
                pInstru.m_EmailAddr = "";
                // Only the first email slot gets an address, and the other nine are cleared.
                for (Int32 i = 0; i < 10; i++)
                {
                    if (i == 0) m_EmailAddrList[i] = "alerts@mail.example"; else m_EmailAddrList[i] = "";
                }
                pInstru.m_SmsFormat = (Byte)SmsFormatTypes.Old;
                // The memory alarm's setpoint is 5 here. ConstructTagCfg sets the shared
                // MemorySetpoint to 3.
                m_MemAlm.m_SetpointValue = 5;
                m_MemAlm.m_Job = (Byte)JobTypes.LogAlarm;
                m_MemAlm.m_Job1 = (Byte)JobTypes.None;
                m_MemAlm.m_Job2 = (Byte)JobTypes.None;
                // The user list is resized to 30 entries. Missing entries are created, user 0
                // becomes the level-9 administrator, and the rest become User2 to User30 at level
                // 1, all with the same initial password.
                Array.Resize<SecurityData>(ref DataStore.GlobalFunctions.Users, PR20_Lib.PR20_Global.MAX_SECUR);
                SecurityData[] users = DataStore.GlobalFunctions.Users;
                DataStore.GlobalFunctions.Header.SecurityDataCnt = PR20_Lib.PR20_Global.MAX_SECUR;
                for (Int32 i = 0; i < users.Length; i++)
                {
                    if (users[i] == null) users[i] = new SecurityData();
                    if (i == 0)
                    {
                        users[i].m_User = "Administrator";
                        users[i].m_SecurityLevel = 9;
                    }
                    else
                    {
                        users[i].m_User = "User" + (i + 1).ToString();
                        users[i].m_SecurityLevel = 1;
                    }
                    users[i].m_Password = "INITPSWD";
                }
            }
            // The tag dictionary is rebuilt last, after all tag names above have changed.
            ControlsLib.GlobalFunctions.UpdateTagDictionary();
        }
        /// <summary>
        /// Copies the RGB parts of the page's background color index into its stored color bytes.
        /// </summary>
        public static void IndexToColor(ref DataStore.DispData Pg)
        {
            Color c = Cfg_Base.BackColorTable[(Int32)Pg.m_Color];
            Pg.m_ColorR = c.R; Pg.m_ColorG = c.G; Pg.m_ColorB = c.B;
        }
        /// <summary>
        /// Does the same for pens, using the pen palette rather than the background table.
        /// </summary>
        public static void IndexToColor(ref DataStore.PenData Pen)
        {
            Color c = Cfg_Base.Colors[(Int32)Pen.m_Color];
            Pen.m_ColorR = c.R; Pen.m_ColorG = c.G; Pen.m_ColorB = c.B;
        }
        /// <summary>
        /// Writes the names as length-prefixed strings to Tag.def next to the assembly.
        /// FileMode.Create replaces any earlier file.
        /// </summary>
        public static void SaveDefaultTagName(List<String> Tags)
        {
            using (FileStream fs = new FileStream(PR20_Lib.PR20_Global.GetCurDir() + "\\Tag.def", System.IO.FileMode.Create))
            using (BinaryWriter w = new BinaryWriter(fs))
            {
                for (Int32 i = 0; i < Tags.Count; i++)
                    w.Write(Tags[i]);
                w.Close();
            }
        }
        /// <summary>
        /// Reads Tag.def back into Tags, replacing the list's contents. It reads length-prefixed
        /// strings until the stream position reaches the file length. FileMode.Open throws if the
        /// file does not exist.
        /// </summary>
        public static void LoadDefaultTagName(List<String> Tags)
        {
            using (FileStream fs = new FileStream(PR20_Lib.PR20_Global.GetCurDir() + "\\Tag.def", System.IO.FileMode.Open))
            using (BinaryReader r = new BinaryReader(fs))
            {
                Tags.Clear();
                while (fs.Position < fs.Length)
                    Tags.Add(r.ReadString());
                r.Close();
            }
        }
        /// <summary>
        /// This is the folder of the running assembly, which is where Tag.def is kept.
        /// </summary>
        public static String GetCurDir()
        {
            return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        /// <summary>
        /// Returns the row at RowIdx, or appends one new row when RowIdx is past the end. Only one
        /// row is added, so with 3 rows and RowIdx 7 the new row sits at index 3.
        /// </summary>
        public static DataRow GetDataRow(DataTable dt, Int32 RowIdx)
        {
            DataRow pDr = null;
            if (RowIdx >= dt.Rows.Count)
            {
                pDr = dt.NewRow();
                dt.Rows.Add(pDr);
            }
            else pDr = dt.Rows[RowIdx];
            return pDr;
        }
        /// <summary>
        /// This is true while the instrument's model is 0. LoadDefaultCfg(true) sets it to the
        /// current model.
        /// </summary>
        public static Boolean IsDefault()
        {
            return DataStore.GlobalFunctions.Instrument.m_Model == 0;
        }
        /// <summary>
        /// Turns null into an empty string, so callers can always concatenate or compare the
        /// result.
        /// </summary>
        public static String CheckString(String Str)
        {
            if (Str != null) return Str;
            else return "";
        }
        /// <summary>
        /// Sorts a job number into a parameter category and returns the prefix used to label its
        /// parameter. Jobs that are not listed give -1 and "". Print gives category 7 with no
        /// prefix.
        /// </summary>
        public static String GetJobParamType(ref Int32 ParamType, Int32 JobIdx)
        {
            ParamType = -1;
            switch (JobIdx)
            {
                case PR20_Global.JB_DO_LH_ON: case PR20_Global.JB_DO_LH_OFF: case PR20_Global.JB_DO_PROCESS: ParamType = 0; break;
                case PR20_Global.JB_EN_TIMER: case PR20_Global.JB_DS_TIMER: ParamType = 1; break;
                case PR20_Global.JB_PRST_TOLZ: case PR20_Global.JB_RST_TOLZ: case PR20_Global.JB_EN_TOLZ: case PR20_Global.JB_DS_TOLZ: ParamType = 2; break;
                case PR20_Global.JB_PRST_CNT: case PR20_Global.JB_RST_CNT: case PR20_Global.JB_INC_CNT: case PR20_Global.JB_DEC_CNT: ParamType = 3; break;
                case PR20_Global.JB_LOG_RPT: ParamType = 4; break;
                case PR20_Global.JB_RST_MINMAXAVE: ParamType = 5; break;
                case PR20_Global.JB_SEND_MAIL: case PR20_Global.JB_SEND_SMS: case PR20_Global.JB_LOG_MSG: ParamType = 6; break;
                case PR20_Global.JB_PRINT: ParamType = 7; break;
            }
            string desc = "";
            switch (ParamType)
            {
                // DO jobs use IOTypeTable[4], which is "DO".
                case 0: desc = IOTypeTable[4]; break;
                case 2: desc = "Tolz"; break;
                case 3: desc = "Cont"; break;
                case 1: desc = "Timer"; break;
                case 4: desc = "Report"; break;
                case 5: desc = "MinMaxAve"; break;
                case 6: desc = "Msg"; break;
                case 7: desc = ""; break;
            }
            return desc;
        }
        /// <summary>
        /// Fills a list with the parameter choices for one job. Each list index is the Param value
        /// that DoJob and GetJobData expect for that job.
        /// </summary>
        public static void GetJobParams(Int32 Job, ListBox.ObjectCollection items)
        {
            items.Clear();
            Int32 ParamType = -1;
            Int32 i = 0;
            String desc = GetJobParamType(ref ParamType, Job);
            switch (ParamType)
            {
                case 0:
                    // DO channels that are missing from IOSort are skipped, but labels keep the
                    // channel number, so the labels can have gaps.
                    for (i = 0; i < PR20_Global.m_nDO; i++)
                    {
                        if (PR20_Global.IOSort[3, i] == -1) continue;
                        items.Add(desc + (i + 1).ToString());
                    }
                    break;
                case 2:
                    for (i = 0; i < PR20_Lib.Cfg_Base.TolzNameListforUI.Count; i++) items.Add(PR20_Lib.Cfg_Base.TolzNameListforUI[i]);
                    break;
                case 3:
                    for (i = 0; i < PR20_Lib.Cfg_Base.ContNameListforUI.Count; i++) items.Add(PR20_Lib.Cfg_Base.ContNameListforUI[i]);
                    break;
                // "All" is added at index m_nTimer. DoJob and GetJobData treat any Param of
                // m_nTimer or more as all timers.
                case 1:
                    for (i = 0; i < PR20_Global.m_nTimer; i++) items.Add(desc + (i + 1).ToString());
                    items.Add("All");
                    break;
                case 4:
                    for (i = 0; i < PR20_Lib.Cfg_Base.ReportNameListforUI.Count; i++) items.Add(PR20_Lib.Cfg_Base.ReportNameListforUI[i]);
                    break;
                case 5:
                    for (i = 0; i < PR20_Lib.Cfg_Base.MaxMinAveNameListforUI.Count; i++)
                        items.Add(PR20_Lib.Cfg_Base.MaxMinAveNameListforUI[i]);
                    break;
                // For email and SMS, "No Message" takes index 0, which shifts Msg1 to index 1.
                // GetJobData undoes this shift with Param - 1.
                case 6:
                    if (Job == PR20_Global.JB_SEND_MAIL || Job == PR20_Global.JB_SEND_SMS)
                        items.Add("No Message");
                    for (i = 0; i < PR20_Global.MAX_MSG; i++) items.Add(desc + (i + 1).ToString());
                    break;
                case 7:
                    items.Add("Historical Data");
                    items.Add("Event List");
                    items.Add("Report List");
                    break;
            }
        }
        /// <summary>
        /// Builds a job's display text as the JobTable name plus "_" and the parameter label. For
        /// example, job 10 with Param 2 gives "Enable Timer_Timer3", and job 1 with Param 0 gives
        /// "Send Email_No Message". Jobs with no prefix, such as Print, return the bare name.
        /// </summary>
        public static String GetJobData(Int32 Job, Int32 Param)
        {
            String Str = "";
            String Str1 = "";
            Str = JobTable[Job];
            Int32 ParamType = 0;
            Int32 Param1 = Param;
            Str1 = GetJobParamType(ref ParamType, Job);
            if (Str1 != null && Str1 != "")
            {
                if (Str1 == "Timer")
                {
                    // Param values from m_nTimer up show "All Timer", matching the "All" entry in
                    // GetJobParams.
                    if (Param < PR20_Global.m_nTimer) Str1 = Str1 + (Param1 + 1).ToString();
                    else Str1 = "All Timer";
                }
                else if (Str1 == "Tolz")
                {
                    // Totalizer, counter, report and MinMaxAve labels come from name lists indexed
                    // directly by Param.
                    Str1 = PR20_Lib.Cfg_Base.TolzNameList[Param];
                }
                else if (Str1 == "Cont")
                {
                    Str1 = PR20_Lib.Cfg_Base.ContNameList[Param];
                }
                else if (Str1 == "Report")
                {
                    Str1 = PR20_Lib.Cfg_Base.ReportNameList[Param];
                }
                else if (Str1 == "MinMaxAve")
                {
                    Str1 = PR20_Lib.Cfg_Base.MaxMinAveNameList[Param];
                }
                else
                {
                    // The email/SMS index is 1-based because of the "No Message" entry. DO and Log
                    // Message indices are 0-based, so DO Param 0 shows "DO1".
                    if (Job == PR20_Global.JB_SEND_MAIL || Job == PR20_Global.JB_SEND_SMS)
                    {
                        Param = Param - 1;
                        if (Param >= 0) Str1 = Str1 + (Param + 1).ToString();
                        else Str1 = "No Message";
                    }
                    else Str1 = Str1 + (Param + 1).ToString();
                }
                // The separator goes in only when there is a parameter label.
                if (Str1 != null) Str1 = "_" + Str1;
            }
            return Str + Str1;
        }
        public static Boolean IsNumber(String value)
        {
            return ControlsLib.GlobalFunctions.IsNumber(value);
        }
        /// <summary>
        /// Returns 0 for any text that IsNumber rejects, so a bad entry and a real 0 look the same.
        /// </summary>
        public static Double GetStrValue(String value)
        {
            Double v = 0;
            if (IsNumber(value)) v = Double.Parse(value);
            return v;
        }
        /// <summary>
        /// When rounding is false the value is truncated to Dec digits first, and the "F" format
        /// then works on the already-cut value. For example, 1.239 with Dec 2 gives "1.23" without
        /// rounding and "1.24" with it. The ERROR_DATA mark is never truncated.
        /// </summary>
        public static String GetValueStr(double value, Int32 Dec, Boolean rounding)
        {
            String sValue = "";
            if (rounding == false && value != PR20_Lib.PR20_Global.ERROR_DATA) value = Truncate(value, Dec);      //去尾數
            sValue = value.ToString("F" + Dec.ToString());  //四捨六入
            return sValue;
        }
        public static Double Truncate(Double value, Int32 Dec)
        {
            // d is 10^Dec, so Dec 0 cuts to a whole number. For example, -1.239 with Dec 2 becomes
            // -123.9 and is cut toward zero to -1.23.
            Double d = Math.Pow(10, Dec);
            value = value * d;  //設定需幾位小數
            // A scaled value within floating-point error of a whole number, of either sign, is
            // that number: with Dec=2, 0.29 becomes 28.999999999999996 and the result is 0.29,
            // not 0.28. Otherwise the (Int64) cast cuts toward zero, for negative values too.
            if (Math.Abs(value - Math.Round(value)) <= Math.Max(1, Math.Abs(value)) * 1E-13) value = Math.Round(value); //進位
            else value = (Int64)value;  //捨
            // Dividing by d puts the decimal point back.
            value = value / d;  //位數放回
            return value;
        }
        /// <summary>
        /// Returns the larger decimal count of the two strings, for example 1 and 2 for "1.5" and
        /// "2.25" gives 2.
        /// </summary>
        public static Int32 GetDecimal(String V1, String V2)
        {
            Int32 D1 = GetDecimal(V1);
            Int32 D2 = GetDecimal(V2);
            if (D1 > D2) return D1; else return D2;
        }
        /// <summary>
        /// Counts the characters after the first '.'. "12.345" gives 3, and "12" or an empty string
        /// gives 0. A leading point such as ".5" gives 0 because the index must be above 0.
        /// "1.5E+10" gives 5.
        /// </summary>
        public static Int32 GetDecimal(String V)
        {
            if (V == null || V == "") return 0;
            Int32 i = V.IndexOf(".");
            Int32 D1 = 0;
            if (i > 0) D1 = V.Length - i - 1;
            return D1;
        }

        /// <summary>
        /// Refreshes the DO-process flag on every alarm, for example after job settings change.
        /// </summary>
        public static void Check_All_DOProcess()
        {
            for (Int32 i = 0; i < DataStore.GlobalFunctions.Alarms.Length; i++)
                Check_DOProcess(DataStore.GlobalFunctions.Alarms[i]);
        }
        /// <summary>
        /// m_Process is 1 when either follow-up action of the alarm is DO Process, and 0 otherwise.
        /// </summary>
        public static void Check_DOProcess(AlarmData pAlm)
        {
            if (pAlm.m_Job1 == PR20_Global.JB_DO_PROCESS || pAlm.m_Job2 == PR20_Global.JB_DO_PROCESS) pAlm.m_Process = 1;
            else pAlm.m_Process = 0;
        }
        /// <summary>
        /// Runs both follow-up actions of the indexed alarm. Because the alarm is passed in, a Log
        /// Message action names the alarm's tag rather than a timer.
        /// </summary>
        public static void AlarmEvent(Int32 index)
        {
            AlarmData alarm = DataStore.GlobalFunctions.Alarms[index];
            DoJob(alarm, 0, alarm.m_Job1, alarm.m_Job1Parm1);
            DoJob(alarm, 0, alarm.m_Job2, alarm.m_Job2Parm1);
        }
        /// <summary>
        /// Runs both actions of the indexed timer with no alarm. A Log Message action then names
        /// "Timer" with the 1-based timer number.
        /// </summary>
        public static void SchedulerEvent(Int32 index)
        {
            DataStore.ScheduleData timer = TimerCfg[index];
            DoJob(null, index, timer.m_Job1, timer.m_Job1Parm1);
            DoJob(null, index, timer.m_Job2, timer.m_Job2Parm1);
        }
        //由於Timer是用zero_base offset來做動作存取, apTimerCfg是直接是從1開始, 所以不需加1。由任何的Act都是zero_base offset, 而不是從1開始的。
        //When Control/Act from Host, because host sends 1-Base number, we must -1.
        public static void DoJob(AlarmData pAlm, Int32 TmrIdx, Int32 Job, Int32 Param)
        {
            // Param is a 0-based index into the list the job uses. For timers, counters,
            // totalizers and MinMaxAve, the listed checks choose between one item and all items.
            // Unknown job numbers do nothing.
            switch (Job)
            {
                // Email and SMS jobs carry out no action in this switch.
                case PR20_Global.JB_SEND_MAIL:
                    break;
                case PR20_Global.JB_SEND_SMS:
                    break;
                // Starting, stopping and dumping are handed to HorzBar by function name.
                case JB_STOP:
                    HorzBar.FuncCall("StopDataLog");
                    break;
                case JB_START:
                    HorzBar.FuncCall("StartDataLog");
                    break;
                case PR20_Global.JB_SOUND:
                    ControlsLib.GlobalFunctions.StopSound = false;
                    break;
                case PR20_Global.JB_DUMP:
                    HorzBar.FuncCall("DumpAlarmandData");
                    break;
                // Latch on and latch off write a fixed level to DO Param, through SetDO.
                case PR20_Global.JB_DO_LH_ON:
                    SetDO(Param, true);
                    break;
                case PR20_Global.JB_DO_LH_OFF:
                    SetDO(Param, false);
                    break;
                // DO Process follows the alarm: the output is driven with true while AlarmStatus
                // is 2 and false otherwise. Without an alarm, as for timers, it does nothing.
                case PR20_Global.JB_DO_PROCESS:
                    if (pAlm != null) DataProcessor.DOs[Param].SetDOProcess(pAlm.AlarmStatus == 2);
                    break;
                // A Param below m_nTimer selects one timer. Any larger value, the "All" entry,
                // applies to every timer.
                case PR20_Global.JB_EN_TIMER:
                    if (Param < m_nTimer) TimerCfg[Param].m_Action = 1;
                    else
                    {
                        for (int i = 0; i < PR20_Global.m_nTimer; i++) TimerCfg[i].m_Action = 1;
                    }
                    break;
                case PR20_Global.JB_DS_TIMER:
                    if (Param < m_nTimer) TimerCfg[Param].m_Action = 0;
                    else
                    {
                        for (int i = 0; i < PR20_Global.m_nTimer; i++) TimerCfg[i].m_Action = 0;
                    }
                    break;
                // A non-negative TolzIdxList entry means Param names one totalizer. A negative
                // entry applies the action to all of them. The counter and MinMaxAve cases below
                // use the same rule.
                case PR20_Global.JB_PRST_TOLZ:
                    if (PR20_Lib.Cfg_Base.TolzIdxList[Param] >= 0) DataProcessor.Tolzs[Param].Preset();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Tolzs.Length; i++) DataProcessor.Tolzs[i].Preset();
                    }
                    break;
                case PR20_Global.JB_RST_TOLZ:
                    if (PR20_Lib.Cfg_Base.TolzIdxList[Param] >= 0) DataProcessor.Tolzs[Param].Reset();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Tolzs.Length; i++) DataProcessor.Tolzs[i].Reset();
                    }
                    break;
                case PR20_Global.JB_EN_TOLZ:
                    if (PR20_Lib.Cfg_Base.TolzIdxList[Param] >= 0) DataProcessor.Tolzs[Param].Enable();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Tolzs.Length; i++) DataProcessor.Tolzs[i].Enable();
                    }
                    break;
                case PR20_Global.JB_DS_TOLZ:
                    if (PR20_Lib.Cfg_Base.TolzIdxList[Param] >= 0) DataProcessor.Tolzs[Param].Disable();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Tolzs.Length; i++) DataProcessor.Tolzs[i].Disable();
                    }
                    break;
                case JB_PRST_CNT:
                    if (PR20_Lib.Cfg_Base.ContIdxList[Param] >= 0) DataProcessor.Conts[Param].Preset();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Conts.Length; i++) DataProcessor.Conts[i].Preset();
                    }
                    break;
                case PR20_Global.JB_RST_CNT:
                    if (PR20_Lib.Cfg_Base.ContIdxList[Param] >= 0) DataProcessor.Conts[Param].Reset();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Conts.Length; i++) DataProcessor.Conts[i].Reset();
                    }
                    break;
                case PR20_Global.JB_INC_CNT:
                    if (PR20_Lib.Cfg_Base.ContIdxList[Param] >= 0) DataProcessor.Conts[Param].Inc();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Conts.Length; i++) DataProcessor.Conts[i].Inc();
                    }
                    break;
                case PR20_Global.JB_DEC_CNT:
                    if (PR20_Lib.Cfg_Base.ContIdxList[Param] >= 0) DataProcessor.Conts[Param].Dec();
                    else
                    {
                        for (int i = 0; i < DataProcessor.Conts.Length; i++) DataProcessor.Conts[i].Dec();
                    }
                    break;
                case PR20_Global.JB_LOG_RPT:
                    ReportCtrl.LogReport(Param);
                    break;
                // For MinMaxAve, the all-items case goes through DataProcessor.ResetAllCalculators
                // instead of a loop.
                case PR20_Global.JB_RST_MINMAXAVE:
                    if (PR20_Lib.Cfg_Base.MaxMinAveIdxList[Param] >= 0) DataProcessor.Calculators[Param].Reset();
                    else DataProcessor.ResetAllCalculators();
                    break;
                // The main form's public LogEvent method is found by reflection and called with
                // "Set define", a source name and the message text of MsgCfg[Param]. If the form
                // has no such method, nothing is logged.
                case PR20_Global.JB_LOG_MSG:
                    MethodInfo method = ControlsLib.GlobalFunctions.m_MainForm.GetType().GetMethod("LogEvent");
                    if (method != null)
                    {
                        // The source is the alarm's tag name when there is an alarm. A timer
                        // without an alarm gives "Timer" plus its 1-based number. "Operate" is
                        // used only when there is no alarm and TmrIdx is negative.
                        if (pAlm != null)
                        {
                            method.Invoke(ControlsLib.GlobalFunctions.m_MainForm, new Object[] { "Set define", DataStore.GlobalFunctions.TagDictionary[pAlm.m_Tag], MsgCfg[Param].m_Tag.ValueString });
                        }
                        else if (TmrIdx >= 0)
                        {
                            method.Invoke(ControlsLib.GlobalFunctions.m_MainForm, new Object[] { "Set define", "Timer" + (TmrIdx + 1).ToString(), MsgCfg[Param].m_Tag.ValueString });
                        }
                        else
                        {
                            method.Invoke(ControlsLib.GlobalFunctions.m_MainForm, new Object[] { "Set define", "Operate", MsgCfg[Param].m_Tag.ValueString });
                        }
                    }
                    break;
                default: break;
            }
        }
        /// <summary>
        /// m_Reverse inverts the output level. With m_Reverse 0, on writes 1 and off writes 0. With
        /// m_Reverse 1, on writes 0 and off writes 1.
        /// </summary>
        public static void SetDO(Int32 Idx, Boolean On)
        {
            if (On) DOCfg[Idx].m_Tag.ValueDouble = (1 - DOCfg[Idx].m_Tag.m_Reverse);
            else DOCfg[Idx].m_Tag.ValueDouble = DOCfg[Idx].m_Tag.m_Reverse;
        }
    }
}
