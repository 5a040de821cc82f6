using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace ControlsLib
{
    public class LanguageSelector : ComboBox
    {
        List<string> LangLst;
        /// <summary>
        /// Stays true until the list is first filled, so selecting the first entry during setup
        /// does not call ChangeLanguage.
        /// </summary>
        bool m_Init = true;

        public LanguageSelector()
        {
            InitializeComponent();
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void InitialControl()
        {
            LangLst = DataStore.GlobalFunctions.GetLanguages();

            Items = new List<string>(LangLst.ToArray());
            // An empty language list leaves nothing selected.
            if (Items.Count > 0) SelectedIndex = 0;
            m_Init = false;
        }
        
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public override void OnSelectedIndexChanged(int index)
        {
            if (!m_Init)
                GlobalFunctions.CallSysFunc(this, "ChangeLanguage", Items[index], null);
            base.OnSelectedIndexChanged(index);
        }


        public void ChangeIndex(int index)
        {
            SelectedIndex = index;
        }
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
