namespace LanguageTool
{
    public class Language
    {
        /// <summary>
        /// Keys of the built-in Terms table, passed to LangFuncs.GetString.
        /// </summary>
        public static class String
        {
            public const string OK = "OK";
            public const string Cancel = "Cancel";
            public const string Input = "Input";
            public const string Range = "Range";
            public const string InvalidValueMsg = "InvalidValueMsg";
        }
    }
}
