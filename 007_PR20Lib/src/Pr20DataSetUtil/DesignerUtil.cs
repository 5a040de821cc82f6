/*
 * Checks the public key token of the core library, the assembly that defines int, by matching the
 * end of its full name against one of two fixed strings.
 */
using System;
using System.Reflection;

namespace Pr20DataSetUtil
{
    public class DesignerUtil
    {
        public static bool IsDesignTime()
        {
            Assembly entryAsm = typeof(int).Assembly;
            if (entryAsm != null)
            {
                // Upper-casing the full name lets the match ignore case; the two methods test
                // different strings, so both can return false.
                if (entryAsm.FullName.ToUpper().EndsWith("B77A5C561934E089"))
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsRunTime()
        {
            Assembly entryAsm = typeof(int).Assembly;
            if (entryAsm != null)
            {
                if (entryAsm.FullName.ToUpper().EndsWith("969DB8053D3322AC"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
