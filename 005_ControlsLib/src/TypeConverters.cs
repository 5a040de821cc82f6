using System.ComponentModel;

namespace ControlsLib
{
    // Design-time converters named by [TypeConverter] attributes; at run time they only
    // convert strings as StringConverter does.

    /// <summary> CutawayControl.TagBinding. </summary>
    public class DigAnaConverter : StringConverter
    {
    }

    /// <summary> CutawayControl.ControlType. </summary>
    public class StringsConverters : StringConverter
    {
    }

    /// <summary> FormatData.DateFormat. </summary>
    public class DateConverter : StringConverter
    {
    }

    /// <summary> FormatData.TimeFormat. </summary>
    public class TimeConverter : StringConverter
    {
    }
}
