using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections; // for ArrayList
using PR20_Lib;
using LanguageTool;
using System.Text; // for StringBuilder

namespace PR48Recorder
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies the current texts to the window title, menus and toolbar tooltips. It then
        /// appends one ParameterTree per configuration group to RecorderGlobal.m_SignAuditList,
        /// with translated group and parameter names. The title gets a space and the project path
        /// only when m_ProjectName is not null. Each call looks every text up again through
        /// LangFuncs.GetString.
        /// </summary>
        private void GetMultiLanguage()
        {
            // Menu title
            if (RecorderGlobal.m_ProjectName == null)
                this.Text = LangFuncs.GetString("S_FormMessageBCConfigure");
            else
                this.Text = LangFuncs.GetString("S_FormMessageBCConfigure") + " " + RecorderGlobal.m_ProjectPath;

            // The access key is appended after the translated text, so File keeps Alt+F in every
            // language whatever the translation says. The & marks the next letter as the mnemonic
            // and is not itself shown.
            fileToolStripMenuItem.Text = LangFuncs.GetString("Menu_File") + "(&F)";
            editToolStripMenuItem.Text = LangFuncs.GetString("Menu_Edit") + "(&E)";
            languageToolStripMenuItem.Text = LangFuncs.GetString("Language") + "(&L)";
            helpToolStripMenuItem.Text = LangFuncs.GetString("F1Help") + "(&H)";
            // The ellipsis is added in code rather than in the translation, so New, Open and Print
            // show it in every language; the other items get none.
            NewMenuItem.Text = LangFuncs.GetString("Menu_New") + "...";
            OpenMenuItem.Text = LangFuncs.GetString("Menu_Open") + "...";
            // Save uses the plain Save key rather than a Menu_ key, the same key as SaveButton's
            // tooltip; Delete, Copy and Paste do the same.
            SaveMenuItem.Text = LangFuncs.GetString("Save");
            PrintMenuItem.Text = LangFuncs.GetString("Menu_Print") + "...";
            ExitMenuItem.Text = LangFuncs.GetString("Menu_Exit");
            ImportMenuItem.Text = LangFuncs.GetString("Menu_Import");
            ExportMenuItem.Text = LangFuncs.GetString("Menu_Export");
            DeleteMenuItem.Text = LangFuncs.GetString("Delete");
            CopyMenuItem.Text = LangFuncs.GetString("Copy");
            PasteMenuItem.Text = LangFuncs.GetString("Paste");
            BankMenuItem.Text = LangFuncs.GetString("S_MenuBank");
            // Configure help uses its own S_MenuConfigureHelp key, separate from the F1Help key of
            // the Help menu title.
            CfgHelpMenuItem.Text = LangFuncs.GetString("S_MenuConfigureHelp");
            AboutMenuItem.Text = LangFuncs.GetString("Menu_About");

            // Tooltips take the bare texts, with no access key and no ellipsis, so a button's
            // tooltip and its menu item differ only in those characters.
            NewButton.ToolTipText = LangFuncs.GetString("Menu_New");
            OpenButton.ToolTipText = LangFuncs.GetString("Menu_Open");
            SaveButton.ToolTipText = LangFuncs.GetString("Save");
            DeleteButton.ToolTipText = LangFuncs.GetString("Delete");
            BankButton.ToolTipText = LangFuncs.GetString("S_MenuBank");
            PrintButton.ToolTipText = LangFuncs.GetString("Menu_Print");
            CopyButton.ToolTipText = LangFuncs.GetString("Copy");
            PasteButton.ToolTipText = LangFuncs.GetString("Paste");
            // The four navigation buttons have no menu item in this method, so these tooltips are
            // their only translated text here.
            FastBackwardButton.ToolTipText = LangFuncs.GetString("S_FastLeftButton");
            BackwardButton.ToolTipText = LangFuncs.GetString("S_LeftButton");
            ForwardButton.ToolTipText = LangFuncs.GetString("S_RightButton");
            FastForwardButton.ToolTipText = LangFuncs.GetString("S_FastRightButton");
            // Receive and send use S_ImportDataButton and S_SendButton, not the Menu_Import and
            // Menu_Export keys of the menu items, so the two pairs can read differently.
            ReceiveCfgButton.ToolTipText = LangFuncs.GetString("S_ImportDataButton");
            SendCfgButton.ToolTipText = LangFuncs.GetString("S_SendButton");
            #region // ConfigClass.ParameterTreeList
            // The bound 22 is the number of entries appended per call, but the case labels stop at
            // 20, so index 21 always reaches default. A new group written as case 21 is picked up
            // with no change here; a group after that needs the bound raised as well. A group's
            // place follows its case number, not where its case block sits in the source.
            for (int index = 0; index < 22; index++)
            {
                // A fresh ParameterTree per index gives every group its own name and leaf
                // collection. Nothing here creates m_NodeLeaf before the first Add, so this code
                // relies on the constructor to set it up; a null collection would throw on the
                // first leaf.
                RecorderGlobal.ParameterTree param = new RecorderGlobal.ParameterTree();
                // Every case sets m_NodeName and then appends leaves in a fixed order. Leaves are
                // bare strings with no id, so within a group a leaf is known only by its text and
                // its position. Inserting a leaf shifts every later position in that group, while
                // appending at the end keeps earlier positions where they were.
                switch (index)
                {
                    case 0: // Channel.AI
                        // Groups 0 to 7 get a two-part name made by joining two translated texts
                        // with a dot, such as Ch.AI for texts Ch and AI. From group 8 on, the name
                        // is a single text.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "."
                                            + LangFuncs.GetString("S_TreeItemAI");
                        // AI layout, counting from 0 in adding order: 0-22 name, description,
                        // filter, log, display, sensor and scale settings; 23-27 the F0 settings;
                        // 28-29 the S_FormMessageNormal pair; 30-36 the S_MathType_1 leaf and its
                        // six sub-leaves; 37-39 unit and range; 40-94 events; 95-98 tolerance,
                        // sensor range and allowance. That makes 99 leaves in all.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemFilter"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBuffer"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHoldingTime"));
                        // A dot between two translated texts marks one level of nesting in the
                        // leaf path. Some lookup keys, such as Min., S_FormMessageNo. and
                        // S_FormMessageAccept..., end in dots of their own. Those dots are part of
                        // the key, so dropping them changes which entry is looked up.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("S_TreeItemDataType"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Trigger"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Method"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Speed"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Offset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Expression"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Gain"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_DisplayStatusType_3") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_DisplayStatusType_3") + "." + LangFuncs.GetString("S_TreeItemPreset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("S_TreeItemRange"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("S_TreeItemTransformation"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("Decimal"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("S_FormMessageAccept..."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("Table"));

                        // F0 and the bracketed symbols are literal, so they read the same in every
                        // language while the surrounding keys are translated. With S_MathType_1
                        // giving M and Source giving S, this leaf reads M.F0.S(T).
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Source") + "(T)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("S_FormMessageRefTemp") + "(Tr)");
                        // Z is appended straight onto the reference-temperature text with no dot
                        // or bracket. With R for that text the leaf ends in .F0.RZ, unlike the
                        // bracketed (Tr) on the line above.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("S_FormMessageRefTemp") + "Z");
                        // Time and Interval are joined with no separator, so texts Ti and In give
                        // M.F0.TiIn(Δt); any space between the words has to come from the
                        // translations. The next line joins Time and Unit the same way.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Time") + LangFuncs.GetString("Interval") + "(Δt)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Time") + LangFuncs.GetString("Unit"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageNormal") + "." + LangFuncs.GetString("Input"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageNormal") + "." + LangFuncs.GetString("Source"));

                        // This bare S_MathType_1 leaf at 30 comes before the six leaves at 31-36
                        // that use the same text as a prefix.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Action"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Decimal"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Period"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("S_TreeItemPreset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("S_FormMessageLowCut"));

                        // These three carry no prefix, unlike the sensor and scale units and
                        // ranges above, and fill 37-39 right before the events. Range Low and
                        // Range High are lookup keys with a space in them and are looked up as
                        // written.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Range Low"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Range High"));
                       
                        // The five events are laid out attribute by attribute, not event by event,
                        // in eleven blocks of five: type, start condition, setpoint, log, message,
                        // job 1, job 2, hysteresis, holding time, minutes, seconds. Event n of
                        // block k (type being block 0) sits at 40 + 5k + n - 1, so event 3's
                        // setpoint, in block 2, is at 40 + 10 + 2 = 52.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Type"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageStartCondition"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Setpoint"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Log"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemMessage"));

                        // Jobs take two blocks: job 1 for events 1 to 5, then job 2 for events 1
                        // to 5, at positions 65-69 and 70-74. The job number follows the
                        // translated job text with no space, so job text J gives J1 and J2.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "2");

                        // Hysteresis and holding time are blocks 7 and 8, at 75-79 and 80-84;
                        // within each block the events still run 1 to 5.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageHoldingTime"));

                        // Minutes and seconds are separate leaves in separate blocks: event 1's
                        // minutes are at 85 and its seconds at 90, and the last block ends at 94.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemSec"));

                        // These four follow the events at 95 to 98. Math puts Tolerance and
                        // Allowance at the same 95 and 98, with its own range leaves between them.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Tolerance"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Range Low"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Range High"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageAllowance"));
                        break;
                    case 1:// Channel.DI
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("S_TreeItemDI");
                        // DI has two events and its own layout. Counting from 0: 0-3 basic
                        // settings, 4-5 types, 6-7 logs, 8-9 messages, 10-13 jobs, 14-15 holding
                        // time, 16-17 minutes and 18-19 seconds, 20 leaves in all. It has no start
                        // condition, setpoint or hysteresis leaves.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageFrequency"));

                        // Types and logs come as pairs for events 1 and 2 before the messages,
                        // whereas AI puts start conditions and setpoints between them.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Log"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemMessage"));

                        // Here a space comes before the job number, so job text J gives J 1 and J
                        // 2, while AI, Math, External and the controller group give J1 and J2. The
                        // order is job 1 for both events, then job 2 for both.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + " 2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + " 2");

                        // From here to the end of the group, the event number is appended again
                        // after a space: ' 1' for event 1 and ' 2' for event 2. With texts E, N
                        // and H, the first leaf reads E.N1.H 1.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageHoldingTime") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageHoldingTime") + " 2");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Min.") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Min.") + " 2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemSec") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemSec") + " 2");
                        break;
                    case 2:   // Channel.Math
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("S_TreeItemMath");

                        // Math matches AI leaf for leaf at 0-20. At 21 and 22 it holds its own
                        // formula and transformation input number where AI has accept and table.
                        // From 23 to 98 it matches AI in kind again, events at 40-94 included. Its
                        // extra leaves come after Allowance at 99-101, so the shared positions do
                        // not move; 102 leaves in all.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemFilter"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBuffer"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("S_TreeItemDataType"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Trigger"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Method"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Speed"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Offset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Expression"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Gain"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_DisplayStatusType_3") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_DisplayStatusType_3") + "." + LangFuncs.GetString("S_TreeItemPreset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Type")); 
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemSensor") + "." + LangFuncs.GetString("S_TreeItemRange"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("S_TreeItemTransformation"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("Decimal"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("S_TreeItemTransformation") + "." + LangFuncs.GetString("S_FormMessageAccept..."));//Scale.Formula
                        // The transformation input number takes position 22, the slot AI uses for
                        // the scale table; its output counterpart is appended at 99.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemTransformation") + "." + LangFuncs.GetString("Input") + "." + LangFuncs.GetString("S_FormMessageNo."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Source") + "(T)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("S_FormMessageRefTemp") + "(Tr)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("S_FormMessageRefTemp") + "Z");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Time") + LangFuncs.GetString("Interval") + "(Δt)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + ".F0." + LangFuncs.GetString("Time") + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageNormal") + "." + LangFuncs.GetString("Input"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageNormal") + "." + LangFuncs.GetString("Source"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Action"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Decimal"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Period"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("S_TreeItemPreset"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("S_FormMessageLowCut"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Range Low"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Range High"));

                        // Math uses the same eleven-block event layout as AI, starting at the same
                        // 40, so event n of block k is at 40 + 5k + n - 1 in both groups.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageStartCondition"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "2");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageHoldingTime"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Tolerance"));
                        // Modbus is literal here, so these two prefixes stay untranslated in every
                        // language. AI puts translated sensor range leaves at the same positions,
                        // 96 and 97.
                        param.m_NodeLeaf.Add("Modbus." + LangFuncs.GetString("Range Low"));
                        param.m_NodeLeaf.Add("Modbus." + LangFuncs.GetString("Range High")); 
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageAllowance"));
                        // The three Math-only leaves sit at 99 to 101, after everything Math
                        // shares with AI.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemTransformation") + "." + LangFuncs.GetString("Menu_Output") + "." + LangFuncs.GetString("S_FormMessageNo."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_MathType_1") + "." + LangFuncs.GetString("S_FormMessageNormal") + "." + LangFuncs.GetString("Source"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Scale") + "." + LangFuncs.GetString("S_TreeItemTransformation") + "." + LangFuncs.GetString("Method"));
                        break;

                    case 3: // Channel.AO
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("S_TreeItemAO");
                        // AO has no Name leaf, so its description is at 0, whereas the input
                        // groups keep Name at 0 and description at 1. The DO group below starts
                        // the same way and has only two leaves.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Menu_Output"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Expression"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemRange"));
                        break;
                    case 4: // Channel.DO
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("S_TreeItemDO");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageReverse"));			
                        break;
                    case 5:  // External Channel
                        // External channels skip the filter, display, scale and math leaves. 0-6
                        // are name, description, type and four log settings; 7-12 are the six
                        // Modbus value settings; 13-67 are the events; and 68 is tolerance, 69
                        // leaves in all.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("S_TreeItemExternal");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("S_TreeItemDataType"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Trigger"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Method"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Speed"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("Data Type"));
                        // ML, MH, AL and AH are literal tags inside brackets, so they read the
                        // same in every language. With register text R and low text L, the leaf
                        // ends in .R.L(ML).
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("S_FormMessageModbusRegister...") + "." + LangFuncs.GetString("S_FormMessageLow") + "(ML)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("S_FormMessageModbusRegister...") + "." + LangFuncs.GetString("S_FormMessageHigh") + "(MH)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("S_FormMessageActual...") + "." + LangFuncs.GetString("Unit"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("S_FormMessageActual...") + "." + LangFuncs.GetString("S_FormMessageLow") + "(AL)");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_ShowMessageModbusValue2...") + "." + LangFuncs.GetString("S_FormMessageActual...") + "." + LangFuncs.GetString("S_FormMessageHigh") + "(AH)");


                        // This group uses the same eleven-block event layout as AI, shifted to
                        // start at 13. Event n of block k is at 13 + 5k + n - 1, so event 5's
                        // seconds, in block 10, are at 13 + 50 + 4 = 67.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Type"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageStartCondition"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Setpoint"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Log"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemMessage"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "2");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageHoldingTime"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemSec"));
                        // Tolerance is the last External leaf, at 68; unlike AI, there is no
                        // sensor range or allowance after it.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Tolerance"));
                        break;
                    case 6:   // Configure.Channel
                        // The name joins S_TreeItemController to itself, reading C.C for
                        // controller text C. After Name and Parameter at 0 and 1, every leaf
                        // carries the channel text as a prefix. Channel settings sit at 2-8 and
                        // the events at 9-63, 64 leaves in all, with no tolerance leaf.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemController") + "."
                                + LangFuncs.GetString("S_TreeItemController");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Parameter"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("S_TreeItemDesc"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Log") + "." + LangFuncs.GetString("S_TreeItemDataType"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Trigger"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Method"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Log") + "." + LangFuncs.GetString("Speed"));
                        // This group uses the same eleven-block event layout as AI, with the
                        // channel prefix added and a start at 9. Event n of block k is at 9 + 5k +
                        // n - 1, so event 5's seconds are at 9 + 50 + 4 = 63.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Type"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageStartCondition"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageStartCondition"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Setpoint"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Setpoint"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Log"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Log"));

                        // These message leaves are split over two source lines each but build the
                        // same pattern as the lines around them.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                            + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemMessage"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "."
                                + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Hysteresis"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageHoldingTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageHoldingTime"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Min."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemSec"));
                        break;
                    case 7:  // Configure.Profile
                        // Profile leaves carry no segment number. Name is at 0, sixteen segment
                        // leaves at 1-16, two job leaves at 17-18, and the two remaining
                        // Segments-prefixed leaves at 19-20, 21 leaves in all.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemController") + "."
                                   + LangFuncs.GetString("S_TreeItemProfile");

						param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));

						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageCondition"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_EventAlarmJob_7"));
						// Duration is split into three leaves, hour, minute and second, in that
						// order; the hold-back wait time below is split the same way.
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageDuration") + "." + LangFuncs.GetString("S_TreeItemHour"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageDuration") + "." + LangFuncs.GetString("Min."));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageDuration") + "." + LangFuncs.GetString("S_TreeItemSec"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageRate"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("Value"));
						// PID is literal and stays untranslated in every language.
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + ".PID");
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("Bands"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("Bands"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("S_FormMessageWaitTime") + "." + LangFuncs.GetString("S_TreeItemHour"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("S_FormMessageWaitTime") + "." + LangFuncs.GetString("Min."));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("S_FormMessageWaitTime") + "." + LangFuncs.GetString("S_TreeItemSec"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageHoldBack") + "." + LangFuncs.GetString("S_FormMessageAction..."));
						// These two job leaves have no segment prefix, unlike the leaves around
						// them.
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_EventAlarmJob_7"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_SegType_5"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("S_FormMessageSegments"));
						param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSegments") + "." + LangFuncs.GetString("Cycle"));
						break;
                    case 8:  // S_PrintSetDisplay
                        // Display layout, counting from 0: 0-6 general settings, then nine blocks
                        // of ten, each block holding one attribute for pens 1 to 10. After them
                        // come the status bar type at 97 and its ten entries at 98-107, 108 leaves
                        // in all.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemDisplay");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Mode"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Direction"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Speed"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Background"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Menu_Print"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageTrendGraphScale"));

                        // Pen p's leaf in block b is at 7 + 10b + p - 1. The blocks are channel 0,
                        // color 1, width 2, display low 3, display high 4, the reference point
                        // blocks 5 to 7, and trend graph scale 8. So pen 4's width is at 7 + 20 +
                        // 3 = 30, and pen 10's scale is at 7 + 80 + 9 = 96.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_TreeItemChannel"));
                        // Pen numbers reach two digits here. The number and its trailing dot are
                        // literal, so with texts P and N, and channel text C, pen 10's channel
                        // leaf reads P.N10.C.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_TreeItemChannel"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("Color"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("Color"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("Width"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("Width"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageDisplayLow"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageDisplayLow"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageDisplayHigh"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageDisplayHigh"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageReferencePoints"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageReferencePoints"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageReferencePoints"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageReferencePoints"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "1." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "2." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "3." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "4." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "5." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "6." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "7." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "8." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "9." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Pen_") + "." + LangFuncs.GetString("S_FormMessageNo.") + "10." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));

                        // The status bar leaves use a space before the number and no trailing dot,
                        // so texts S and N give S.N 1 through S.N 10, unlike the dotted pen
                        // numbers above.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 3");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 4");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 5");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 6");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 7");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 8");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 9");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Status Bar") + "." + LangFuncs.GetString("S_FormMessageNo.") + " 10");

                        break;

                    // CMD: Configure.Batch
                    case 9:
                        // Batch lists job S_PR_EventAlarmJob_2 before _3, at positions 4 and 5.
                        // The Start group lists them the other way round at 0 and 1, so the same
                        // job sits at different positions in the two groups.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemBatch");

                        param.m_NodeLeaf.Add(LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageLotNumber"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageAutoIncrement"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Description"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_PR_EventAlarmJob_2"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_PR_EventAlarmJob_3"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        break;
                    // Configure.Start
                    case 10:
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemStart");
                        // The _3 job leaf comes first here, the reverse of the Batch group's
                        // order.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_PR_EventAlarmJob_3"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemJob") + "." + LangFuncs.GetString("S_PR_EventAlarmJob_2"));
                        break;
                    case 11:  // Configure.Marker
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemMarker");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Copy"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Paste"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemMarker"));
                        break;
                    case 12:  // S_TreeItemTools
                        // Tools has a name and no leaves; it still takes index 12 because the Add
                        // after the switch runs for every index.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemTools");
                        break;
                    case 13:  // S_NetWorkTimer
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemTimer");
                        // Timer leaves, counting from 0: type and action, four time fields from
                        // day to second at 2-5, and the two job leaves at 6-7.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Action"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Time") + "." + LangFuncs.GetString("S_TreeItemDay"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Time") + "." + LangFuncs.GetString("S_TreeItemHour"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Time") + "." + LangFuncs.GetString("S_TreeItemMin"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Time") + "." + LangFuncs.GetString("S_TreeItemSec"));
                        // These job leaves carry no event number, so texts E and J give E.J1 and
                        // E.J2, with no space before the number.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_TreeItemJob") + "1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Events") + "." + LangFuncs.GetString("S_TreeItemJob") + "2");
                        break;
                    case 14:  // S_NetWorkClock
                        // Clock leaves, counting from 0: date style and time zone, synchronize
                        // type at 2, its month, day, hour, minute and second at 3-7, and summer
                        // time type, from and to at 8-10. That makes 11 leaves in all.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemClock");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageDateStyle"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemTimeZone"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("S_FormMessageEveryDay") + "." + LangFuncs.GetString("Month"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("S_FormMessageEveryDay") + "." + LangFuncs.GetString("S_TreeItemDay"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("S_FormMessageEveryDay") + "." + LangFuncs.GetString("S_TreeItemHour"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("S_FormMessageEveryDay") + "." + LangFuncs.GetString("S_TreeItemMin"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSynchronize...") + "." + LangFuncs.GetString("S_FormMessageEveryDay") + "." + LangFuncs.GetString("S_TreeItemSec"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSummerTime") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSummerTime") + "." + LangFuncs.GetString("From"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSummerTime") + "." + LangFuncs.GetString("To"));
                        break;
                    case 15:  // NetWork.Communication
                        // Communication layout, counting from 0: Ethernet 0-6, serial 7-10, Modbus
                        // server, connections and commands 11-13, sample rates 14-18, email 19-51,
                        // system event 52, Modbus connection settings 53-57 and Modbus command
                        // settings 58-65. That makes 66 leaves in all.
                        param.m_NodeName = LangFuncs.GetString("Communication");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_FormMessageWebServer"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("IP"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_TreeItemPort"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_TreeItemDNSServer"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_FormMessageIPAddress"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_TreeItemSubnetMask"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("S_FormMessageDefaultGateway"));
                        // RS232/485 is literal text with a dot on each side, so it forms its own
                        // path segment and is never translated.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSerial") + ".RS232/485." + LangFuncs.GetString("Protocol"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSerial") + ".RS232/485." + LangFuncs.GetString("IPAddress"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSerial") + ".RS232/485." + LangFuncs.GetString("Baud Rate"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSerial") + ".RS232/485." + LangFuncs.GetString("S_TreeItemDataFormat"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbusServer") + "." + LangFuncs.GetString("Type of Register Value"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands"));
                        // Sample rate leaves run from 14 to 18: Ethernet, Ethernet timeout,
                        // serial, serial timeout and serial interval.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSampleRate") + "." + LangFuncs.GetString("S_TreeItemEthernet")); 
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSampleRate") + "." + LangFuncs.GetString("S_TreeItemEthernet") + "." + LangFuncs.GetString("Timeout"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSampleRate") + "." + LangFuncs.GetString("S_FormMessageSerial"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSampleRate") + "." + LangFuncs.GetString("S_FormMessageSerial") + "." + LangFuncs.GetString("Timeout"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSampleRate") + "." + LangFuncs.GetString("S_FormMessageSerialInterval..."));
                        // The first email leaf repeats the email text after the dot, reading E.E
                        // for text E.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemEmail"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("S_TreeItemHost"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("S_FormMessageAuthentication"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("Port"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("User Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("Sender"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("Password"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("S_FormMessageSendAfter...") + "." + LangFuncs.GetString("S_TreeItemHour"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("S_FormMessageSendAfter...") + "." + LangFuncs.GetString("S_TreeItemMin"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + "." + LangFuncs.GetString("S_FormMessageSendAfter...") + "." + LangFuncs.GetString("S_TreeItemSec"));
                        // SSL is literal and stays untranslated in every language.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("S_TreeItemSMTPServer") + ".SSL");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("From"));
                        // Recipients and groups are numbered after a colon instead of a dot, so
                        // each number stays inside the last segment. Texts E, A and T give E.A.T:1
                        // through E.A.T:10.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":3");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":4");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":5");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":6");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":7");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":8");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":9");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("IPAddress") + "." + LangFuncs.GetString("To") + ":10");

                        // Email groups 1 to 10 follow the ten recipients, at 42-51, with the same
                        // colon numbering.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":1");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":2");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":3");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":4");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":5");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":6");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":7");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":8");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":9");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemEmail") + "." + LangFuncs.GetString("Group") + ":10");

                        // The single system event leaf sits at 52, between the email groups and
                        // the Modbus connection leaves.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageSystemEvent") + "." + LangFuncs.GetString("S_EventAlarmJob_4"));

                        // The connection leaves carry no connection number and run from 53 to 57.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections") + "." + LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections") + "." + LangFuncs.GetString("S_FormMessageSlaveID"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections") + "." + LangFuncs.GetString("IPAddress"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageConnections") + "." + LangFuncs.GetString("Port"));

                        // The command leaves, like the connection leaves above, carry no command
                        // number; they run from 58 to 65.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Action"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Connection"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("S_FormMessageFirst"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("S_FormMessageLast"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Device") + "." + LangFuncs.GetString("Type"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Device") + "." + LangFuncs.GetString("S_FormMessageStartRegister"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Device") + "." + LangFuncs.GetString("S_TreeItemDataType"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageModbus") + "." + LangFuncs.GetString("S_FormMessageCommands") + "." + LangFuncs.GetString("Device") + "." + LangFuncs.GetString("Type"));
                        break;
                    case 16:
                        // Instrument layout, counting from 0: basic settings 0-6, security 7-22,
                        // toolbar 23-24, scan page 25-26, LCD 27-28, custom page 29-30, power-on
                        // 31, message 32, math expression 33 and auto-dump 34-35. That makes 36
                        // leaves in all.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemInstrument");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("Language"));
                        // A space, not a dot, joins the external and storage texts, so they form
                        // one segment: texts B, X and St give B.X St.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("S_TreeItemExternal") + " " + LangFuncs.GetString("S_FormMessageStorage")); 
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("S_TreeItemVolume"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("S_FormMessageDataTransfer"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("S_TreeItemBatchControl"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageBasic") + "." + LangFuncs.GetString("S_ShowMessageShowMessage..."));

                        // Security and Mode are joined with a space into one segment after the
                        // dot, so texts S and M give S.S M.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("Security") + " "+ LangFuncs.GetString("Mode"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("Logout"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_TreeItemPasswordValidity"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageLogReason..."));
                        // The twelve security level leaves run from 11 to 22 in this order. The
                        // user account group's permission leaves use the same twelve texts but put
                        // shutdown before batch.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_FormMessageLoginFromPC"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_FormMessageDump"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("Clear"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_FormMessageOperator"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("Config"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_TreeItemClock"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_TreeItemInstrument"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_FormMessageUserAccount"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("Pause"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_TreeItemBatch"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security") + "." + LangFuncs.GetString("S_FormMessageSecurityLevel...") + "." + LangFuncs.GetString("S_FormMessageShotdown"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemToolBar") + "." + LangFuncs.GetString("S_TreeItemAutoHide"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemToolBar") + "." + LangFuncs.GetString("S_FormMessageFunctionButton") + "." + LangFuncs.GetString("S_FormMessageShotdown"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemScanPage") + "." + LangFuncs.GetString("S_TreeItemIdleTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemScanPage") + "." + LangFuncs.GetString("Scan rate"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemLCD") + "." + LangFuncs.GetString("S_TreeItemBrightness"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemLCD") + "." + LangFuncs.GetString("Screen Saver"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageCustomPage") + "." + LangFuncs.GetString("S_FormMessageAllowDownload..."));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageCustomPage") + "." + LangFuncs.GetString("S_FormMessageShotdown"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePowerOn") + "." + LangFuncs.GetString("S_ShowMessagePowerOn..."));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemMessage"));

                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemMath") + "." + LangFuncs.GetString("Expression"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Auto-Dump") + "." + LangFuncs.GetString("IdleTime"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Auto-Dump") + "." + LangFuncs.GetString("Interval"));
                        break;
                    case 17:
                        // User account leaves, counting from 0: user name and active, twelve
                        // permission leaves at 2-13, security level at 14, and the bare permission
                        // text at 15. That makes 16 leaves in all.
                        param.m_NodeName = LangFuncs.GetString("S_FormMessageUserAccount");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("User Name"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageActive"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_FormMessageLoginFromPC"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_FormMessageDump"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("Clear"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_FormMessageOperator"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("Config"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_TreeItemChannel"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_TreeItemClock"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_TreeItemInstrument"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_FormMessageUserAccount"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("Pause"));
                        // Shutdown at 12 comes before batch at 13 here, the reverse of their order
                        // among the Instrument security levels.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_FormMessageShotdown"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission") + "." + LangFuncs.GetString("S_TreeItemBatch"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("Security Level"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePermission"));
                        break;
                    case 18:
                        // Demo holds one leaf with the same text as its node name.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemDemo");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_TreeItemDemo"));
                        break;
                    case 19:
                        // Auto print leaves, counting from 0: header, footer and title, four
                        // historical data leaves at 3-6, report mode at 7, the two output file
                        // leaves at 8-9, and report interval at 10.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemAutoPrint");
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePrintHeader"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessagePrintFooter"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageTitle"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHistoricalData") + "." + LangFuncs.GetString("Print") + " " + LangFuncs.GetString("Period") + "." + LangFuncs.GetString("Mode")); // S_FormMessageHistoricalData.Print Period
                        // Print and Period are joined with a space into one segment, so texts H,
                        // P, Pe and Hr give H.P Pe.Hr. This matches the mode leaf above except for
                        // the last part.
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHistoricalData") + "." + LangFuncs.GetString("Print") + " " + LangFuncs.GetString("Period") + "." + LangFuncs.GetString("Hours"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHistoricalData") + "." + LangFuncs.GetString("Interval"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageHistoricalData") + "." + LangFuncs.GetString("S_FormMessageTrendGraphScale"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageReport") + "." + LangFuncs.GetString("Mode"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageOutputFiles") + "." + LangFuncs.GetString("S_FormMessageCompress"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageOutputFiles") + "." + LangFuncs.GetString("Password"));
                        param.m_NodeLeaf.Add(LangFuncs.GetString("S_FormMessageReport") + "." + LangFuncs.GetString("Interval"));
                        break;
                    case 20:
                        // System info, like Tools, gets a name and no leaves but still fills index
                        // 20.
                        param.m_NodeName = LangFuncs.GetString("S_TreeItemSystemInfo");
                        break;
                    default:
                        break;
                }
                // This Add sits after the switch, so it runs once for each of the 22 indexes.
                // Groups 12 and 20 go in with a name and no leaves. Index 21 has no case, so it
                // goes in with only what the ParameterTree constructor sets. Each call therefore
                // appends exactly 22 entries in index order, and a group's place among them is its
                // case number.
                RecorderGlobal.m_SignAuditList.Add(param);
            }
            #endregion
        }
    }
}
