using System;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The marker page.
    /// </summary>
    public class MarkerForm : PageForm
    {
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemMarker");
        }

        public void GetMarkerData()
        {
        }

        public bool ApplyMarkerData()
        {
            return true;
        }
    }
}
