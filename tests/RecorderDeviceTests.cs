using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR48Recorder;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Receive, Send and clock sync of a Modbus_TCP project, against the device stand-in
    /// (stubs/device/recorder.py) that each test starts on 127.0.0.1: its frames on a free port
    /// that the project's configuration names, FTP on 21. Dispose stops it; it also ends by
    /// itself when the test process is gone.
    /// </summary>
    public class RecorderDeviceTests : IDisposable
    {
        /// <summary>
        /// Inside Historical, so the folder cleanup also removes the recorder's files.
        /// </summary>
        private static string Device { get { return Path.Combine(PR48RecorderTests.Hist, "Device"); } }
        private Process m_Device;
        private List<string> m_Said = new List<string>();

        public RecorderDeviceTests()
        {
            // The constructor clears the folders as for the other tests.
            new PR48RecorderTests();
        }

        public void Dispose()
        {
            // The device script writes into Device, so it is stopped before the folders are
            // deleted.
            if (m_Device != null && !m_Device.HasExited)
            {
                m_Device.Kill();
                m_Device.WaitForExit();
            }
            new PR48RecorderTests().Dispose();
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port. The listener is stopped so the script can
            // bind that port. Another process could take it in between.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A Modbus_TCP project on 127.0.0.1 whose configuration names Port as the recorder's, and
        /// the recorder's folder holding the same configuration (no FileList.ini: the stand-in
        /// writes it).
        /// </summary>
        private static string MakeDeviceProject(string name, int port)
        {
            string daq = PR48RecorderTests.MakeProject(name, "PR48Recorder");
            string data = Path.Combine(PR48RecorderTests.Hist, name, "_Data");
            // Ports from FreePort stay within 0 to 65535 and fit a ushort.
            GlobalFunctions.Instrument.m_TcpPort = (ushort)port;
            GlobalFunctions.SaveCfgFile(data);
            IniFile ini = new IniFile(daq);
            ini.WriteString("General", "ImportType", "Modbus_TCP");
            // For Modbus_TCP, SourcePath holds the recorder's address instead of a folder.
            ini.WriteString("General", "SourcePath", "127.0.0.1");
            ini.UpdateFile();
            Directory.CreateDirectory(Device);
            File.Copy(Path.Combine(data, "PanelCfg.bin"), Path.Combine(Device, "PanelCfg.bin"));
            File.Copy(Path.Combine(data, "TagCfg.bin"), Path.Combine(Device, "TagCfg.bin"));
            return daq;
        }

        private void StartDevice(int port, double utcOffset)
        {
            string script = Path.Combine(Path.GetDirectoryName(typeof(RecorderDeviceTests).Assembly.Location), "..", "..", "..", "stubs", "device", "recorder.py");
            // InvariantCulture writes an offset such as 5.5 with a dot, whatever the PC's culture.
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", string.Format(CultureInfo.InvariantCulture,
                "\"{0}\" \"{1}\" --port {2} --utc-offset {3} --parent {4}", script, Device, port, utcOffset, Process.GetCurrentProcess().Id));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            m_Device = Process.Start(info);
            // Output lines arrive on a pool thread while Said reads on the UI thread, hence the
            // lock.
            m_Device.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Said) m_Said.Add(e.Data); };
            m_Device.BeginOutputReadLine();
            // No test connects before the script reports ready.
            Assert.NotNull(Said("ready"));
        }

        /// <summary>The stand-in's first line that starts with Start, waited for up to 15 s.</summary>
        private string Said(string Start)
        {
            // 150 rounds of 100 ms give the 15 s. Pump keeps dialogs answered while waiting.
            for (int i = 0; i < 150; i++)
            {
                lock (m_Said)
                    foreach (string line in m_Said)
                        if (line.StartsWith(Start))
                            return line;
                PR48RecorderTests.Pump(100);
            }
            return null;
        }

        /// <summary>Runs act, answering each dialog with Yes, or OK where it has no Yes.</summary>
        private static string YesOrOk(Action act)
        {
            List<string> seen = new List<string>();
            PR48RecorderTests.Fill(f =>
            {
                List<Control> all = new List<Control>();
                PR48RecorderTests.Collect(f, all);
                // Prefers Yes and falls back to OK. If neither exists, button is null and the
                // click throws. The "Yes" passed to Fill is never used, because this fill always
                // returns true.
                Control button = all.Find(c => c is Button && c.Text.Replace("&", "") == "Yes") ?? all.Find(c => c is Button && c.Text.Replace("&", "") == "OK");
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                seen.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                ((Button)button).PerformClick();
                return true;
            }, "Yes", act);
            return string.Join("|", seen);
        }

        private static ToolStripMenuItem Menu(MainForm form, string name)
        {
            return PR48RecorderTests.Get<ToolStripMenuItem>(form, name);
        }

        private static string InstrumentName(MainForm form)
        {
            form.treeView1.SelectedNode = PR48RecorderTests.Node(form, "Instrument");
            return PR48RecorderTests.Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text;
        }

        [Fact]
        public void ReceiveTakesTheRecordersConfiguration()
        {
            int port = FreePort();
            string daq = MakeDeviceProject("ReceiveJob", port);
            GlobalFunctions.Instrument.m_Name = "Furnace";
            GlobalFunctions.SaveCfgFile(Device);
            StartDevice(port, 0);
            MainForm form = PR48RecorderTests.OpenProject(daq);
            YesOrOk(() => Menu(form, "ImportMenuItem").PerformClick());
            Assert.Equal("Furnace", InstrumentName(form));
            Assert.NotNull(Said("file FileList.ini"));
            Assert.NotNull(Said("done"));
            PR48RecorderTests.Close(form);
        }

        // A recorder configuration whose tag file does not load is refused whole.
        [Fact]
        public void ReceiveRefusesAConfigurationThatDoesNotLoad()
        {
            int port = FreePort();
            string daq = MakeDeviceProject("BrokenJob", port);
            GlobalFunctions.Instrument.m_Name = "Furnace";
            GlobalFunctions.SaveCfgFile(Device);
            File.WriteAllText(Path.Combine(Device, "TagCfg.bin"), "not a tag file");
            StartDevice(port, 0);
            MainForm form = PR48RecorderTests.OpenProject(daq);
            Assert.Contains("ShowMessageCFNotReady...", YesOrOk(() => Menu(form, "ImportMenuItem").PerformClick()));
            Assert.Equal("Boiler", InstrumentName(form));
            PR48RecorderTests.Close(form);
        }

        [Fact]
        public void SendPutsTheProjectOnTheRecorder()
        {
            int port = FreePort();
            string daq = MakeDeviceProject("SendJob", port);
            StartDevice(port, 0);
            MainForm form = PR48RecorderTests.OpenProject(daq);
            // Called only to bring up the Instrument page.
            InstrumentName(form);
            PR48RecorderTests.Get<TextBox>(RecorderGlobal.m_InstrumentForm, "InstName").Text = "Kiln";
            Menu(form, "SaveMenuItem").PerformClick();
            string seen = YesOrOk(() => Menu(form, "ExportMenuItem").PerformClick());
            Assert.Contains("ShowMessageSendConfigure1...", seen);
            Assert.Contains("<m_Name>Kiln</m_Name>", File.ReadAllText(Path.Combine(Device, "PanelCfg.bin")));
            string[] files = Array.ConvertAll(Directory.GetFiles(Device), Path.GetFileName);
            Array.Sort(files);
            Assert.Equal(new[] { "FileList.ini", "PanelCfg.bin", "TagCfg.bin" }, files);
            PR48RecorderTests.Close(form);
        }

        // The PC's time goes to the recorder in the recorder's own zone (here 3 h east of the PC).
        [Fact]
        public void ClockSyncSetsTheRecordersClock()
        {
            int port = FreePort();
            string daq = MakeDeviceProject("ClockJob", port);
            // The recorder's offset is the PC's plus 3 h. For example, a PC at UTC+1 starts the
            // script at --utc-offset 4.
            StartDevice(port, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalHours + 3);
            MainForm form = PR48RecorderTests.OpenProject(daq);
            form.treeView1.SelectedNode = PR48RecorderTests.Node(form, "Clock");
            string seen = YesOrOk(() => PR48RecorderTests.Get<Button>(RecorderGlobal.m_ClockForm, "SendSynchronization").PerformClick());
            Assert.Contains("ShowMessageData/Time2...", seen);
            // 13 is the length of "clock set to ".
            DateTime clock = DateTime.ParseExact(Said("clock set to ").Substring(13), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // Allows up to 60 s between sending and checking, and 1 s of rounding the other way.
            Assert.InRange((DateTime.Now.AddHours(3) - clock).TotalSeconds, -1, 60);
            PR48RecorderTests.Close(form);
        }

        [Fact]
        public void WithoutTheRecorderReceiveAndSendSayNoResponse()
        {
            // Nothing listens on this port, since no device script is started.
            string daq = MakeDeviceProject("NoDeviceJob", FreePort());
            string panel = Path.Combine(PR48RecorderTests.Hist, "NoDeviceJob", "_Data", "PanelCfg.bin");
            byte[] before = File.ReadAllBytes(panel);
            MainForm form = PR48RecorderTests.OpenProject(daq);
            Assert.Contains("ShowMessageConnectDevice...", YesOrOk(() => Menu(form, "ImportMenuItem").PerformClick()));
            Assert.Contains("ShowMessageConnectDevice...", YesOrOk(() => Menu(form, "ExportMenuItem").PerformClick()));
            Assert.Equal("NoDeviceJob", RecorderGlobal.m_ProjectName);
            Assert.Equal("Boiler", InstrumentName(form));
            // A failed Receive must leave the project's configuration file byte for byte as it
            // was.
            Assert.Equal(before, File.ReadAllBytes(panel));
            PR48RecorderTests.Close(form);
        }
    }
}
