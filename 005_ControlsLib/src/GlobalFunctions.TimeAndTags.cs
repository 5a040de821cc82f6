using System;
using System.Windows.Forms;

namespace ControlsLib
{
    public partial class GlobalFunctions
    {
        public static TimeSpan m_1s = new TimeSpan(0, 0, 1);
        public static TimeSpan m_1Day = new TimeSpan(1, 0, 0, 0);

        public static DateTime CurSystemTime { get { return DateTime.Now; } }

        /// <summary>
        /// The folder of the recorder's own data.
        /// </summary>
        public static string InternalStorage { get { return GetFilePath(DataLocations.InternalStorage); } }

        /// <summary>
        /// Rebuilds the tag name and alias lists from the tags, and TagList and TagTypeList,
        /// whose types GetTagType gives for a name of either list.
        /// </summary>
        public static void UpdateTagDictionary()
        {
            UpdateTagNames();
            TagList.Clear();
            TagTypeList.Clear();
            UpdateTagList(TagList, TagTypeList);
        }

        /// <summary>
        /// The scan rate of a tag source; 1 for a source that is not a tag.
        /// </summary>
        public static int GetScanRate(String TagSource)
        {
            int Idx = GetTagIndex(TagSource);
            if (Idx >= 0)
                return DataStore.GlobalFunctions.Tags[Idx].m_ScanRate;
            else
                return 1;
        }

        public static DialogResult ShowMsg(string Msg)
        {
            return ShowMsg(Msg, "", MessageBoxButtons.OK);
        }
    }
}
