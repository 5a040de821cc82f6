// Stand-in for the recorder's firmware program (not in the repository): see RecorderForm.
using System;
using System.Windows.Forms;

namespace Recorder
{
    static class Program
    {
        /// <summary>
        /// Shows the recorder's screen; it starts the recorder once it is on screen.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new RecorderForm());
        }
    }
}
