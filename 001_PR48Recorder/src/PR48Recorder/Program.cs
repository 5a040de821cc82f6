using System;
using System.Threading;
using System.Windows.Forms;

namespace PR48Recorder
{
    static class Program
    {
        /// <summary>
        /// One instance at a time: the mutex is owned by this thread until Application_ApplicationExit
        /// releases it. args[0] is passed on as "Type^LoginIndex" (see the MainForm constructor).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew;
            RecorderGlobal.appMutex = new Mutex(true, "PR48Recorder", out createdNew);
            if (!createdNew)
                return;
            // Started as the program itself: OpenCfgTimer_Tick closes the window when this is false.
            RecorderGlobal.m_CreateOLEServer = true;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }
    }
}
