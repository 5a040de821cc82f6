using System.Reflection;
using DataStore;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Each call looks up a public method of the given name on the main form by reflection. When
    /// none exists, the call does nothing and StartVoiceRecord reports success.
    /// </summary>
    public class AudioFunctions
    {
        public static bool StartVoiceRecord(string FileName)
        {
            bool RetVal = true;
            MethodInfo MI = GlobalFunctions.m_MainForm.GetType().GetMethod("StartRecording");
            if (MI != null)
                RetVal =(bool) MI.Invoke(GlobalFunctions.m_MainForm, new object[] { FileName });
            return RetVal;
        }
        public static void StopVoiceRecord()
        {
            MethodInfo MI = GlobalFunctions.m_MainForm.GetType().GetMethod("StopRecording");
            if (MI != null)
                MI.Invoke(GlobalFunctions.m_MainForm, new object[] { });
        }
        public static void PlaySound(string FileName)
        {
            MethodInfo MI = GlobalFunctions.m_MainForm.GetType().GetMethod("PlaySound");
            if (MI != null)
                MI.Invoke(GlobalFunctions.m_MainForm, new object[] { FileName, "One time" });
        }
        public static void StopSound()
        {
            MethodInfo MI = GlobalFunctions.m_MainForm.GetType().GetMethod("StopSound");
            if (MI != null)
                MI.Invoke(GlobalFunctions.m_MainForm, new object[] { });
        }
    }
}
