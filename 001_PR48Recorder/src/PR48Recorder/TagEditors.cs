using System.Windows.Forms;
using DataStore;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The rows of a channel tag that the External and Controller pages share, over the page's
    /// own editors: name, description, type and how it is logged (data type, trigger, method,
    /// speed), in that order, each row's caption key after the page's prefix.
    /// </summary>
    internal class TagEditors
    {
        private TextBox m_Name, m_Desc;
        // type, data type, trigger, method, speed
        private ComboBox[] m_Lists;

        /// <summary>
        /// Adds the rows of Name, Desc and Lists (type, data type, trigger, method, speed) to Fields.
        /// </summary>
        public TagEditors(FieldPanel Fields, string Prefix, TextBox Name, TextBox Desc, params ComboBox[] Lists)
        {
            string[] Keys = { "Type", "Log+S_TreeItemDataType", "Log+Trigger", "Log+Method", "Log+Speed" };
            m_Name = Name;
            m_Desc = Desc;
            m_Lists = Lists;
            Name.MaxLength = 18;
            Fields.Add(Prefix + "Name", Name);
            Fields.Add(Prefix + "S_TreeItemDesc", Desc);
            for (int i = 0; i < Lists.Length; i++)
                Fields.Add(Prefix + Keys[i], Lists[i]);
        }

        /// <summary>
        /// The lists in the current language; the choices shown stay.
        /// </summary>
        public void GetMultiLanguage()
        {
            string[][] Tables = { Cfg_Base.EnableTable, Cfg_Base.DataTypeTable, Cfg_Base.TriggerTable, Cfg_Base.MethodTable, Cfg_Base.SpeedTable };
            for (int i = 0; i < m_Lists.Length; i++)
                FieldPanel.SetItems(m_Lists[i], Tables[i]);
        }

        public void GetTag(TagData Tag)
        {
            int[] Values = { Tag.m_ChType, Tag.m_DataType, Tag.m_Trigger, Tag.m_Method, Tag.m_Speed };
            m_Name.Text = Tag.m_Name;
            m_Desc.Text = Tag.m_Desc;
            for (int i = 0; i < m_Lists.Length; i++)
                FieldPanel.Select(m_Lists[i], Values[i]);
        }

        /// <summary>
        /// Writes the rows back under the audit codes Group + leaf + Ch, the leaves First to
        /// First + 6 in row order; a new name is also Tab's.
        /// </summary>
        public void ApplyTag(TagData Tag, string Group, int First, string Ch, TabPage Tab)
        {
            if (PageEdit.Text(ref Tag.m_Name, m_Name, Group + First.ToString() + Ch))
                Tab.Text = Tag.m_Name;
            PageEdit.Text(ref Tag.m_Desc, m_Desc, Group + (First + 1).ToString() + Ch);
            PageEdit.Combo(ref Tag.m_ChType, m_Lists[0], Group + (First + 2).ToString() + Ch);
            PageEdit.Combo(ref Tag.m_DataType, m_Lists[1], Group + (First + 3).ToString() + Ch);
            PageEdit.Combo(ref Tag.m_Trigger, m_Lists[2], Group + (First + 4).ToString() + Ch);
            PageEdit.Combo(ref Tag.m_Method, m_Lists[3], Group + (First + 5).ToString() + Ch);
            PageEdit.Combo(ref Tag.m_Speed, m_Lists[4], Group + (First + 6).ToString() + Ch);
        }
    }
}
