using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using Xunit;
using CGlobal = ControlsLib.GlobalFunctions;
using DGlobal = DataStore.GlobalFunctions;

namespace Tests
{
    /// <summary>
    /// Taps on a page's widgets write their tags through the host (the ControlsLib example's
    /// switch and slider).
    /// </summary>
    public class ControlsLibInputTests
    {
        class TapPage : ScreenFm
        {
            public void Tap(int x, int y)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
                OnClick(e);
            }
        }

        static TagData Tag(string Name, byte Type, double Value)
        {
            TagData t = new TagData();
            t.m_Name = Name;
            t.m_Type = Type;
            t.ValueDouble = Value;
            return t;
        }

        [Fact]
        public void TappedSwitchAndSliderWriteTheTappedState()
        {
            DGlobal.Tags = new TagData[] { Tag("Pump", 1, 0), Tag("Level", 2, 0), Tag("CurrentSecurityLevel", 2, 9) };
            CGlobal.UpdateTagNames();
            DGlobal.LCDStatus = 1;
            DGlobal.NoDialog = 1;
            Switch Sw = new Switch();
            Sw.Bounds = new Rectangle(10, 10, 40, 100);
            Sw._TagBinding = new BindingClass("Pump", 0);
            // The scale runs from x 116 to 316 (indent 16 on each side).
            Slider Sl = new Slider();
            Sl.Bounds = new Rectangle(100, 10, 232, 60);
            Sl._TagBinding = new BindingClass("Level", 0);
            TapPage Page = new TapPage();
            Page.Size = new Size(400, 200);
            foreach (BcBase c in new BcBase[] { Sw, Sl })
            {
                Page.Controls.Add(c);
                c.GetTagIndex();
                c.PropertiesInited();
            }
            List<object[]> Calls = new List<object[]>();
            CGlobal.SystemFunc = (Name, P1, P2) => Calls.Add(new object[] { Name, P1, P2 });
            try
            {
                Page.Tap(30, 20);      // the switch's top half: on
                Page.Tap(166, 40);     // a quarter along the slider's scale
            }
            finally
            {
                CGlobal.SystemFunc = null;
            }
            Assert.Equal(2, Calls.Count);
            Assert.Equal(new object[] { "WriteTag", 0, 1.0 }, Calls[0]);
            Assert.Equal(new object[] { "WriteTag", 1, 25.0 }, Calls[1]);
            Assert.True(Sw.Checked);
        }
    }
}
