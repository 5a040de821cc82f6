using System;
using System.Globalization;

namespace LanguageTool
{
    /// <summary>
    /// The program's static entry to one MyLanguage engine (m_LangCtrl), created by CreateLanguage.
    /// </summary>
    public static class LangFuncs
    {
        /// <summary>
        /// Version given to MyLanguage: language files whose [Infor] Version is below it are filled
        /// in from the built-in tables.
        /// </summary>
        private const int LanguageVer = 1;

        public static MyLanguage m_LangCtrl = null;

        /// <summary>
        /// The languages found in the folder, as the caller stores them from GetLanguageList.
        /// </summary>
        public static String[] sLanguageList;

        /// <summary>
        /// The fixed list whose index is stored in the registry value MultiLanguage.
        /// </summary>
        public static String[] LanguageList = MyLanguage.DefaultLanguages.ToArray();

        /// <summary>
        /// Creates or refreshes the language files in folder. The only call passes a null
        /// exceptionCallback and syncType 0; no other mode is known.
        /// </summary>
        public static void CreateLanguage(String folder, Action<Exception> exceptionCallback, int syncType)
        {
            m_LangCtrl = new MyLanguage(folder, LanguageVer);
        }

        public static String[] GetLanguageList()
        {
            return m_LangCtrl.GetLangList();
        }

        /// <summary>
        /// The UI culture's language ("French" for fr-FR) when its file exists, otherwise English.
        /// </summary>
        public static String DetermineDefaultLanguage()
        {
            String name = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
            return m_LangCtrl.m_List.Contains(name) ? name : "English";
        }

        public static void SetLanguage(int index)
        {
            m_LangCtrl.SetLanguage(index);
        }

        /// <summary>
        /// Before CreateLanguage the key itself is returned.
        /// </summary>
        public static String GetString(String key)
        {
            return (m_LangCtrl == null) ? key : m_LangCtrl.GetString(key);
        }

        /// <summary>
        /// The rows of a followed by the rows of b; a null array adds no rows.
        /// </summary>
        public static String[,] MergeStringArray(String[,] a, String[,] b)
        {
            if (a == null) return b;
            if (b == null) return a;

            int cols = a.GetLength(1);
            int rows = a.GetLength(0);
            String[,] result = new String[rows + b.GetLength(0), cols];

            for (int i = 0; i < result.GetLength(0); i++)
                for (int j = 0; j < cols; j++)
                    result[i, j] = (i < rows) ? a[i, j] : b[i - rows, j];

            return result;
        }
    }
}
