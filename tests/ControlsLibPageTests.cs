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
    /// A ScreenFm page with alpha controls on it, as the host builds one: tags in
    /// DataStore.GlobalFunctions.Tags, values pushed through BindingValue, input through the page.
    /// </summary>
    public class ControlsLibPageTests
    {
        class TestPage : ScreenFm
        {
            // What a tap on the screen raises on the page.
            public void Tap(int x, int y)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
                OnClick(e);
            }
        }

        static TagData Tag(string name, byte type, double value)
        {
            TagData t = new TagData();
            t.m_Name = name;
            t.m_Type = type;
            t.m_ScanRate = 1;
            t.ValueDouble = value;
            return t;
        }

        static TestPage MakePage(params Control[] ctrls)
        {
            DGlobal.Tags = new TagData[] { Tag("Level", 2, 12.5), Tag("Pump", 1, 0), Tag("CurrentSecurityLevel", 2, 9) };
            CGlobal.UpdateTagNames();
            DGlobal.DefaultTagDic.Clear();
            DGlobal.DefaultTagDic.AddRange(DGlobal.TagDictionary);
            CGlobal.TagList.Clear();
            CGlobal.TagTypeList.Clear();
            CGlobal.UpdateTagList(CGlobal.TagList, CGlobal.TagTypeList);
            DGlobal.LCDStatus = 1;
            DGlobal.NoDialog = 1;
            TestPage page = new TestPage();
            page.Size = new Size(320, 240);
            page.BackColor = Color.White;
            foreach (Control c in ctrls)
            {
                page.Controls.Add(c);
                ((BcBase)c).GetTagIndex();
                ((BcBase)c).PropertiesInited();
            }
            return page;
        }

        // The calls (WriteTag, ...) that taps on page at points make through the host.
        static List<object[]> Taps(TestPage page, params Point[] points)
        {
            List<object[]> calls = new List<object[]>();
            CGlobal.SystemFunc = (name, p1, p2) => calls.Add(new object[] { name, p1, p2 });
            try
            {
                foreach (Point p in points)
                    page.Tap(p.X, p.Y);
            }
            finally
            {
                CGlobal.SystemFunc = null;
            }
            return calls;
        }

        static void Feed(BcBase c)
        {
            c.BindingValue = DGlobal.Tags[c.ValueTagIdx].ValueDouble;
        }

        internal static Bitmap Snap(Control page)
        {
            Bitmap bmp = new Bitmap(page.Width, page.Height);
            page.DrawToBitmap(bmp, new Rectangle(0, 0, page.Width, page.Height));
            return bmp;
        }

        internal static int Count(Bitmap bmp, Rectangle r, Color c)
        {
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (bmp.GetPixel(x, y).ToArgb() == c.ToArgb()) n++;
            return n;
        }

        [Fact]
        public void PagePaintsBoundControlsAndTheirTagChanges()
        {
            DigitalBox box = new DigitalBox();
            box.Bounds = new Rectangle(10, 10, 140, 80);
            box._TagBinding = new BindingClass("Level", 0);
            BitLamp lamp = new BitLamp();
            lamp.Bounds = new Rectangle(200, 10, 60, 40);
            BandData off = new BandData(), on = new BandData();
            off.BackColor = Color.Red;
            on.BackColor = Color.Lime;
            lamp.Bands.Add(off);
            lamp.Bands.Add(on);
            lamp._TagBinding = new BindingClass("Pump", 0);
            TestPage page = MakePage(box, lamp);
            lamp.SetBandsCtrl();
            Feed(box);
            Feed(lamp);
            Form host = new Form();
            host.Controls.Add(page);
            host.Show();
            Assert.Same(page, CGlobal.ActivePage);

            Bitmap before = Snap(page);
            Assert.Equal(Color.Blue.ToArgb(), before.GetPixel(12, 50).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), before.GetPixel(230, 30).ToArgb());
            Assert.Equal(Color.White.ToArgb(), before.GetPixel(300, 200).ToArgb());
            int yellow = Count(before, box.Bounds, Color.Yellow);
            Assert.True(yellow > 0);

            DGlobal.Tags[0].ValueDouble = 88888.8;
            DGlobal.Tags[1].ValueDouble = 1;
            Feed(box);
            Feed(lamp);
            Bitmap after = Snap(page);
            Assert.Equal(Color.Lime.ToArgb(), after.GetPixel(230, 30).ToArgb());
            Assert.NotEqual(yellow, Count(after, box.Bounds, Color.Yellow));
            host.Dispose();
        }

        // A lamp with one band keeps it when its digital tag turns on.
        [Fact]
        public void SingleBandLampKeepsItsBandWhenItsTagTurnsOn()
        {
            BitLamp lamp = new BitLamp();
            lamp.Bounds = new Rectangle(10, 10, 60, 40);
            lamp.Bands.Add(new BandData());
            lamp._TagBinding = new BindingClass("Pump", 0);
            MakePage(lamp);
            lamp.SetBandsCtrl();
            DGlobal.Tags[1].ValueDouble = 1;
            Feed(lamp);
            Assert.Equal(0, lamp.BandIdx);
        }

        // The texts the digital displays show: a lone minus sign stays as it is, and values are
        // cut to their decimals without floating-point error pushing them up or down.
        [Fact]
        public void TrendValuesAreShownAsTypedOrCutToTheirDecimals()
        {
            Assert.Equal("-", CGlobal.GetTrendValue("-", 1, true, false));
            Assert.Equal("0.9", CGlobal.GetTrendValue(0.99, 1, false));
            Assert.Equal("-0.29", CGlobal.GetTrendValue(-0.29, 2, false));
            Assert.Equal("0.8", CGlobal.GetTrendValue(0.7 + 0.1, 1, false));
        }

        [Fact]
        public void TappedCheckBoxWritesItsTagThroughTheHost()
        {
            ControlsLib.CheckBox check = new ControlsLib.CheckBox();
            check.Bounds = new Rectangle(20, 100, 100, 24);
            check._TagBinding = new BindingClass("Pump", 0);
            // Under it (added later, so painted first and hit last): it must not take the tap.
            ControlsLib.CheckBox under = new ControlsLib.CheckBox();
            under.Bounds = check.Bounds;
            under._TagBinding = new BindingClass("Level", 0);
            TestPage page = MakePage(check, under);
            Assert.Empty(Taps(page, new Point(300, 200)));
            List<object[]> calls = Taps(page, new Point(30, 110));
            Assert.Single(calls);
            Assert.Equal(new object[] { "WriteTag", 1, 1.0 }, calls[0]);
            Assert.Same(check, AlphaControl.HitControl);
        }

        // The ControlsLib example's switch and slider: a tap writes the tapped state, on the
        // slider's steps and within its range.
        [Fact]
        public void TappedSwitchAndSliderWriteTheTappedState()
        {
            Switch sw = new Switch();
            sw.Bounds = new Rectangle(10, 10, 40, 100);
            sw._TagBinding = new BindingClass("Pump", 0);
            // The scale runs from x 116 to 316 (indent 16 on each side).
            Slider sl = new Slider();
            sl.Bounds = new Rectangle(100, 10, 232, 60);
            sl._TagBinding = new BindingClass("Level", 0);
            sl.Maximum = 103;
            sl.Step = 5;
            // the switch's top half (on), a quarter along the slider's scale, then its end
            List<object[]> calls = Taps(MakePage(sw, sl), new Point(30, 20), new Point(166, 40), new Point(326, 40));
            Assert.Equal(3, calls.Count);
            Assert.Equal(new object[] { "WriteTag", 1, 1.0 }, calls[0]);
            Assert.Equal(new object[] { "WriteTag", 0, 25.0 }, calls[1]);
            Assert.Equal(new object[] { "WriteTag", 0, 100.0 }, calls[2]);
            Assert.True(sw.Checked);
        }
    }
}
