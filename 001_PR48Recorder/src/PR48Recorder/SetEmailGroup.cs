/*
 * A fixed-size dialog that shows ten checkboxes, one per numbered group, with OK and Cancel
 * buttons docked in a bottom panel. The constructor builds the controls, replaces their captions
 * with localized text, and then collects the boxes in order into a public list, so a caller can
 * read or set each group's checked state by index. Both buttons carry a DialogResult and share one
 * click handler that closes the form, so when it is shown modally the result reports which button
 * was pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;

namespace PR48Recorder
{
    public class SetEmailGroup : Form
    {
        private CheckBox SetGroup1;
        private CheckBox SetGroup2;
        private CheckBox SetGroup3;
        private CheckBox SetGroup4;
        private CheckBox SetGroup5;
        private CheckBox SetGroup6;
        private CheckBox SetGroup7;
        private CheckBox SetGroup8;
        private CheckBox SetGroup9;
        private CheckBox SetGroup10;
        private Panel panel1;
        private Button ButtonOk;
        private Button ButtonCancel;

        /// <summary>
        /// Order matters: index 0 is SetGroup1 and index 9 is SetGroup10, so group n sits at index
        /// n-1.
        /// </summary>
        public List<CheckBox> m_SetGroup = new List<CheckBox>();

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        public SetEmailGroup()
        {
            // This must run first, because GetMultiLanguage and the list fill below both use the
            // checkbox fields, which are null until it creates them.
            InitializeComponent();
            GetMultiLanguage();
            m_SetGroup.Add(SetGroup1); m_SetGroup.Add(SetGroup2); m_SetGroup.Add(SetGroup3); m_SetGroup.Add(SetGroup4); m_SetGroup.Add(SetGroup5);
            m_SetGroup.Add(SetGroup6); m_SetGroup.Add(SetGroup7); m_SetGroup.Add(SetGroup8); m_SetGroup.Add(SetGroup9); m_SetGroup.Add(SetGroup10);
        }

        private void GetMultiLanguage()
        {
            this.Text = LanguageTool.LangFuncs.GetString("S_FormMessageSetGroups");
            ButtonOk.Text = LanguageTool.LangFuncs.GetString("OK");
            ButtonCancel.Text = LanguageTool.LangFuncs.GetString("Cancel");
            // Each caption is the localized "Group" string with the number appended unlocalized,
            // so SetGroup3 gets that string plus "3".
            SetGroup1.Text = LanguageTool.LangFuncs.GetString("Group") + "1";
            SetGroup2.Text = LanguageTool.LangFuncs.GetString("Group") + "2";
            SetGroup3.Text = LanguageTool.LangFuncs.GetString("Group") + "3";
            SetGroup4.Text = LanguageTool.LangFuncs.GetString("Group") + "4";
            SetGroup5.Text = LanguageTool.LangFuncs.GetString("Group") + "5";
            SetGroup6.Text = LanguageTool.LangFuncs.GetString("Group") + "6";
            SetGroup7.Text = LanguageTool.LangFuncs.GetString("Group") + "7";
            SetGroup8.Text = LanguageTool.LangFuncs.GetString("Group") + "8";
            SetGroup9.Text = LanguageTool.LangFuncs.GetString("Group") + "9";
            SetGroup10.Text = LanguageTool.LangFuncs.GetString("Group") + "10";
        }
        
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Cancel is wired here too; closing keeps the DialogResult set by whichever button was
            // clicked.
            this.Close();
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SetGroup1 = new System.Windows.Forms.CheckBox();
            this.SetGroup2 = new System.Windows.Forms.CheckBox();
            this.SetGroup3 = new System.Windows.Forms.CheckBox();
            this.SetGroup4 = new System.Windows.Forms.CheckBox();
            this.SetGroup5 = new System.Windows.Forms.CheckBox();
            this.SetGroup6 = new System.Windows.Forms.CheckBox();
            this.SetGroup7 = new System.Windows.Forms.CheckBox();
            this.SetGroup8 = new System.Windows.Forms.CheckBox();
            this.SetGroup9 = new System.Windows.Forms.CheckBox();
            this.SetGroup10 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SetGroup1
            // 
            this.SetGroup1.AutoSize = true;
            this.SetGroup1.Location = new System.Drawing.Point(70, 27);
            this.SetGroup1.Name = "SetGroup1";
            this.SetGroup1.Size = new System.Drawing.Size(60, 16);
            this.SetGroup1.TabIndex = 0;
            this.SetGroup1.Text = "Group1";
            this.SetGroup1.UseVisualStyleBackColor = true;
            // 
            // SetGroup2
            // 
            this.SetGroup2.AutoSize = true;
            this.SetGroup2.Location = new System.Drawing.Point(70, 70);
            this.SetGroup2.Name = "SetGroup2";
            this.SetGroup2.Size = new System.Drawing.Size(60, 16);
            this.SetGroup2.TabIndex = 1;
            this.SetGroup2.Text = "Group2";
            this.SetGroup2.UseVisualStyleBackColor = true;
            // 
            // SetGroup3
            // 
            this.SetGroup3.AutoSize = true;
            this.SetGroup3.Location = new System.Drawing.Point(70, 113);
            this.SetGroup3.Name = "SetGroup3";
            this.SetGroup3.Size = new System.Drawing.Size(60, 16);
            this.SetGroup3.TabIndex = 2;
            this.SetGroup3.Text = "Group3";
            this.SetGroup3.UseVisualStyleBackColor = true;
            // 
            // SetGroup4
            // 
            this.SetGroup4.AutoSize = true;
            this.SetGroup4.Location = new System.Drawing.Point(70, 156);
            this.SetGroup4.Name = "SetGroup4";
            this.SetGroup4.Size = new System.Drawing.Size(60, 16);
            this.SetGroup4.TabIndex = 3;
            this.SetGroup4.Text = "Group4";
            this.SetGroup4.UseVisualStyleBackColor = true;
            // 
            // SetGroup5
            // 
            this.SetGroup5.AutoSize = true;
            this.SetGroup5.Location = new System.Drawing.Point(70, 199);
            this.SetGroup5.Name = "SetGroup5";
            this.SetGroup5.Size = new System.Drawing.Size(60, 16);
            this.SetGroup5.TabIndex = 4;
            this.SetGroup5.Text = "Group5";
            this.SetGroup5.UseVisualStyleBackColor = true;
            // 
            // SetGroup6
            // 
            this.SetGroup6.AutoSize = true;
            this.SetGroup6.Location = new System.Drawing.Point(184, 27);
            this.SetGroup6.Name = "SetGroup6";
            this.SetGroup6.Size = new System.Drawing.Size(60, 16);
            this.SetGroup6.TabIndex = 5;
            this.SetGroup6.Text = "Group6";
            this.SetGroup6.UseVisualStyleBackColor = true;
            // 
            // SetGroup7
            // 
            this.SetGroup7.AutoSize = true;
            this.SetGroup7.Location = new System.Drawing.Point(184, 70);
            this.SetGroup7.Name = "SetGroup7";
            this.SetGroup7.Size = new System.Drawing.Size(60, 16);
            this.SetGroup7.TabIndex = 6;
            this.SetGroup7.Text = "Group7";
            this.SetGroup7.UseVisualStyleBackColor = true;
            // 
            // SetGroup8
            // 
            this.SetGroup8.AutoSize = true;
            this.SetGroup8.Location = new System.Drawing.Point(184, 113);
            this.SetGroup8.Name = "SetGroup8";
            this.SetGroup8.Size = new System.Drawing.Size(60, 16);
            this.SetGroup8.TabIndex = 7;
            this.SetGroup8.Text = "Group8";
            this.SetGroup8.UseVisualStyleBackColor = true;
            // 
            // SetGroup9
            // 
            this.SetGroup9.AutoSize = true;
            this.SetGroup9.Location = new System.Drawing.Point(184, 156);
            this.SetGroup9.Name = "SetGroup9";
            this.SetGroup9.Size = new System.Drawing.Size(60, 16);
            this.SetGroup9.TabIndex = 8;
            this.SetGroup9.Text = "Group9";
            this.SetGroup9.UseVisualStyleBackColor = true;
            // 
            // SetGroup10
            // 
            this.SetGroup10.AutoSize = true;
            this.SetGroup10.Location = new System.Drawing.Point(184, 199);
            this.SetGroup10.Name = "SetGroup10";
            this.SetGroup10.Size = new System.Drawing.Size(66, 16);
            this.SetGroup10.TabIndex = 9;
            this.SetGroup10.Text = "Group10";
            this.SetGroup10.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.ButtonCancel);
            this.panel1.Controls.Add(this.ButtonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 234);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(338, 57);
            this.panel1.TabIndex = 10;
            // 
            // ButtonOk
            // 
            this.ButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOk.Location = new System.Drawing.Point(56, 8);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(99, 35);
            this.ButtonOk.TabIndex = 0;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(171, 8);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(99, 35);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // SetEmailGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(338, 291);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.SetGroup10);
            this.Controls.Add(this.SetGroup9);
            this.Controls.Add(this.SetGroup8);
            this.Controls.Add(this.SetGroup7);
            this.Controls.Add(this.SetGroup6);
            this.Controls.Add(this.SetGroup5);
            this.Controls.Add(this.SetGroup4);
            this.Controls.Add(this.SetGroup3);
            this.Controls.Add(this.SetGroup2);
            this.Controls.Add(this.SetGroup1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetEmailGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Groups";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
