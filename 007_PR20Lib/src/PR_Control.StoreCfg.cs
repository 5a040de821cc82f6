using System;
using System.Threading;

namespace PR20_Lib
{
    public partial class PR_Control
    {
        /// <summary>
        /// Body of StoreCfgThread: until StopThread is set, writes the configuration whenever the
        /// defaults were loaded (m_SaveDefCfg) or the config dialog changed something (SaveFlg),
        /// and flushes the queued reports, so the UI thread never waits on the storage.
        /// </summary>
        static void StoreCfg()
        {
            while (!StopThread)
            {
                if (m_SaveDefCfg || SaveFlg)
                {
                    m_SaveDefCfg = false;
                    SaveFlg = false;
                    SaveConfig();
                }
                if (DataStore.GlobalFunctions.DataStorePath != null)
                    ReportCtrl.SaveReport();
                Thread.Sleep(1000);
            }
        }
    }
}
