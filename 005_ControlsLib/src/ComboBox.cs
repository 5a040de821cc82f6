using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Drop-down list on a ControlsLib.TextBox. A tap opens a list of Items under the box;
    /// picking one sets SelectedIndex, which shows the item as Text, and writes it to the tag.
    /// </summary>
    public class ComboBox : TextBox
    {
        private List<string> m_Items = new List<string>();
        private int m_SelectedIndex = -1;
        private System.Windows.Forms.ListBox m_List = null;

        public ComboBox()
        {
            _IsComboBox = true;
            GlobalFunctions.Cmbs.Add(this);
        }

        public List<string> Items
        {
            get { return m_Items; }
            set { m_Items = value; }
        }

        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                m_SelectedIndex = value;
                Text = (value >= 0 && value < m_Items.Count) ? m_Items[value] : "";
                OnSelectedIndexChanged(value);
            }
        }

        public virtual void OnSelectedIndexChanged(int index)
        {
        }

        /// <summary>
        /// Opens the list under the box on its page, or closes it when it is open.
        /// </summary>
        public void m_Btn_ButtonClicked(Control sender)
        {
            if (m_List != null && m_List.Visible)
            {
                ControlList();
                return;
            }
            Control Host = (ParentFm != null) ? ParentFm : Parent;
            if (Host == null)
                return;
            if (m_List == null)
            {
                m_List = new System.Windows.Forms.ListBox();
                m_List.Click += new EventHandler(m_List_Click);
            }
            m_List.Font = Font;
            m_List.Items.Clear();
            m_List.Items.AddRange(m_Items.ToArray());
            m_List.Bounds = new Rectangle(Left, Bottom, Width, Math.Max(1, m_Items.Count) * m_List.ItemHeight + 4);
            Host.Controls.Add(m_List);
            m_List.Visible = true;
            m_List.BringToFront();
        }

        void m_List_Click(object sender, EventArgs e)
        {
            int Idx = m_List.SelectedIndex;
            ControlList();
            if (Idx >= 0)
            {
                SelectedIndex = Idx;
                WriteTag();
            }
        }

        /// <summary>
        /// Hides the drop-down list.
        /// </summary>
        public void ControlList()
        {
            if (m_List != null)
                m_List.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GlobalFunctions.Cmbs.Remove(this);
                if (m_List != null)
                {
                    m_List.Dispose();
                    m_List = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
