using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The communication page (audit group 15), one tab per section: Ethernet, serial port, Modbus
    /// (server register type, sample rates, the master's connections and commands), e-mail and
    /// the system event (the job of the memory event, RecorderGlobal.m_MemoryEvent). The settings are GlobalFunctions.Instrument's, as on the recorder's own
    /// page (007 Cfg_Instrument), and GlobalFunctions.PRConnections / PRCommands. Initial is set
    /// while the texts and lists load; the change handlers ignore events then.
    /// </summary>
    public class CommunicationForm : PageForm
    {
        /// <summary>
        /// While true, Section_Changed and the connection and command index handlers return at
        /// once.
        /// </summary>
        public bool Initial = false;

        private EditorRows m_Rows = new EditorRows();
        private TabPage[] m_Sections = new TabPage[5];
        /// <summary>
        /// Key i captions tab i, so this order is the tab order.
        /// </summary>
        private string[] m_SectionKeys = new string[] { "S_TreeItemEthernet", "S_FormMessageSerial", "S_FormMessageModbus", "S_TreeItemEmail", "S_FormMessageSystemEvent" };
        // Ethernet
        private ComboBox EthWebServer = EditorRows.NewList(220);
        private ComboBox EthIP = EditorRows.NewList(220);
        private NumericUpDown EthPort = EditorRows.NewNumber(65535);
        private TextBox EthDNS = EditorRows.NewText(220);
        private TextBox EthAddress = EditorRows.NewText(220);
        private TextBox EthMask = EditorRows.NewText(220);
        private TextBox EthGateway = EditorRows.NewText(220);
        // Serial port (COM1)
        private ComboBox SerialProtocol = EditorRows.NewList(220);
        private ComboBox SerialAddress = EditorRows.NewList(100);
        private ComboBox SerialBaud = EditorRows.NewList(220);
        private ComboBox SerialFormat = EditorRows.NewList(220);
        // Modbus server and master
        private ComboBox ModbusValueType = EditorRows.NewList(220);
        private NumericUpDown RateEth = EditorRows.NewNumber(65535);
        private NumericUpDown RateEthTimeout = EditorRows.NewNumber(65535);
        private NumericUpDown RateSerial = EditorRows.NewNumber(65535);
        private NumericUpDown RateSerialTimeout = EditorRows.NewNumber(65535);
        private NumericUpDown RateSerialInterval = EditorRows.NewNumber(65535);
        private ComboBox ConnectionNo = EditorRows.NewList(100);
        private Button ConnectionAdd = new Button();
        private Button ConnectionDelete = new Button();
        private TextBox ConnectionName = EditorRows.NewText(220);
        private ComboBox ConnectionType = EditorRows.NewList(220);
        private NumericUpDown ConnectionSlaveID = EditorRows.NewNumber(247);
        private TextBox ConnectionIP = EditorRows.NewText(220);
        private NumericUpDown ConnectionPort = EditorRows.NewNumber(65535);
        private ComboBox CommandNo = EditorRows.NewList(100);
        private Button CommandAdd = new Button();
        private Button CommandDelete = new Button();
        private ComboBox CommandAction = EditorRows.NewList(220);
        private ComboBox CommandConnection = EditorRows.NewList(220);
        private ComboBox CommandFirst = EditorRows.NewList(220);
        private ComboBox CommandLast = EditorRows.NewList(220);
        private ComboBox CommandDeviceType = EditorRows.NewList(220);
        private NumericUpDown CommandRegister = EditorRows.NewNumber(65535);
        private ComboBox CommandDataType = EditorRows.NewList(220);
        private ComboBox CommandType = EditorRows.NewList(220);
        // the connection and command shown; -1 is none
        private int m_ConnectionIdx = -1;
        private int m_CommandIdx = -1;
        // E-mail
        private ComboBox EmailEnable = EditorRows.NewList(220);
        private ComboBox EmailType = EditorRows.NewList(220);
        private TextBox SMTPHost = EditorRows.NewText(300);
        private ComboBox SMTPAuth = EditorRows.NewList(220);
        private NumericUpDown SMTPPort = EditorRows.NewNumber(65535);
        private TextBox SMTPUser = EditorRows.NewText(300);
        private TextBox SMTPSender = EditorRows.NewText(300);
        private TextBox SMTPPassword = EditorRows.NewText(300);
        /// <summary>
        /// Hour 0..23 and minute and second 0..59 make a time of day.
        /// </summary>
        private NumericUpDown SendHour = EditorRows.NewNumber(23);
        private NumericUpDown SendMin = EditorRows.NewNumber(59);
        private NumericUpDown SendSec = EditorRows.NewNumber(59);
        private ComboBox SMTPSSL = EditorRows.NewList(220);
        private TextBox EmailFrom = EditorRows.NewText(300);
        private TextBox[] EmailTo = new TextBox[10];
        private Label[] EmailToCaption = new Label[10];
        private Label[] EmailGroup = new Label[10];
        private Button[] EmailSetGroup = new Button[10];
        // the groups of each To address as shown (bit n: group n+1)
        private ushort[] m_Groups = new ushort[10];
        // System event: the job of the memory event (RecorderGlobal.m_MemoryEvent)
        private ComboBox SystemJob = EditorRows.NewList(300);
        private ComboBox SystemJobParam = EditorRows.NewList(220);
        private JobPicker m_SystemJob;

        public CommunicationForm()
        {
            for (int i = 0; i < m_Sections.Length; i++)
            {
                m_Sections[i] = new TabPage();
                m_Sections[i].AutoScroll = true;
                tabControl1.TabPages.Add(m_Sections[i]);
            }
            // Ports and the slave ID start at 1; the slave ID's maximum is 247, the highest Modbus
            // unit address.
            EthPort.Minimum = SMTPPort.Minimum = ConnectionSlaveID.Minimum = 1;
            ConnectionPort.Minimum = 1;
            m_Rows.Add(m_Sections[0], "S_FormMessageWebServer", EthWebServer);
            m_Rows.Add(m_Sections[0], "IP", EthIP);
            m_Rows.Add(m_Sections[0], "S_TreeItemPort", EthPort);
            m_Rows.Add(m_Sections[0], "S_TreeItemDNSServer", EthDNS);
            m_Rows.Add(m_Sections[0], "S_FormMessageIPAddress", EthAddress);
            m_Rows.Add(m_Sections[0], "S_TreeItemSubnetMask", EthMask);
            m_Rows.Add(m_Sections[0], "S_FormMessageDefaultGateway", EthGateway);
            m_Rows.Add(m_Sections[1], "Protocol", SerialProtocol);
            m_Rows.Add(m_Sections[1], "Address", SerialAddress);
            m_Rows.Add(m_Sections[1], "Baud Rate", SerialBaud);
            m_Rows.Add(m_Sections[1], "S_TreeItemDataFormat", SerialFormat);
            m_Rows.Add(m_Sections[2], "Type of Register Value", ModbusValueType);
            m_Rows.Add(m_Sections[2], "S_TreeItemEthernet|S_FormMessageSampleRate", RateEth);
            m_Rows.Add(m_Sections[2], "S_TreeItemEthernet|Timeout", RateEthTimeout);
            m_Rows.Add(m_Sections[2], "S_FormMessageSerial|S_FormMessageSampleRate", RateSerial);
            m_Rows.Add(m_Sections[2], "S_FormMessageSerial|Timeout", RateSerialTimeout);
            m_Rows.Add(m_Sections[2], "S_FormMessageSerialInterval...", RateSerialInterval);
            ConnectionAdd.Width = ConnectionDelete.Width = CommandAdd.Width = CommandDelete.Width = 100;
            m_Rows.Add(m_Sections[2], "S_FormMessageConnections", ConnectionNo, ConnectionAdd, ConnectionDelete);
            m_Rows.Add(m_Sections[2], "Name", ConnectionName);
            m_Rows.Add(m_Sections[2], "Type", ConnectionType);
            m_Rows.Add(m_Sections[2], "S_FormMessageSlaveID", ConnectionSlaveID);
            m_Rows.Add(m_Sections[2], "IPAddress", ConnectionIP);
            m_Rows.Add(m_Sections[2], "Port", ConnectionPort);
            m_Rows.Add(m_Sections[2], "S_FormMessageCommands", CommandNo, CommandAdd, CommandDelete);
            m_Rows.Add(m_Sections[2], "Action", CommandAction);
            m_Rows.Add(m_Sections[2], "Connection", CommandConnection);
            m_Rows.Add(m_Sections[2], "S_FormMessageFirst", CommandFirst);
            m_Rows.Add(m_Sections[2], "S_FormMessageLast", CommandLast);
            m_Rows.Add(m_Sections[2], "Device|Type", CommandDeviceType);
            m_Rows.Add(m_Sections[2], "S_FormMessageStartRegister", CommandRegister);
            m_Rows.Add(m_Sections[2], "S_TreeItemDataType", CommandDataType);
            m_Rows.Add(m_Sections[2], "Type", CommandType);
            SendHour.Width = SendMin.Width = SendSec.Width = 60;
            // The password is masked on screen only.
            SMTPPassword.UseSystemPasswordChar = true;
            m_Rows.Add(m_Sections[3], "S_TreeItemEmail", EmailEnable);
            m_Rows.Add(m_Sections[3], "Type", EmailType);
            m_Rows.Add(m_Sections[3], "S_TreeItemHost", SMTPHost);
            m_Rows.Add(m_Sections[3], "S_FormMessageAuthentication", SMTPAuth);
            m_Rows.Add(m_Sections[3], "Port", SMTPPort);
            m_Rows.Add(m_Sections[3], "User Name", SMTPUser);
            m_Rows.Add(m_Sections[3], "Sender", SMTPSender);
            m_Rows.Add(m_Sections[3], "Password", SMTPPassword);
            m_Rows.Add(m_Sections[3], "S_FormMessageSendAfter...", SendHour, SendMin, SendSec);
            m_Rows.Add(m_Sections[3], "SSL", SMTPSSL);
            m_Rows.Add(m_Sections[3], "From", EmailFrom);
            for (int i = 0; i < EmailTo.Length; i++)
            {
                EmailTo[i] = EditorRows.NewText(300);
                EmailGroup[i] = new Label();
                EmailGroup[i].Width = 120;
                EmailSetGroup[i] = new Button();
                EmailSetGroup[i].Width = 140;
                EmailSetGroup[i].Tag = i;
                EmailSetGroup[i].Click += new EventHandler(EmailSetGroup_Click);
                // Add returns the caption label, kept so GetMultiLanguage can number the rows.
                EmailToCaption[i] = m_Rows.Add(m_Sections[3], "To", EmailTo[i], EmailSetGroup[i], EmailGroup[i]);
            }
            // The picker fills and manages both job lists.
            m_SystemJob = new JobPicker(SystemJob, SystemJobParam);
            m_Rows.Add(m_Sections[4], "S_TreeItemJob", SystemJob, SystemJobParam);
            // the page grows to its longest section; panel6 scrolls it
            ClientSize = new System.Drawing.Size(ClientSize.Width, Math.Max(ClientSize.Height, m_Rows.Bottom + 100));
            EthIP.SelectedIndexChanged += new EventHandler(Section_Changed);
            EmailEnable.SelectedIndexChanged += new EventHandler(Section_Changed);
            ConnectionType.SelectedIndexChanged += new EventHandler(Section_Changed);
            ConnectionNo.SelectedIndexChanged += new EventHandler(ConnectionNo_SelectedIndexChanged);
            CommandNo.SelectedIndexChanged += new EventHandler(CommandNo_SelectedIndexChanged);
            ConnectionAdd.Click += new EventHandler(ConnectionAdd_Click);
            ConnectionDelete.Click += new EventHandler(ConnectionDelete_Click);
            CommandAdd.Click += new EventHandler(CommandAdd_Click);
            CommandDelete.Click += new EventHandler(CommandDelete_Click);
        }

        /// <summary>
        /// Captions, and every list in the order of its stored values: the recorder's own lists
        /// (007 Cfg_Base) where it has them.
        /// </summary>
        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("Communication");
            m_Rows.Translate();
            for (int i = 0; i < EmailTo.Length; i++)
            {
                // The rows read "To:1" to "To:10".
                EmailToCaption[i].Text = LangFuncs.GetString("To") + ":" + (i + 1).ToString();
                EmailSetGroup[i].Text = LangFuncs.GetString("Set Groups");
            }
            ConnectionAdd.Text = CommandAdd.Text = LangFuncs.GetString("Add");
            ConnectionDelete.Text = CommandDelete.Text = LangFuncs.GetString("Delete");
            FieldPanel.SetItems(EthWebServer, Cfg_Base.EnableTable);
            FieldPanel.SetItems(EthIP, Cfg_Base.IPTable);
            FieldPanel.SetItems(SerialProtocol, Cfg_Base.ComTable);
            // Item i shows address i+1, so the list covers 1..247.
            string[] Addresses = new string[247];
            for (int i = 0; i < Addresses.Length; i++)
                Addresses[i] = (i + 1).ToString();
            FieldPanel.SetItems(SerialAddress, Addresses);
            // Baud rates are shown as text in table order.
            FieldPanel.SetItems(SerialBaud, Array.ConvertAll(Cfg_Base.BaudRateTable, Rate => Rate.ToString()));
            FieldPanel.SetItems(SerialFormat, Cfg_Base.FormatTable);
            FieldPanel.SetItems(ModbusValueType, "Integer", "Floating Point");
            FieldPanel.SetItems(CommandType, "Integer", "Floating Point");
            FieldPanel.SetItems(ConnectionType, "PR_Ethernet", "Serial");
            FieldPanel.SetItems(CommandAction, "Read", "Write");
            FieldPanel.SetItems(CommandDeviceType, "Coil", "Discrete Input", "Input Register", "Holding Register");
            FieldPanel.SetItems(CommandDataType, Cfg_Base.DataTypeTable);
            FieldPanel.SetItems(EmailEnable, Cfg_Base.EnableTable);
            FieldPanel.SetItems(EmailType, "Individual", "PR_Group");
            FieldPanel.SetItems(SMTPAuth, Cfg_Base.EnableTable);
            FieldPanel.SetItems(SMTPSSL, Cfg_Base.EnableTable);
            m_SystemJob.GetMultiLanguage();
        }

        /// <summary>
        /// The section tabs' captions; the tab shown stays.
        /// </summary>
        public void CreateTagList()
        {
            // Only the captions change; the selected tab is kept.
            for (int i = 0; i < m_Sections.Length; i++)
                m_Sections[i].Text = LangFuncs.GetString(m_SectionKeys[i]);
        }

        /// <summary>
        /// Fills every section from the configuration.
        /// </summary>
        public void GetCommData()
        {
            TInstrumentCfg Cfg = GlobalFunctions.Instrument;
            // The caller's Initial is kept and restored rather than cleared, so a nested load
            // never re-enables the change handlers early.
            bool WasInitial = Initial;
            Initial = true;
            try
            {
                FieldPanel.Select(EthWebServer, Cfg.m_WebServer);
                FieldPanel.Select(EthIP, Cfg.m_IP);
                EditorRows.GetNumber(EthPort, Cfg.m_TcpPort);
                EthDNS.Text = Cfg.m_IPDNSServer;
                EthAddress.Text = Cfg.m_IPAddress;
                EthMask.Text = Cfg.m_IPMask;
                EthGateway.Text = Cfg.m_IPGatway;
                FieldPanel.Select(SerialProtocol, Cfg.m_Com1_Type);
                FieldPanel.Select(SerialAddress, Cfg.m_Com1_Address);
                FieldPanel.Select(SerialBaud, Cfg.m_Com1_BaudRate);
                FieldPanel.Select(SerialFormat, Cfg.m_Com1_DataFormat);
                FieldPanel.Select(ModbusValueType, Cfg.m_ModbusValueType);
                EditorRows.GetNumber(RateEth, Cfg.m_EthSampleRate);
                EditorRows.GetNumber(RateEthTimeout, Cfg.m_EthTimeout);
                EditorRows.GetNumber(RateSerial, Cfg.m_SerialSampleRate);
                EditorRows.GetNumber(RateSerialTimeout, Cfg.m_SerialTimeout);
                EditorRows.GetNumber(RateSerialInterval, Cfg.m_SerialInterval);
                FillConnectionLists();
                // The first connection and command are shown, or none when the lists are empty.
                GetConnection(ConnectionNo.Items.Count > 0 ? 0 : -1);
                GetCommand(CommandNo.Items.Count > 0 ? 0 : -1);
                FieldPanel.Select(EmailEnable, Cfg.m_EmailEnable);
                FieldPanel.Select(EmailType, Cfg.m_EmailType);
                SMTPHost.Text = Cfg.m_SMTPHost;
                FieldPanel.Select(SMTPAuth, Cfg.m_SMTPAuth);
                EditorRows.GetNumber(SMTPPort, Cfg.m_SMTPPort);
                SMTPUser.Text = Cfg.m_SMTPUser;
                SMTPSender.Text = Cfg.m_SMTPSender;
                SMTPPassword.Text = Cfg.m_SMTPPassword;
                EditorRows.GetNumber(SendHour, Cfg.m_EmailSendHour);
                EditorRows.GetNumber(SendMin, Cfg.m_EmailSendMin);
                EditorRows.GetNumber(SendSec, Cfg.m_EmailSendSec);
                FieldPanel.Select(SMTPSSL, Cfg.m_SMTPSSL);
                EmailFrom.Text = Cfg.m_EmailAddr;
                for (int i = 0; i < EmailTo.Length; i++)
                {
                    // The configuration's address and group arrays must hold at least ten entries.
                    EmailTo[i].Text = Cfg.m_EmailAddrList[i];
                    m_Groups[i] = Cfg.m_EmailGroups[i];
                    EmailGroup[i].Text = GroupText(m_Groups[i]);
                }
                // Without a memory event there is no job to edit, so both lists stay disabled and
                // unset.
                SystemJob.Enabled = SystemJobParam.Enabled = (RecorderGlobal.m_MemoryEvent != null);
                if (RecorderGlobal.m_MemoryEvent != null)
                    m_SystemJob.SetJob(RecorderGlobal.m_MemoryEvent.m_Job1, RecorderGlobal.m_MemoryEvent.m_Job1Parm1);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
            // Initial is restored even after an exception, since the catch does not rethrow. The
            // single Section_Changed then sets the enabled states the handlers skipped; it does
            // nothing if the caller still holds Initial.
            Initial = WasInitial;
            Section_Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes every changed setting back. A changed IP address that is not four dotted numbers
        /// is refused (as the recorder's own page refuses it), and nothing is written then.
        /// </summary>
        public bool ApplyCommData()
        {
            TInstrumentCfg Cfg = GlobalFunctions.Instrument;

            // All IP checks and the connection come first, and the chain stops at the first
            // refusal. ApplyConnection is last because it writes when it passes, so a refusal
            // anywhere leaves the configuration untouched.
            if (!CheckIP(EthDNS, Cfg.m_IPDNSServer) || !CheckIP(EthAddress, Cfg.m_IPAddress)
                || !CheckIP(EthMask, Cfg.m_IPMask) || !CheckIP(EthGateway, Cfg.m_IPGatway) || !ApplyConnection())
                return false;
            PageEdit.Combo(ref Cfg.m_WebServer, EthWebServer, "15.1");
            PageEdit.Combo(ref Cfg.m_IP, EthIP, "15.2");
            PageEdit.Number(ref Cfg.m_TcpPort, (int)EthPort.Value, "15.3");
            PageEdit.Text(ref Cfg.m_IPDNSServer, EthDNS, "15.4");
            PageEdit.Text(ref Cfg.m_IPAddress, EthAddress, "15.5");
            PageEdit.Text(ref Cfg.m_IPMask, EthMask, "15.6");
            PageEdit.Text(ref Cfg.m_IPGatway, EthGateway, "15.7");
            PageEdit.Combo(ref Cfg.m_Com1_Type, SerialProtocol, "15.8");
            PageEdit.Combo(ref Cfg.m_Com1_Address, SerialAddress, "15.9");
            PageEdit.Combo(ref Cfg.m_Com1_BaudRate, SerialBaud, "15.10");
            PageEdit.Combo(ref Cfg.m_Com1_DataFormat, SerialFormat, "15.11");
            PageEdit.Combo(ref Cfg.m_ModbusValueType, ModbusValueType, "15.12");
            PageEdit.Number(ref Cfg.m_EthSampleRate, (int)RateEth.Value, "15.15");
            PageEdit.Number(ref Cfg.m_EthTimeout, (int)RateEthTimeout.Value, "15.16");
            PageEdit.Number(ref Cfg.m_SerialSampleRate, (int)RateSerial.Value, "15.17");
            PageEdit.Number(ref Cfg.m_SerialTimeout, (int)RateSerialTimeout.Value, "15.18");
            PageEdit.Number(ref Cfg.m_SerialInterval, (int)RateSerialInterval.Value, "15.19");
            ApplyCommand();
            PageEdit.Combo(ref Cfg.m_EmailEnable, EmailEnable, "15.20");
            PageEdit.Combo(ref Cfg.m_EmailType, EmailType, "15.21");
            PageEdit.Text(ref Cfg.m_SMTPHost, SMTPHost, "15.22");
            PageEdit.Combo(ref Cfg.m_SMTPAuth, SMTPAuth, "15.23");
            PageEdit.Number(ref Cfg.m_SMTPPort, (int)SMTPPort.Value, "15.24");
            PageEdit.Text(ref Cfg.m_SMTPUser, SMTPUser, "15.25");
            PageEdit.Text(ref Cfg.m_SMTPSender, SMTPSender, "15.26");
            PageEdit.Text(ref Cfg.m_SMTPPassword, SMTPPassword, "15.27");
            PageEdit.Number(ref Cfg.m_EmailSendHour, (int)SendHour.Value, "15.28");
            PageEdit.Number(ref Cfg.m_EmailSendMin, (int)SendMin.Value, "15.29");
            PageEdit.Number(ref Cfg.m_EmailSendSec, (int)SendSec.Value, "15.30");
            PageEdit.Combo(ref Cfg.m_SMTPSSL, SMTPSSL, "15.31");
            PageEdit.Text(ref Cfg.m_EmailAddr, EmailFrom, "15.32");
            for (int i = 0; i < EmailTo.Length; i++)
            {
                // To addresses 1..10 are logged as 15.33..15.42 and their groups as 15.43..15.52.
                // Example: i = 0 gives "15.33" and "15.43".
                PageEdit.Text(ref Cfg.m_EmailAddrList[i], EmailTo[i], "15." + (33 + i).ToString());
                if (Cfg.m_EmailGroups[i] != m_Groups[i])
                {
                    // The old group text is logged before it is overwritten.
                    RecorderGlobal.WriteSecurityInfo("15." + (43 + i).ToString(), GroupText(Cfg.m_EmailGroups[i]));
                    Cfg.m_EmailGroups[i] = m_Groups[i];
                    RecorderGlobal.m_Modified = true;
                }
            }
            // The job is written only when a memory event exists, as in GetCommData.
            if (RecorderGlobal.m_MemoryEvent != null)
                m_SystemJob.ApplyJob(ref RecorderGlobal.m_MemoryEvent.m_Job1, ref RecorderGlobal.m_MemoryEvent.m_Job1Parm1, "15.53");
            return true;
        }

        /// <summary>
        /// Text, when it differs from the stored Value, must be an IP address: four dotted numbers.
        /// </summary>
        private bool CheckIP(TextBox Text, string Value)
        {
            IPAddress Addr;
            // An unchanged text passes even if malformed. The four-part test matters because
            // IPAddress.TryParse also accepts short forms: "10.1" parses but has two parts and is
            // refused.
            if (Text.Text == Value || (Text.Text.Split('.').Length == 4 && IPAddress.TryParse(Text.Text, out Addr)))
                return true;
            PageEdit.Refuse(PageEdit.CaptionOf(Text).Text + ": " + LangFuncs.GetString("Invalid value!"), Text);
            return false;
        }

        /// <summary>
        /// The groups of bit set Groups, e.g. "1,3".
        /// </summary>
        private static string GroupText(ushort Groups)
        {
            List<string> Numbers = new List<string>();
            // Only bits 0..9 are shown. Example: 5 (bits 0 and 2) gives "1,3", and 0 gives an
            // empty text.
            for (int i = 0; i < 10; i++)
                if ((Groups & (1 << i)) != 0)
                    Numbers.Add((i + 1).ToString());
            return string.Join(",", Numbers.ToArray());
        }

        private void EmailSetGroup_Click(object sender, EventArgs e)
        {
            // The Tag holds the row index, set in the constructor.
            int Idx = (int)((Button)sender).Tag;
            SetEmailGroup Dlg = new SetEmailGroup();
            for (int i = 0; i < Dlg.m_SetGroup.Count; i++)
                Dlg.m_SetGroup[i].Checked = (m_Groups[Idx] & (1 << i)) != 0;
            // Cancel leaves the groups as they were.
            if (Dlg.ShowDialog() != DialogResult.OK)
                return;
            // The groups live in m_Groups until ApplyCommData writes them.
            m_Groups[Idx] = 0;
            for (int i = 0; i < Dlg.m_SetGroup.Count; i++)
                if (Dlg.m_SetGroup[i].Checked)
                    m_Groups[Idx] |= (ushort)(1 << i);
            EmailGroup[Idx].Text = GroupText(m_Groups[Idx]);
        }

        /// <summary>
        /// The static address fields are for a user-defined IP (as on the recorder), the SMTP and
        /// address fields for e-mail enabled, a connection's IP and port for Ethernet.
        /// </summary>
        private void Section_Changed(object sender, EventArgs e)
        {
            if (Initial)
                return;
            // Index 1 of Cfg_Base.IPTable is the user-defined address.
            EthAddress.Enabled = EthMask.Enabled = EthGateway.Enabled = (EthIP.SelectedIndex == 1);
            // Every editor of the e-mail tab except the enable list, including the To rows and
            // group buttons, follows it. Index 0 of EnableTable switches them all off.
            foreach (Control Editor in m_Sections[3].Controls)
                if (Editor != EmailEnable && !(Editor is Label))
                    Editor.Enabled = (EmailEnable.SelectedIndex > 0);
            // Index 0 of ConnectionType is Ethernet; serial connections need no IP or port.
            ConnectionIP.Enabled = ConnectionPort.Enabled = (ConnectionType.SelectedIndex == 0);
        }

        #region "====== Modbus master connections and commands ======"
        private static int Count(Array Entries)
        {
            return (Entries == null) ? 0 : Entries.Length;
        }

        /// <summary>
        /// Entries with a new entry added at the end (Remove -1) or with entry Remove taken out;
        /// the count before is logged under Code.
        /// </summary>
        private static T[] Changed<T>(T[] Entries, int Remove, string Code) where T : new()
        {
            // A null array counts as empty. The Delete buttons are enabled only while an entry is
            // shown, so a removal index from them is never -1.
            List<T> List = new List<T>(Entries ?? new T[0]);
            // The audit log records the count before the change, e.g. "2" when a third connection
            // is added.
            RecorderGlobal.WriteSecurityInfo(Code, List.Count.ToString());
            if (Remove < 0)
                List.Add(new T());
            else
                List.RemoveAt(Remove);
            RecorderGlobal.m_Modified = true;
            // A new array is returned; the caller must store it back in GlobalFunctions.
            return List.ToArray();
        }

        /// <summary>
        /// The numbers of the connections and commands, the connections a command can use and the
        /// external channels a command can fill.
        /// </summary>
        private void FillConnectionLists()
        {
            // Clearing the lists resets their selection and would fire the index-changed handlers;
            // Initial makes them ignore it.
            bool WasInitial = Initial;
            Initial = true;
            ConnectionNo.Items.Clear();
            CommandConnection.Items.Clear();
            for (int i = 0; i < Count(GlobalFunctions.PRConnections); i++)
            {
                ConnectionNo.Items.Add((i + 1).ToString());
                // Item i is connection i, so a command's m_Connection is its position in this
                // list.
                CommandConnection.Items.Add((i + 1).ToString() + " " + GlobalFunctions.PRConnections[i].m_Name);
            }
            CommandNo.Items.Clear();
            for (int i = 0; i < Count(GlobalFunctions.PRCommands); i++)
                CommandNo.Items.Add((i + 1).ToString());
            CommandFirst.Items.Clear();
            CommandLast.Items.Clear();
            // The first and last channel lists hold the external tags in m_ExtTagCfg order; a null
            // array leaves them empty.
            foreach (PRTagCfg Ext in RecorderGlobal.m_ExtTagCfg ?? new PRTagCfg[0])
            {
                CommandFirst.Items.Add(Ext.m_Tag.m_Name);
                CommandLast.Items.Add(Ext.m_Tag.m_Name);
            }
            Initial = WasInitial;
        }

        /// <summary>
        /// Shows connection Idx (-1: none).
        /// </summary>
        private void GetConnection(int Idx)
        {
            bool WasInitial = Initial;
            Initial = true;
            // m_ConnectionIdx is set before the selection, so the handler would also see no
            // change.
            m_ConnectionIdx = Idx;
            ConnectionNo.SelectedIndex = Idx;
            // IP and port are left out here; Section_Changed sets them from the connection type.
            ConnectionName.Enabled = ConnectionType.Enabled = ConnectionSlaveID.Enabled = ConnectionDelete.Enabled = (Idx >= 0);
            if (Idx >= 0)
            {
                PRConnectionData Connection = GlobalFunctions.PRConnections[Idx];
                ConnectionName.Text = Connection.m_Name;
                FieldPanel.Select(ConnectionType, Connection.m_Type);
                EditorRows.GetNumber(ConnectionSlaveID, Connection.m_SlaveID);
                ConnectionIP.Text = Connection.m_IP;
                EditorRows.GetNumber(ConnectionPort, Connection.m_Port);
            }
            Initial = WasInitial;
            Section_Changed(this, EventArgs.Empty);
            // With no connection shown, the type list may still hold Ethernet, so IP and port are
            // switched off after Section_Changed.
            if (Idx < 0)
                ConnectionIP.Enabled = ConnectionPort.Enabled = false;
        }

        /// <summary>
        /// Writes the connection shown back; a changed IP address that is malformed is refused.
        /// </summary>
        private bool ApplyConnection()
        {
            if (m_ConnectionIdx < 0)
                return true;
            PRConnectionData Connection = GlobalFunctions.PRConnections[m_ConnectionIdx];
            if (!CheckIP(ConnectionIP, Connection.m_IP))
                return false;
            // Codes carry the zero-based index: the name of the third connection is logged as
            // "15.54.2".
            string Idx = "." + m_ConnectionIdx.ToString();
            PageEdit.Text(ref Connection.m_Name, ConnectionName, "15.54" + Idx);
            PageEdit.Combo(ref Connection.m_Type, ConnectionType, "15.55" + Idx);
            PageEdit.Number(ref Connection.m_SlaveID, (int)ConnectionSlaveID.Value, "15.56" + Idx);
            PageEdit.Text(ref Connection.m_IP, ConnectionIP, "15.57" + Idx);
            PageEdit.Number(ref Connection.m_Port, (int)ConnectionPort.Value, "15.58" + Idx);
            return true;
        }

        private void GetCommand(int Idx)
        {
            bool WasInitial = Initial;
            Initial = true;
            m_CommandIdx = Idx;
            CommandNo.SelectedIndex = Idx;
            foreach (Control Editor in new Control[] { CommandAction, CommandConnection, CommandFirst, CommandLast, CommandDeviceType, CommandRegister, CommandDataType, CommandType, CommandDelete })
                Editor.Enabled = (Idx >= 0);
            if (Idx >= 0)
            {
                PRCommandData Command = GlobalFunctions.PRCommands[Idx];
                FieldPanel.Select(CommandAction, Command.m_Action);
                FieldPanel.Select(CommandConnection, Command.m_Connection);
                FieldPanel.Select(CommandFirst, Command.m_FirstCh);
                FieldPanel.Select(CommandLast, Command.m_LastCh);
                FieldPanel.Select(CommandDeviceType, Command.m_DeviceType);
                EditorRows.GetNumber(CommandRegister, Command.m_StartRegister);
                FieldPanel.Select(CommandDataType, Command.m_DataType);
                FieldPanel.Select(CommandType, Command.m_Type);
            }
            Initial = WasInitial;
        }

        private void ApplyCommand()
        {
            if (m_CommandIdx < 0)
                return;
            PRCommandData Command = GlobalFunctions.PRCommands[m_CommandIdx];
            // Example: the type of the first command is logged as "15.66.0".
            string Idx = "." + m_CommandIdx.ToString();
            PageEdit.Combo(ref Command.m_Action, CommandAction, "15.59" + Idx);
            PageEdit.Combo(ref Command.m_Connection, CommandConnection, "15.60" + Idx);
            PageEdit.Combo(ref Command.m_FirstCh, CommandFirst, "15.61" + Idx);
            PageEdit.Combo(ref Command.m_LastCh, CommandLast, "15.62" + Idx);
            PageEdit.Combo(ref Command.m_DeviceType, CommandDeviceType, "15.63" + Idx);
            PageEdit.Number(ref Command.m_StartRegister, (int)CommandRegister.Value, "15.64" + Idx);
            PageEdit.Combo(ref Command.m_DataType, CommandDataType, "15.65" + Idx);
            PageEdit.Combo(ref Command.m_Type, CommandType, "15.66" + Idx);
        }

        private void ConnectionNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reselecting the entry already shown does nothing, which also covers the rollback
            // below.
            if (Initial || ConnectionNo.SelectedIndex == m_ConnectionIdx)
                return;
            int Idx = ConnectionNo.SelectedIndex;
            // On a refusal the old entry is selected again. Initial was false on entry, so setting
            // it back to false restores it, and raising it meanwhile stops this handler from
            // running again.
            if (!ApplyConnection())
            {
                Initial = true;
                ConnectionNo.SelectedIndex = m_ConnectionIdx;
                Initial = false;
                return;
            }
            // The command is applied before the lists are rebuilt. The rebuild clears
            // CommandConnection and the channel lists, and GetCommand then shows the stored values
            // again.
            ApplyCommand();
            // The lists are rebuilt because the connection just applied may have a new name, and
            // CommandConnection shows names.
            FillConnectionLists();
            GetConnection(Idx);
            // The command list was rebuilt, so the command shown is selected again.
            GetCommand(m_CommandIdx);
        }

        private void CommandNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reselecting the command already shown does nothing.
            if (Initial || CommandNo.SelectedIndex == m_CommandIdx)
                return;
            ApplyCommand();
            GetCommand(CommandNo.SelectedIndex);
        }

        /// <summary>
        /// Connections and commands are added and deleted at once; the audit log gets the count
        /// before (15.13 connections, 15.14 commands).
        /// </summary>
        private void ConnectionAdd_Click(object sender, EventArgs e)
        {
            // A malformed IP on the connection shown blocks adding a new one.
            if (!ApplyConnection())
                return;
            ApplyCommand();
            GlobalFunctions.PRConnections = Changed(GlobalFunctions.PRConnections, -1, "15.13");
            FillConnectionLists();
            // The new connection is always last.
            GetConnection(GlobalFunctions.PRConnections.Length - 1);
            GetCommand(m_CommandIdx);
        }

        /// <summary>
        /// The commands keep their connections; those of the deleted one take the first.
        /// </summary>
        private void ConnectionDelete_Click(object sender, EventArgs e)
        {
            // The connection being deleted is not applied, so its unsaved edits are dropped. The
            // command shown is applied first so the renumbering below works on its stored
            // connection.
            ApplyCommand();
            GlobalFunctions.PRConnections = Changed(GlobalFunctions.PRConnections, m_ConnectionIdx, "15.13");
            for (int i = 0; i < Count(GlobalFunctions.PRCommands); i++)
            {
                // Commands on the deleted connection fall back to the first, and those past it
                // move down one. Example: deleting connection 1 of 3 moves commands on 1 to 0 and
                // commands on 2 to 1, while those on 0 stay.
                if (GlobalFunctions.PRCommands[i].m_Connection == m_ConnectionIdx)
                    GlobalFunctions.PRCommands[i].m_Connection = 0;
                else if (GlobalFunctions.PRCommands[i].m_Connection > m_ConnectionIdx)
                    GlobalFunctions.PRCommands[i].m_Connection--;
            }
            FillConnectionLists();
            // Shows the connection that moved into the deleted one's place, or the new last one.
            // With none left, Min gives -1 and nothing is shown.
            GetConnection(Math.Min(m_ConnectionIdx, GlobalFunctions.PRConnections.Length - 1));
            GetCommand(m_CommandIdx);
        }

        private void CommandAdd_Click(object sender, EventArgs e)
        {
            ApplyCommand();
            GlobalFunctions.PRCommands = Changed(GlobalFunctions.PRCommands, -1, "15.14");
            FillConnectionLists();
            // The new command is always last.
            GetCommand(GlobalFunctions.PRCommands.Length - 1);
        }

        /// <summary>
        /// Nothing is applied before deleting, so the removed command's unsaved edits are dropped.
        /// </summary>
        private void CommandDelete_Click(object sender, EventArgs e)
        {
            GlobalFunctions.PRCommands = Changed(GlobalFunctions.PRCommands, m_CommandIdx, "15.14");
            FillConnectionLists();
            // Example: deleting command 2 of 3 shows the new command 2; deleting the only one
            // gives Min(0, -1) = -1.
            GetCommand(Math.Min(m_CommandIdx, GlobalFunctions.PRCommands.Length - 1));
        }
        #endregion
    }
}
