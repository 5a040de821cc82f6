/*
 * Shows one alarm as a single centered line of text on a filled rectangle, red with white text by
 * default. The AlarmListCount and ChangeFlg setters pick which alarm that is: each copies one
 * entry of the shared AlmList into CurAlarm and repaints. AlarmBase.UpdateAlarm calls both setters
 * while holding AlmListLock. GetAlarmText fills six text slots from that alarm, then joins with ",
 * " the slots whose matching Columns entry is a visible EventColumn.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace ControlsLib
{
    public class AlarmBanner : AlarmBase
    {
        private System.ComponentModel.IContainer components = null;
	    /// <summary>
	    /// Entry i decides whether slot i of AlmStrs is shown. Entries that are not EventColumn
	    /// objects are skipped.
	    /// </summary>
	    private ArrayList m_Columns = new ArrayList();
        private StringFormat sf;
        private SolidBrush BkBr;
        private SolidBrush ForBr;
        /// <summary>
        /// Slots filled by GetAlarmText in a fixed order: 0 ack mark, 1 type, 2 name, 3 activation
        /// time, 4 localized message, 5 value. The array is reused between calls, so a slot that is
        /// not assigned keeps the text from the previous alarm. Slot 5 is not assigned when the
        /// value is NULL_DATA.
        /// </summary>
        private string[] AlmStrs = new string[6];
        /// <summary>
        /// One-element buffer that holds a copy of the alarm being shown. List.CopyTo(index, array,
        /// 0, 1) writes the chosen entry into it.
        /// </summary>
        private TAlmList[] CurAlarm = new TAlmList[] { new TAlmList() };

	#region Constructors and Destructor
        public AlarmBanner()
        {
            this.InitializeComponent();
            sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            BackColor = Color.Red;
            ForeColor = Color.White;
        }

        protected override void Dispose( bool disposing )
        {
            // The StringFormat is disposed only inside this branch, together with the container.
            if( disposing && (components != null) )
            {
                components.Dispose();
                if (sf != null)
                {
                    sf.Dispose();
                    sf = null;
                }
            }
            base.Dispose( disposing );
        }

	#endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
	#endregion

        #region Property
        public System.Collections.ArrayList Columns
        {
            set { m_Columns = value; }
            get { return m_Columns; }
        }
	#endregion

        #region Paint

        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawText(pe.Graphics);
            base.OnPaint(pe);
        }

        /// <summary>
        /// Renders the same text onto a Graphics supplied by the caller, without running the base
        /// paint.
        /// </summary>
        public override void Draw(Graphics gx)
        {
            DrawText(gx);
        }

	#endregion

        #region Control members
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.Add("Alarm");
        } 

        public override void UpdateStrings(List<string> StrLst)
        {
            base.UpdateStrings(StrLst);
            // Repaints so the updated strings are drawn.
            this.Refresh();
        }
	#endregion

        #region Private Fuctions

        private void DrawText(Graphics g)
        {
            BkBr = GlobalFunctions.GetBrush(BackColor);
            g.FillRectangle(BkBr, this.CtrlRect);
            ForBr = GlobalFunctions.GetBrush(ForeColor);
            // A transparent ForeColor skips only the text; the background is still filled.
            if (ForeColor != Color.Transparent)
                g.DrawString(GetAlarmText(CurAlarm[0]), this.Font, ForBr, this.CtrlRect, sf);

        }

        /// <summary>
        /// Returns "" when AlmList is null or empty, or when the alarm's Status is 0.
        /// </summary>
        private string GetAlarmText(TAlmList Alm)
        {
            string strAlm = "";
            if (AlmList != null && AlmList.Count > 0)
            {
                if (Alm.Status == 0)
                {
                    return strAlm;
                }

                if (Alm.m_Acked == 1)
                    AlmStrs[0] = "Y";
                else
                    AlmStrs[0] = "";

                AlmStrs[1] = GetAlarmType(Alm);
                AlmStrs[2] = Alm.m_Name;
                AlmStrs[3] = GetDateTimeStr(Alm.m_ActTime);
                // The message number is looked up with an "S_" prefix, so message 12 uses key
                // "S_12".
                AlmStrs[4] = LanguageTool.LangFuncs.GetString("S_" + Alm.m_Msg);
                // ERROR_DATA gives "Comm. Error". For a digital tag, exactly 1.0 gives "Hi" and
                // any other value gives "Lo". Other tags get m_Decimal places, so 3.14159 with
                // m_Decimal 2 formats as "F2", giving "3.14".
                if (Alm.m_Value == DataStore.GlobalFunctions.ERROR_DATA)
                    AlmStrs[5] = "Comm. Error";
                else if (Alm.m_Value != DataStore.GlobalFunctions.NULL_DATA)
                {
                    if (GlobalFunctions.GetTagType(Alm.m_Name, true) == GlobalFunctions.TagTypes.Digital)
                    {
                        if (Alm.m_Value == 1.0f)
                            AlmStrs[5] = "Hi";
                        else
                            AlmStrs[5] = "Lo";
                    }
                    else
                        AlmStrs[5] = double.Parse(Alm.m_Value.ToString()).ToString("F" + Alm.m_Decimal.ToString());
                }
            }
            else
                return strAlm;
            
            // column은 사용자가 설정.
            for (int i = 0; i < Columns.Count; i++)
            {
                EventColumn pColumn = Columns[i] as EventColumn;


                // If columns 0 and 2 are the only visible ones and the alarm is acked, the result
                // is "Y, " followed by the tag name.
                if (pColumn != null && pColumn.Visible)
                {
                    if (strAlm != "")
                        strAlm += ", ";

                    strAlm += AlmStrs[i];
                }
            }

            return strAlm;
        }
	#endregion

	public override int AlarmListCount
	{
		set
		{
			// 경보가 추가되면 띄운다.
			if (AlmList != null && AlmListCnt != AlmList.Count)
			{
				AlmListCnt = AlmList.Count;
				if (AlmListCnt > 0)
					AlmList.CopyTo(AlmListCnt - 1, CurAlarm, 0, 1);
				this.Refresh();
			}
		}
		get
		{
			return AlmListCnt;
		}
	}

	public override int ChangeFlg
	{
		set
		{
			// On a new flag value, the list is scanned from the end for the most recent entry with
			// m_Type > 0 and Status > 0. If none matches, CurAlarm is left unchanged, but the
			// control still repaints.
			if (m_ChangeFlg != value)
			{
				m_ChangeFlg = value;
				
				// 경보 최초 발생, 임계값 초과, 경보 해제
				if (AlmList != null)
				{
					for (int i = 0; i < AlmList.Count; i++)
					{
						if (AlmList[AlmList.Count - 1 - i].m_Type > 0 && AlmList[AlmList.Count - 1 - i].Status > 0)
						{
							AlmList.CopyTo(AlmList.Count - 1 - i, CurAlarm, 0, 1);
							break;
						}
					}
				}
				this.Refresh();
            }
		}
		get
		{
			return m_ChangeFlg;
		}
	}
    }
}
