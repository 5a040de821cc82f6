namespace PR48Recorder
{
    partial class MainForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Menu and toolbar on top, the page tree on the left, a splitter, and panel6 (the host of
        /// the page forms) filling the rest; the status bar at the bottom. Everything that needs a
        /// project starts disabled, as SetDisplayButton(false) leaves it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.PrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.BankMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CfgHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.AboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.NewButton = new System.Windows.Forms.ToolStripButton();
            this.OpenButton = new System.Windows.Forms.ToolStripButton();
            this.SaveButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BankButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.PrintButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.FastBackwardButton = new System.Windows.Forms.ToolStripButton();
            this.BackwardButton = new System.Windows.Forms.ToolStripButton();
            this.ForwardButton = new System.Windows.Forms.ToolStripButton();
            this.FastForwardButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ReceiveCfgButton = new System.Windows.Forms.ToolStripButton();
            this.SendCfgButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyButton = new System.Windows.Forms.ToolStripButton();
            this.PasteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.OpenCfgTimer = new System.Windows.Forms.Timer(this.components);
            this.FDATimer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.menuStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewMenuItem,
            this.OpenMenuItem,
            this.SaveMenuItem,
            this.toolStripMenuItem1,
            this.PrintMenuItem,
            this.toolStripMenuItem2,
            this.ExitMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "File(&F)";
            this.NewMenuItem.Name = "NewMenuItem";
            this.NewMenuItem.Text = "New...";
            this.NewMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
            this.OpenMenuItem.Name = "OpenMenuItem";
            this.OpenMenuItem.Text = "Open...";
            this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            this.SaveMenuItem.Enabled = false;
            this.SaveMenuItem.Name = "SaveMenuItem";
            this.SaveMenuItem.Text = "Save";
            this.SaveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.PrintMenuItem.Enabled = false;
            this.PrintMenuItem.Name = "PrintMenuItem";
            this.PrintMenuItem.Text = "Print...";
            this.PrintMenuItem.Click += new System.EventHandler(this.PrintMenuItem_Click);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.ExitMenuItem.Name = "ExitMenuItem";
            this.ExitMenuItem.Text = "Exit";
            this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ImportMenuItem,
            this.ExportMenuItem,
            this.DeleteMenuItem,
            this.toolStripMenuItem3,
            this.BankMenuItem,
            this.CopyMenuItem,
            this.PasteMenuItem});
            this.editToolStripMenuItem.Enabled = false;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Text = "Edit(&E)";
            this.ImportMenuItem.Enabled = false;
            this.ImportMenuItem.Name = "ImportMenuItem";
            this.ImportMenuItem.Text = "Import";
            this.ImportMenuItem.Click += new System.EventHandler(this.ImportMenuItem_Click);
            this.ExportMenuItem.Enabled = false;
            this.ExportMenuItem.Name = "ExportMenuItem";
            this.ExportMenuItem.Text = "Export";
            this.ExportMenuItem.Click += new System.EventHandler(this.ExportMenuItem_Click);
            this.DeleteMenuItem.Enabled = false;
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Text = "Delete";
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.BankMenuItem.Enabled = false;
            this.BankMenuItem.Name = "BankMenuItem";
            this.BankMenuItem.Text = "Bank";
            this.BankMenuItem.Click += new System.EventHandler(this.BankMenuItem_Click);
            this.CopyMenuItem.Enabled = false;
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Text = "Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            this.PasteMenuItem.Enabled = false;
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Text = "Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // languageToolStripMenuItem: CreateLanguageItem adds one item per language file.
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Text = "Language(&L)";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CfgHelpMenuItem,
            this.toolStripMenuItem4,
            this.AboutMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help(&H)";
            this.CfgHelpMenuItem.Name = "CfgHelpMenuItem";
            this.CfgHelpMenuItem.Text = "Help";
            this.CfgHelpMenuItem.Click += new System.EventHandler(this.CfgHelpMenuItem_Click);
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.AboutMenuItem.Name = "AboutMenuItem";
            this.AboutMenuItem.Text = "About";
            this.AboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1024, 27);
            this.panel3.TabIndex = 1;
            // 
            // toolStrip1: the Receive and Send buttons do what Edit > Import and Export do.
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewButton,
            this.OpenButton,
            this.SaveButton,
            this.DeleteButton,
            this.toolStripSeparator1,
            this.BankButton,
            this.toolStripSeparator2,
            this.PrintButton,
            this.toolStripSeparator3,
            this.FastBackwardButton,
            this.BackwardButton,
            this.ForwardButton,
            this.FastForwardButton,
            this.toolStripSeparator4,
            this.ReceiveCfgButton,
            this.SendCfgButton,
            this.toolStripSeparator5,
            this.CopyButton,
            this.PasteButton,
            this.toolStripSeparator6});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            this.NewButton.Name = "NewButton";
            this.NewButton.Text = "New";
            this.NewButton.Click += new System.EventHandler(this.NewMenuItem_Click);
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Text = "Open";
            this.OpenButton.Click += new System.EventHandler(this.OpenMenuItem_Click);
            this.SaveButton.Enabled = false;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveMenuItem_Click);
            this.DeleteButton.Enabled = false;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Text = "Delete";
            this.DeleteButton.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.BankButton.Enabled = false;
            this.BankButton.Name = "BankButton";
            this.BankButton.Text = "Bank";
            this.BankButton.Click += new System.EventHandler(this.BankMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.PrintButton.Enabled = false;
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Text = "Print";
            this.PrintButton.Click += new System.EventHandler(this.PrintMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.FastBackwardButton.Enabled = false;
            this.FastBackwardButton.Name = "FastBackwardButton";
            this.FastBackwardButton.Text = "<<";
            this.FastBackwardButton.Click += new System.EventHandler(this.FastBackwardButton_Click);
            this.BackwardButton.Enabled = false;
            this.BackwardButton.Name = "BackwardButton";
            this.BackwardButton.Text = "<";
            this.BackwardButton.Click += new System.EventHandler(this.BackwardButton_Click);
            this.ForwardButton.Enabled = false;
            this.ForwardButton.Name = "ForwardButton";
            this.ForwardButton.Text = ">";
            this.ForwardButton.Click += new System.EventHandler(this.ForwardButton_Click);
            this.FastForwardButton.Enabled = false;
            this.FastForwardButton.Name = "FastForwardButton";
            this.FastForwardButton.Text = ">>";
            this.FastForwardButton.Click += new System.EventHandler(this.FastForwardButton_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.ReceiveCfgButton.Enabled = false;
            this.ReceiveCfgButton.Name = "ReceiveCfgButton";
            this.ReceiveCfgButton.Text = "Receive";
            this.ReceiveCfgButton.Click += new System.EventHandler(this.ImportMenuItem_Click);
            this.SendCfgButton.Enabled = false;
            this.SendCfgButton.Name = "SendCfgButton";
            this.SendCfgButton.Text = "Send";
            this.SendCfgButton.Click += new System.EventHandler(this.ExportMenuItem_Click);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.CopyButton.Enabled = false;
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Text = "Copy";
            this.CopyButton.Click += new System.EventHandler(this.CopyMenuItem_Click);
            this.PasteButton.Enabled = false;
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.Text = "Paste";
            this.PasteButton.Click += new System.EventHandler(this.PasteMenuItem_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 0;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // panel5: holds the status bar.
            // 
            this.panel5.Controls.Add(this.statusStrip1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1024, 22);
            this.panel5.TabIndex = 4;
            // 
            // panel6: SetDisplayForm adds the page forms here. A form with an MDI parent may only
            // be added to a control whose parent is that MDI parent, so panel6 sits on the form.
            // 
            this.panel6.AutoScroll = true;
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Name = "panel6";
            this.panel6.TabIndex = 0;
            this.panel6.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panel6_ControlAdded);
            // 
            // splitter1
            // 
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 600);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // panel2: the left pane, panel4 the frame of the page tree.
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(220, 600);
            this.panel2.TabIndex = 2;
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Name = "panel4";
            this.panel4.TabIndex = 0;
            // 
            // treeView1: hidden until CreateTree fills it.
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.TabIndex = 0;
            this.treeView1.Visible = false;
            this.treeView1.Click += new System.EventHandler(this.treeView1_Click);
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // OpenCfgTimer: enabled by MainForm_Shown, runs once.
            // 
            this.OpenCfgTimer.Interval = 200;
            this.OpenCfgTimer.Tick += new System.EventHandler(this.OpenCfgTimer_Tick);
            // 
            // FDATimer: one tick per second; FDALogout is in seconds.
            // 
            this.FDATimer.Interval = 1000;
            this.FDATimer.Tick += new System.EventHandler(this.FDATimer_Tick);
            // 
            // print components
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(800, 600);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(960, 640);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A page form is an MDI child placed in panel6; Mono puts a new MDI child at the cascade
        /// offset, so it is moved to the panel's origin here (setting Location alone is not kept).
        /// </summary>
        private void panel6_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            System.Windows.Forms.Form page = e.Control as System.Windows.Forms.Form;
            if (page != null)
            {
                page.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                page.Location = System.Drawing.Point.Empty;
            }
        }

    }
}
