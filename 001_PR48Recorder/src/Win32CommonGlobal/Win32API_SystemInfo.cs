/*
 * Wraps kernel32 calls for the Windows and system directories, processor, memory, clock and locale
 * data, and adds static helpers that check and measure decimal number strings using the user's
 * locale decimal separator. The constructor reads the two directory paths once into read-only
 * fields. The structs and the enum are the marshalled shapes and selectors the extern calls take.
 * GetDecSymbol asks GetLocaleInfo for the current user's decimal separator; Is_Number,
 * CompDecimal, RangeDecimal and GetDecimal each call it anew and look only at its first character.
 * The static helpers share no state, so they need no instance and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

namespace Win32CommonGlobal
{
    public class Win32API_SystemInfo
    {
        /// <summary>
        /// Windows directory path as filled in by the constructor; it stays fixed for the life of
        /// the instance.
        /// </summary>
        public readonly string winPath;
        /// <summary>
        /// System directory path, read right after winPath through the same buffer.
        /// </summary>
        public readonly string winSystem32Path;

        /// <summary>
        /// Both directory calls write into the caller's StringBuilder, so its capacity must be at
        /// least the count passed alongside it.
        /// </summary>
        [DllImport("kernel32")]
        public static extern void GetWindowsDirectory(StringBuilder WinDir,int count);
        [DllImport("kernel32")]
        public static extern void GetSystemDirectory(StringBuilder SysDir, int count);
        /// <summary>
        /// The struct is filled in place through ref, and C# structs default to sequential layout,
        /// so the field order must stay the same as the native structure.
        /// </summary>
        [DllImport("kernel32")]
        public static extern void GetSystemInfo(ref CPU_INFO cpuinfo);
        [DllImport("kernel32")]
        public static extern void GlobalMemoryStatus(ref MEMORY_INFO meminfo);
        [DllImport("kernel32")]
        public static extern void GetSystemTime(ref SYSTEMTIME_INFO stinfo);
        [DllImport("kernel32.dll")]
        public static extern UInt32 GetUserDefaultLCID();
        /// <summary>
        /// Returns the number of characters written, counting the terminating null, or 0 on
        /// failure; SetLastError lets that failure code be read with Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetLocaleInfo(UInt32 Locale, LCTYPE LCType, [Out] StringBuilder lpLCData, int cchData);

        public Win32API_SystemInfo()
        {
            // One 256-character buffer serves both paths, and the 256 passed to each call matches
            // its capacity so the native side stays within it.
            StringBuilder pathBuffer = new StringBuilder(256);
            GetWindowsDirectory(pathBuffer, 256);
            winPath = pathBuffer.ToString();
            // The length is reset to zero so the builder starts empty before the system directory
            // is written into it.
            pathBuffer.Remove(0, pathBuffer.Length);
            GetSystemDirectory(pathBuffer, 256);
            winSystem32Path = pathBuffer.ToString();
            pathBuffer = null;
        }

        /// <summary>
        /// Layout mirrors the native SYSTEM_INFO: the addresses and the processor mask are
        /// pointer-sized, the processor level and revision 16 bits.
        /// </summary>
        public struct CPU_INFO
        {   //Sub-Structure in Win32API_SystemInfo
            /// <summary>
            /// In the native structure these four bytes are shared with the processor architecture
            /// word and a reserved word, so both are read through this one field.
            /// </summary>
            public UInt32 dwOemId;
            public UInt32 dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public UInt32 dwNumberOfProcessors;
            public UInt32 dwProcessorType;
            public UInt32 dwAllocationGranularity;
            public UInt16 dwProcessorLevel;
            public UInt16 dwProcessorRevision;
        }
        /// <summary>
        /// Layout mirrors the native MEMORYSTATUS: the sizes are pointer-sized, so a 32-bit
        /// process sees at most 4 GB.
        /// </summary>
        public struct MEMORY_INFO
        {   //Sub-Structure in Win32API_SystemInfo
            public UInt32 dwLength;
            /// <summary>
            /// Percentage, from 0 to 100, of physical memory in use.
            /// </summary>
            public UInt32 dwMemoryLoad;
            public UIntPtr dwTotalPhys;
            public UIntPtr dwAvailPhys;
            public UIntPtr dwTotalPageFile;
            public UIntPtr dwAvailPageFile;
            public UIntPtr dwTotalVirtual;
            public UIntPtr dwAvailVirtual;
        }
        public struct SYSTEMTIME_INFO
        {   //Sub-structure in Win32API_SystemInfo
            /// <summary>
            /// Filled by GetSystemTime in UTC as eight 16-bit fields in native SYSTEMTIME order, so
            /// reordering them would mix up the values.
            /// </summary>
            public UInt16 wYear;
            public UInt16 wMonth;
            /// <summary>
            /// Counts from 0 for Sunday.
            /// </summary>
            public UInt16 wDayOfWeek;
            public UInt16 wDay;
            public UInt16 wHour;
            public UInt16 wMinute;
            public UInt16 wSecond;
            public UInt16 wMilliseconds;
        }

        /// <summary>
        /// The uint base type matches the native LCTYPE parameter and lets the high flag values
        /// fit.
        /// </summary>
        public enum LCTYPE : uint
        {
            /// <summary>
            /// The first three members are modifier flags meant to be combined, with a bitwise OR,
            /// with one of the selector values below rather than passed alone.
            /// </summary>
            LOCALE_NOUSEROVERRIDE = 0x80000000,  
            LOCALE_RETURN_NUMBER = 0x20000000,
            LOCALE_RETURN_GENITIVE_NAMES = 0x10000000, 
            /// <summary>
            /// Each remaining member selects one piece of locale data for GetLocaleInfo; in this
            /// class only LOCALE_SDECIMAL is used, by GetDecSymbol.
            /// </summary>
            LOCALE_SLOCALIZEDDISPLAYNAME = 0x00000002,
            LOCALE_SENGLISHDISPLAYNAME = 0x00000072,   
            LOCALE_SNATIVEDISPLAYNAME = 0x00000073,    
            LOCALE_SLOCALIZEDLANGUAGENAME = 0x0000006f,
            LOCALE_SENGLISHLANGUAGENAME = 0x00001001, 
            LOCALE_SNATIVELANGUAGENAME = 0x00000004,   
            LOCALE_SLOCALIZEDCOUNTRYNAME = 0x00000006, 
            LOCALE_SENGLISHCOUNTRYNAME = 0x00001002,   
            LOCALE_SNATIVECOUNTRYNAME = 0x00000008,    
            LOCALE_SABBREVLANGNAME = 0x00000003,       
            LOCALE_ICOUNTRY = 0x00000005,              
            LOCALE_SABBREVCTRYNAME = 0x00000007,       
            LOCALE_IGEOID = 0x0000005b,               
            LOCALE_IDEFAULTLANGUAGE = 0x00000009,      
            LOCALE_IDEFAULTCOUNTRY = 0x0000000A,       
            LOCALE_IDEFAULTCODEPAGE = 0x0000000B,      
            LOCALE_IDEFAULTANSICODEPAGE = 0x00001004,  
            LOCALE_IDEFAULTMACCODEPAGE = 0x00001011,   
            LOCALE_SLIST = 0x0000000C,               
            LOCALE_IMEASURE = 0x0000000D,              
            LOCALE_SDECIMAL = 0x0000000E,              
            LOCALE_STHOUSAND = 0x0000000F,             
            LOCALE_SGROUPING = 0x00000010,             
            LOCALE_IDIGITS = 0x00000011,               
            LOCALE_ILZERO = 0x00000012,                
            LOCALE_INEGNUMBER = 0x00001010,            
            LOCALE_SNATIVEDIGITS = 0x00000013,         
            LOCALE_SCURRENCY = 0x00000014,             
            LOCALE_SINTLSYMBOL = 0x00000015,           
            LOCALE_SMONDECIMALSEP = 0x00000016,        
            LOCALE_SMONTHOUSANDSEP = 0x00000017,       
            LOCALE_SMONGROUPING = 0x00000018,          
            LOCALE_ICURRDIGITS = 0x00000019,           
            LOCALE_IINTLCURRDIGITS = 0x0000001A,       
            LOCALE_ICURRENCY = 0x0000001B,           
            LOCALE_INEGCURR = 0x0000001C,             
            LOCALE_SDATE = 0x0000001D,                 
            LOCALE_STIME = 0x0000001E,                 
            LOCALE_SSHORTDATE = 0x0000001F,            
            LOCALE_SLONGDATE = 0x00000020,             
            LOCALE_STIMEFORMAT = 0x00001003,           
            LOCALE_IDATE = 0x00000021,                 
            LOCALE_ILDATE = 0x00000022,                
            LOCALE_ITIME = 0x00000023,                 
            LOCALE_ITIMEMARKPOSN = 0x00001005,         
            LOCALE_ICENTURY = 0x00000024,             
            LOCALE_ITLZERO = 0x00000025,              
            LOCALE_IDAYLZERO = 0x00000026,            
            LOCALE_IMONLZERO = 0x00000027,            
            LOCALE_S1159 = 0x00000028,              
            LOCALE_S2359 = 0x00000029,             
            LOCALE_ICALENDARTYPE = 0x00001009,         
            LOCALE_IOPTIONALCALENDAR = 0x0000100b,     
            LOCALE_IFIRSTDAYOFWEEK = 0x0000100c,       
            LOCALE_IFIRSTWEEKOFYEAR = 0x0000100d,      
            LOCALE_SDAYNAME1 = 0x0000002A,            
            LOCALE_SDAYNAME2 = 0x0000002B,             
            LOCALE_SDAYNAME3 = 0x0000002C,             
            LOCALE_SDAYNAME4 = 0x0000002D,             
            LOCALE_SDAYNAME5 = 0x0000002E,             
            LOCALE_SDAYNAME6 = 0x0000002F,             
            LOCALE_SDAYNAME7 = 0x00000030,             
            LOCALE_SABBREVDAYNAME1 = 0x00000031,       
            LOCALE_SABBREVDAYNAME2 = 0x00000032,       
            LOCALE_SABBREVDAYNAME3 = 0x00000033,       
            LOCALE_SABBREVDAYNAME4 = 0x00000034,       
            LOCALE_SABBREVDAYNAME5 = 0x00000035,       
            LOCALE_SABBREVDAYNAME6 = 0x00000036,       
            LOCALE_SABBREVDAYNAME7 = 0x00000037,       
            LOCALE_SMONTHNAME1 = 0x00000038,           
            LOCALE_SMONTHNAME2 = 0x00000039,           
            LOCALE_SMONTHNAME3 = 0x0000003A,           
            LOCALE_SMONTHNAME4 = 0x0000003B,           
            LOCALE_SMONTHNAME5 = 0x0000003C,           
            LOCALE_SMONTHNAME6 = 0x0000003D,           
            LOCALE_SMONTHNAME7 = 0x0000003E,           
            LOCALE_SMONTHNAME8 = 0x0000003F,           
            LOCALE_SMONTHNAME9 = 0x00000040,           
            LOCALE_SMONTHNAME10 = 0x00000041,          
            LOCALE_SMONTHNAME11 = 0x00000042,          
            LOCALE_SMONTHNAME12 = 0x00000043,          
            LOCALE_SMONTHNAME13 = 0x0000100e,          
            LOCALE_SABBREVMONTHNAME1 = 0x00000044,     
            LOCALE_SABBREVMONTHNAME2 = 0x00000045,     
            LOCALE_SABBREVMONTHNAME3 = 0x00000046,     
            LOCALE_SABBREVMONTHNAME4 = 0x00000047,     
            LOCALE_SABBREVMONTHNAME5 = 0x00000048,     
            LOCALE_SABBREVMONTHNAME6 = 0x00000049,     
            LOCALE_SABBREVMONTHNAME7 = 0x0000004A,     
            LOCALE_SABBREVMONTHNAME8 = 0x0000004B,     
            LOCALE_SABBREVMONTHNAME9 = 0x0000004C,     
            LOCALE_SABBREVMONTHNAME10 = 0x0000004D,    
            LOCALE_SABBREVMONTHNAME11 = 0x0000004E,    
            LOCALE_SABBREVMONTHNAME12 = 0x0000004F,    
            LOCALE_SABBREVMONTHNAME13 = 0x0000100F,    
            LOCALE_SPOSITIVESIGN = 0x00000050,         
            LOCALE_SNEGATIVESIGN = 0x00000051,         
            LOCALE_IPOSSIGNPOSN = 0x00000052,          
            LOCALE_INEGSIGNPOSN = 0x00000053,          
            LOCALE_IPOSSYMPRECEDES = 0x00000054,       
            LOCALE_IPOSSEPBYSPACE = 0x00000055,        
            LOCALE_INEGSYMPRECEDES = 0x00000056,       
            LOCALE_INEGSEPBYSPACE = 0x00000057,        
            LOCALE_FONTSIGNATURE = 0x00000058,         
            LOCALE_SISO639LANGNAME = 0x00000059,       
            LOCALE_SISO3166CTRYNAME = 0x0000005A,      
            LOCALE_IDEFAULTEBCDICCODEPAGE = 0x00001012, 
            LOCALE_IPAPERSIZE = 0x0000100a,            
            LOCALE_SENGCURRNAME = 0x00001007,          
            LOCALE_SNATIVECURRNAME = 0x00001008,       
            LOCALE_SYEARMONTH = 0x00001006,            
            LOCALE_SSORTNAME = 0x00001013,             
            LOCALE_IDIGITSUBSTITUTION = 0x00001014,    
            LOCALE_SNAME = 0x0000005c,                
            LOCALE_SDURATION = 0x0000005d,         
            LOCALE_SKEYBOARDSTOINSTALL = 0x0000005e,
            LOCALE_SSHORTESTDAYNAME1 = 0x00000060,  
            LOCALE_SSHORTESTDAYNAME2 = 0x00000061,
            LOCALE_SSHORTESTDAYNAME3 = 0x00000062,  
            LOCALE_SSHORTESTDAYNAME4 = 0x00000063,
            LOCALE_SSHORTESTDAYNAME5 = 0x00000064,  
            LOCALE_SSHORTESTDAYNAME6 = 0x00000065,
            LOCALE_SSHORTESTDAYNAME7 = 0x00000066, 
            LOCALE_SISO639LANGNAME2 = 0x00000067, 
            LOCALE_SISO3166CTRYNAME2 = 0x00000068, 
            LOCALE_SNAN = 0x00000069,               
            LOCALE_SPOSINFINITY = 0x0000006a,       
            LOCALE_SNEGINFINITY = 0x0000006b,      
            LOCALE_SSCRIPTS = 0x0000006c,           
            LOCALE_SPARENT = 0x0000006d,         
            LOCALE_SCONSOLEFALLBACKNAME = 0x0000006e,
        }	
        /// <summary>
        /// Returns the current user's decimal separator in a builder of up to 10 characters,
        /// terminator included. Callers read only its first character, so a multi-character
        /// separator is matched by that character alone. Each helper calls this anew, so a change
        /// to the user's settings shows up on the next call.
        /// </summary>
        public static StringBuilder GetDecSymbol()
        {
            StringBuilder e=new StringBuilder(10);
            UInt32 id = GetUserDefaultLCID();
            // A zero result means GetLocaleInfo failed, and the code then sets '.' as the first
            // character.
            if (GetLocaleInfo(id, LCTYPE.LOCALE_SDECIMAL, e, 10)==0)
                e[0] = '.';
            return e;
        }
        /// <summary>
        /// Checks that a string looks like a plain decimal number: digits, an optional leading '-',
        /// and at most one decimal separator that is not first. With '.' as the separator, "-12.5"
        /// and "-.5" pass, while "1-2", ".5" and "1.2.3" fail. An empty string is rejected, and a
        /// null string throws when its Length is read.
        /// </summary>
        public static bool Is_Number(string NoStr)
        {
            StringBuilder TmpInfo = null;
            string CompStr = NoStr;
            int NoStr_Length = NoStr.Length;
            int i;
            // Counts the decimal separators seen after the first position; a second one makes the
            // string fail.
            int OneTime = 0;
            bool IsNumber = true;
            TmpInfo = GetDecSymbol();

            if (NoStr_Length > 0)
            {
                // The loop does not stop at the first bad character; inside it IsNumber only ever
                // goes from true to false.
                for (i = 0; i < NoStr_Length; i++)
                {
                    if ((CompStr[i] == TmpInfo[0]) || (CompStr[i] == '-') || (CompStr[i] >= '0' && CompStr[i] <= '9'))
                    {
                        // Past the first position a minus sign always fails, and a separator
                        // passes only the first time it appears.
                        if (i > 0)
                        {
                            if (CompStr[i] == '-')
                                IsNumber = false;
                            else if (CompStr[i] == TmpInfo[0])
                            {
                                if (OneTime > 0)
                                    IsNumber = false;
                                else
                                    OneTime++;
                            }
                        }
                        else if (i == 0)
                        {
                            // At position 0 a minus sign or a digit is fine, but a leading
                            // separator fails.
                            if (CompStr[i] == TmpInfo[0])
                                IsNumber = false;
                        }
                    }
                    else
                        IsNumber = false;
                }
            }
            else
                IsNumber = false;

            // This exact literal is accepted whatever the checks above decided, even though its
            // 'E' and '+' would fail them.
            if (NoStr == "1.7E+308")
                IsNumber = true;

            return IsNumber;
        }

        /// <summary>
        /// Counts the digits after the first decimal separator in each value and reports whether
        /// the two counts are equal; Decimal receives the larger count either way. For "12.345" and
        /// "1.5" the counts are 3 and 1, so Decimal becomes 3 and the result is false; "2.50" and
        /// "7.25" give true with Decimal 2.
        /// </summary>
        public static bool CompDecimal(string Value1, string Value2, ref int Decimal)
        {
            StringBuilder TmpInfo = GetDecSymbol();
            int Value1_Decimal = 0;
            int Value2_Decimal = 0;
            int tmp_index;
            int str_length;

            tmp_index = Value1.IndexOf(TmpInfo[0]);
            str_length = Value1.Length;
            // A separator at index 0 is treated like no separator, so ".5" counts as 0 decimals,
            // the same as "12".
            if (tmp_index > 0)
                Value1_Decimal = str_length - tmp_index - 1;
            else
                Value1_Decimal = 0;

            tmp_index = Value2.IndexOf(TmpInfo[0]);
            str_length = Value2.Length;
            if (tmp_index > 0)
                Value2_Decimal = str_length - tmp_index - 1;
            else
                Value2_Decimal = 0;

            if (Value1_Decimal == Value2_Decimal)
            {
                Decimal = Value1_Decimal;
                return true;
            }
            else
            {
                if (Value1_Decimal > Value2_Decimal)
                    Decimal = Value1_Decimal;
                else
                    Decimal = Value2_Decimal;

                return false;
            }
        }

        /// <summary>
        /// Unlike CompDecimal and GetDecimal, the count here includes the separator itself.
        /// "12.345" gives 6 - 2 = 4 and "1.5" gives 3 - 1 = 2, so the result is 4. A value without
        /// a separator after its first position gives 0.
        /// </summary>
        public static int RangeDecimal(string Value1, string Value2)
        {
            StringBuilder TmpInfo = GetDecSymbol();
            int Value1_Decimal = 0;
            int Value2_Decimal = 0;
            int tmp_index;
            int str_length;

            tmp_index = Value1.IndexOf(TmpInfo[0]);
            str_length = Value1.Length;
            if (tmp_index > 0)
                Value1_Decimal = str_length - tmp_index;
            else
                Value1_Decimal = 0;

            // A null second value is allowed and returns the first value's count alone; a null
            // first value throws at IndexOf.
            if (Value2 == null)
                return Value1_Decimal;

            tmp_index = Value2.IndexOf(TmpInfo[0]);
            str_length = Value2.Length;
            if (tmp_index > 0)
                Value2_Decimal = str_length - tmp_index;
            else
                Value2_Decimal = 0;

            // On a tie Value2_Decimal is returned, which then equals Value1_Decimal.
            if (Value1_Decimal > Value2_Decimal)
                return Value1_Decimal;
            else
                return Value2_Decimal;
        }

        /// <summary>
        /// Returns the number of characters after the first decimal separator. For example "3.1416"
        /// gives 6 - 1 - 1 = 4, while a value with no separator, or with one only at index 0, gives
        /// 0.
        /// </summary>
        public static int GetDecimal(string Value1)
        {
            StringBuilder TmpInfo = GetDecSymbol();
            int Value1_Decimal = 0;
            int tmp_index;
            int str_length;

            tmp_index = Value1.IndexOf(TmpInfo[0]);
            str_length = Value1.Length;
            if (tmp_index > 0)
                Value1_Decimal = str_length - tmp_index - 1;
            else
                Value1_Decimal = 0;

            return Value1_Decimal;
        }
    }
}
