/*
 * Wires a page of six buttons to a realtime alarm list. A one-time setup stores the buttons and
 * the list in static fields, resizes the list, lays the buttons out for the current model, and
 * routes every button click through one handler. The handler picks the action from the button's
 * position in the stored list. The order of the array passed to Initial therefore fixes what each
 * button does: 0 up, 1 down, 2 acknowledge, 3 right, 4 first/last page, 5 enter.
 */
using System;
using System.Collections.Generic;
using DataStore;
using ControlsLib;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace PR20_Lib
{
    public class AlarmBtnCtrl
    {
        #region Variables
        public static bool Inited = false;
        public static List<ControlsLib.Button> PageBtns = new List<ControlsLib.Button>();
        public static RealtimeAlarmBox AlarmBox = null;

        #endregion
        #region Initial
        public static void Initial(ControlsLib.Button[] Btns, RealtimeAlarmBox _AlarmBox)
        {
            // Only the first call has any effect; later calls keep the first buttons and list, so
            // click handlers are never attached twice.
            if (Inited) return;
            Inited = true;

            // create buttons list for trenatment
            PageBtns.Clear();
            PageBtns.AddRange(Btns);

            // adding button clicking action
            for(int i=0;i<PageBtns.Count;i++)
                PageBtns[i].ButtonClicked += new ControlsLib.Button.MyClickDelegate(AlarmBtnCtrl_ButtonClicked);

            // relocate the list
            AlarmBox = _AlarmBox;
            AlarmBox.SetColumnTextAlign(HorizontalAlignment.Left);
            int r4_addY = 0;
            if(DataStore.GlobalFunctions.m_Model == (int)Model.PR4000)
            {
                r4_addY = 224;
                // On PR4000, column 5 is widened by r4_addY before ResizeCtrl runs, so the resize
                // starts from the widened column.
                AlarmBox.SetColumnWidth(5, AlarmBox.GetColumnWidth(5) + r4_addY); // resize source
            }
            int DX = AlarmBox.Width;
            int DY = AlarmBox.Height;
            PR20_Global.ResizeCtrl(AlarmBox);
            switch (DataStore.GlobalFunctions.m_Model)
            {
                case (int)Model.PR4000: //ButtonNew4000_Enbl Horizontal version
                    for (int j = 0; j < PageBtns.Count; j++)
                    {
                        // Buttons 0, 1 and 5 are passed to MoveCtrl_V; buttons 2, 3 and 4 are
                        // passed to MoveCtrl_H.
                        if(j<2|| j == 5)
                            PR20_Global.MoveCtrl_V(PageBtns[j]);
                        else
                            PR20_Global.MoveCtrl_H(PageBtns[j]);
                    }
                    break;
                case (int)Model.PR6000: //ButtonNew6000_Enbl
                    DX -= AlarmBox.Width; //(list end) -(list start) = 2Dx
                    DY -= AlarmBox.Height; //(list end) -(list start) = 2Dy
                    for (int j = 0; j < PageBtns.Count; j++)
                    {
                        PageBtns[j].Font = RealtimePageCtrl.m_StrFontB; //ButtonNew6000_Enbl
                        PageBtns[j].Size = new Size(RealtimePageCtrl.Btn_Width - 4, RealtimePageCtrl.Btn_Height -3); //ButtonNew6000_Enbl 
                        // Buttons 0, 1 and 5 start in a row 2 pixels under the list, and buttons
                        // 2, 3 and 4 in a column 2 pixels to its right.
                        if (j < 2 || j == 5) // up down right
                            PageBtns[j].Top = AlarmBox.Bottom + 2; //ButtonNew6000_Enbl
                        else// enter right
                            PageBtns[j].Left = AlarmBox.Right + 2;
                        // The loop runs upward, so every button read here has already been placed:
                        // 1 sits right of 0, 3 under 2, 4 under 3, and 5 takes the column of 2 and
                        // the row of 0.
                        switch(j)//rearrange btns
                        {
                            case 1:
                                PageBtns[j].Left = PageBtns[j-1].Right + 2;
                                break;
                            case 3:
                            case 4:
                                PageBtns[j].Top = PageBtns[j - 1].Bottom + 2;
                                break;
                            case 5://right menu
                                PageBtns[j].Left = PageBtns[2].Left ;
                                PageBtns[j].Top = PageBtns[0].Top ;
                                break;
                        }
                    }
                    break;

            }
        }
        #endregion

        static void AlarmBtnCtrl_ButtonClicked(Control sender)
        {
            // A sender that is not in PageBtns gives an index of -1 and matches no case.
            switch (PageBtns.IndexOf(sender as ControlsLib.Button))
            {
                case 0:	// up
                    AlarmBox.PageUp();
                    break;
                case 1:	// down
                    AlarmBox.PageDown();
                    break;
                case 2: // ack
                    if (DataStore.GlobalFunctions.ShowMsg("Do you want to acknowledge all alarms?(Y/N)", "Message", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The core is reached by reflection; if it has no public AcknowledgeAlarm
                        // method, nothing happens after the user answers yes.
                        MethodInfo _method = DataStore.GlobalFunctions.m_Core.GetType().GetMethod("AcknowledgeAlarm");
                        if (_method != null) _method.Invoke(DataStore.GlobalFunctions.m_Core, new object[] { 0 });
                    }
                    break;
                case 3:	// right
                    AlarmBox.PageRight();
                    break;
                case 4: // first/last page
                    AlarmBox.FirstLastPage();
                    break;
                case 5: // enter
                    SystemUICtrl.GotoLastPage();
                    break;
            }
        }
    }
}
