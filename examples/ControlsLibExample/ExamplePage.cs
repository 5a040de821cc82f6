using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlsLib;
using DataStore;
using Button = ControlsLib.Button;
using ComboBox = ControlsLib.ComboBox;
using TextBox = ControlsLib.TextBox;
using NumericUpDown = ControlsLib.NumericUpDown;

namespace ControlsLibExample
{
    /// <summary>
    /// One custom page with one of each custom-page control, each bound to a tag of DataStore.GlobalFunctions.Tags,
    /// placed as a page's designer code places them.
    /// </summary>
    public class ExamplePage : ScreenFm
    {
        /// <summary>
        /// Controls with bands take them through Place's params; controls without bands must pass
        /// none, because Place only reaches Bands through an AnimateBase cast.
        /// </summary>
        public ExamplePage()
        {
            Name = "Page1";
            BackColor = Color.WhiteSmoke;
            Size = new Size(1270, 990);

            Meter Meter1 = new Meter();
            Place(Meter1, "Meter1", 10, 10, 180, 180, "Temp", 0);
            Dial Dial1 = new Dial();
            Place(Dial1, "Dial1", 200, 10, 180, 180, "Temp", 0);
            Level Level1 = new Level();
            Level1.ForeColor = Color.DodgerBlue;
            Level1.Orientation = Orientation.Vertical;
            Level1.ReverseScale = true;
            Place(Level1, "Level1", 390, 10, 90, 180, "Level", 0);
            Thermometer Thermo1 = new Thermometer();
            Place(Thermo1, "Thermometer1", 490, 10, 90, 180, "Temp", 0);
            Slider Slider1 = new Slider();
            Slider1.ForeColor = Color.DodgerBlue;
            Place(Slider1, "Slider1", 590, 10, 240, 80, "Level", 0);
            Switch Switch1 = new Switch();
            Place(Switch1, "Switch1", 850, 10, 50, 110, "Pump", 0);
            Toggle Toggle1 = new Toggle();
            Place(Toggle1, "Toggle1", 920, 10, 50, 110, "Valve", 0);

            LampBase Lamp1 = new LampBase();
            Lamp1.Circle = true;
            // Bit 0 of Valve picks the band: 0 shows "Closed" in dark green, 1 shows "Open" in
            // lime.
            Place(Lamp1, "Lamp1", 990, 10, 70, 70, "Valve", 0, Band(0, Color.DarkGreen, "Closed"), Band(1, Color.Lime, "Open"));
            BitLamp BitLamp1 = new BitLamp();
            Place(BitLamp1, "BitLamp1", 1070, 10, 90, 40, "Pump", 0, Band(0, Color.Gray, "Pump off"), Band(1, Color.Yellow, "Pump on"));
            WordLamp WordLamp1 = new WordLamp();
            // BitNo 32 makes the bands compare against the whole Level value, not one bit. Each
            // band runs from its Value up, so 0..39 is Low, 40..69 Middle and 70 up High; a Level
            // of 55 shows Middle.
            Place(WordLamp1, "WordLamp1", 1170, 10, 90, 40, "Level", 32, Band(0, Color.LightBlue, "Low"), Band(40, Color.Khaki, "Middle"), Band(70, Color.Salmon, "High"));
            Button Button1 = new Button();
            // The handler passes the captured Button1 rather than Sender.
            Button1.ButtonClicked += delegate(Control Sender) { HostForm.Toggle(Button1); };
            Place(Button1, "Button1", 1070, 60, 90, 40, "Pump", 0, Band(0, Color.Silver, "Start"), Band(1, Color.Orange, "Stop"));
            BitButton BitButton1 = new BitButton();
            BitButton1.SwitchClicked += delegate(Control Sender) { HostForm.Toggle(BitButton1); };
            Place(BitButton1, "BitButton1", 1170, 60, 90, 40, "Valve", 0, Band(0, Color.Silver, "Open"), Band(1, Color.Orange, "Close"));

            TextBox Text1 = new TextBox();
            Place(Text1, "TextBox1", 590, 110, 240, 30, "Batch", 0);
            ComboBox Combo1 = new ComboBox();
            Combo1.Items = new List<string>(new string[] { "Bread", "Cake", "Pie" });
            Place(Combo1, "ComboBox1", 590, 150, 240, 30, "Product", 0);
            NumericUpDown Num1 = new NumericUpDown();
            Num1.Maximum = 100;
            Num1.Decimal = 1;
            Num1.TextAlignRight = false;
            Place(Num1, "NumericUpDown1", 850, 140, 200, 30, "SetPoint", 0);
            Table Table1 = new Table();
            Table1.Ws = new List<int>(new int[] { 50, 100, 150 });
            Table1.Hs = new List<int>(new int[] { 30, 60 });
            Place(Table1, "Table1", 1070, 120, 190, 90, "", 0);

            Line Line1 = new Line();
            // The points are in the control's own coordinates: y 10 is the middle of its 20-pixel
            // height, and x 119 is the last column of its 120-pixel width.
            Line1._Point1 = new Point(0, 10);
            Line1._Point2 = new Point(119, 10);
            Place(Line1, "Line1", 10, 210, 120, 20, "Pump", 0, Shape(0, Color.Gray), Shape(1, Color.Red));
            Rect Rect1 = new Rect();
            Place(Rect1, "Rect1", 140, 200, 100, 60, "Pump", 0, Shape(0, Color.Gray), Shape(1, Color.Red));
            Ellipse Ellipse1 = new Ellipse();
            Place(Ellipse1, "Ellipse1", 250, 200, 100, 60, "Valve", 0, Shape(0, Color.Gray), Shape(1, Color.Lime));
            Arc Arc1 = new Arc();
            Arc1.StartAngle = 180;
            Arc1.SweepAngle = 180;
            Arc1.LineWidth = 3;
            Place(Arc1, "Arc1", 360, 200, 100, 60, "Pump", 0, Shape(0, Color.Gray), Shape(1, Color.Red));
            Polygon Polygon1 = new Polygon();
            // The points are in control coordinates: 99 and 59 are the last pixel column and row
            // of the 100 x 60 bounds.
            Polygon1.Points = new List<Point>(new Point[] { new Point(0, 59), new Point(50, 0), new Point(99, 59) });
            Place(Polygon1, "Polygon1", 470, 200, 100, 60, "Valve", 0, Shape(0, Color.Gray), Shape(1, Color.Lime));
            // Animation: the circle moves along the track as Level goes from 0 to 100.
            Ellipse Moving1 = new Ellipse();
            // The start point matches the X, Y that Place gives Moving1 (10, 280).
            Moving1.Animation = new ControlsLib.Animation(true, new Point(10, 280), new Point(540, 280), 0, 100);
            // BitNo 32 lets the animation read the whole Level value rather than bit 0.
            Place(Moving1, "Moving1", 10, 280, 30, 30, "Level", 32, Shape(0, Color.DodgerBlue));
            MyPicture Picture1 = new MyPicture();
            Place(Picture1, "Picture1", 590, 200, 100, 100, "Pump", 0, Picture(0), Picture(1));
            AlarmBanner Banner1 = new AlarmBanner();
            Banner1.IsAlpha = false;
            for (int i = 0; i < 6; i++)
                Banner1.Columns.Add(new EventColumn(100));
            Place(Banner1, "AlarmBanner1", 10, 320, 680, 30, "", 0);

            StandardControl Symbol1 = new StandardControl();
            Symbol1.DebugInfo = "Page1Symbol1";
            // The symbol bands are added from the highest value down: 90, 50, then 0.
            SymbolFactoryNetEngine.BandCollection SymbolBands = new SymbolFactoryNetEngine.BandCollection();
            SymbolBands.Add(SymbolBand(90, Color.Red));
            SymbolBands.Add(SymbolBand(50, Color.Yellow));
            SymbolBands.Add(SymbolBand(0, Color.DodgerBlue));
            Symbol1.BandsCollection = SymbolBands;
            Symbol1.AnimationMode = SymbolFactoryNetEngine.AnimationModeOptions.Analog1;
            // This overload has no BitNo or bands; it binds the SymbolFactory control to bit 0 of
            // the tag.
            Place(Symbol1, "Symbol1", 710, 200, 120, 120, "Temp");
            CutawayControl Cutaway1 = new CutawayControl();
            Place(Cutaway1, "Cutaway1", 850, 200, 60, 150, "Level");

            XYChart XY1 = new XYChart();
            XYData Curve = new XYData();
            Curve.Source = "Curve";
            Curve.Color = Color.Blue;
            XY1.Curves.Add(Curve);
            Place(XY1, "XYChart1", 10, 370, 400, 250, "", 0);
            ProfileView Profile1 = new ProfileView();
            Profile1.Profiles.Add(new ProfileData("Curve", Color.Red, 2));
            Place(Profile1, "ProfileView1", 420, 370, 400, 250, "", 0);
            VoiceRecorder Voice1 = new VoiceRecorder();
            Place(Voice1, "VoiceRecorder1", 840, 370, 420, 160, "", 0);

            RecipeView Recipe1 = new RecipeView();
            Recipe1.Recipe = "Curve";
            Place(Recipe1, "RecipeView1", 10, 640, 500, 340, "", 0);
            UserView User1 = new UserView();
            Place(User1, "UserView1", 530, 640, 400, 340, "", 0);
        }

        /// <summary> Adds the control to the page at the given bounds, bound to the tag's bit BitNo (32: the whole value). </summary>
        void Place(BcBase Ctrl, string CtrlName, int X, int Y, int W, int H, string Tag, int BitNo, params BandData[] Bands)
        {
            Ctrl.Name = CtrlName;
            Ctrl.Bounds = new Rectangle(X, Y, W, H);
            Ctrl._TagBinding = new BindingClass(Tag, BitNo);
            // Animated is null for a control that is not an AnimateBase. That is harmless only
            // while Bands is empty, because the loop then never runs.
            AnimateBase Animated = Ctrl as AnimateBase;
            foreach (BandData b in Bands)
                Animated.Bands.Add(b);
            // The control is added last, so it joins the page with its name, bounds, binding and
            // bands already set.
            Controls.Add(Ctrl);
        }

        /// <summary> Adds a SymbolFactory control to the page, bound to the tag. </summary>
        void Place(Control Ctrl, string CtrlName, int X, int Y, int W, int H, string Tag)
        {
            Ctrl.Name = CtrlName;
            Ctrl.Bounds = new Rectangle(X, Y, W, H);
            // Only StandardControl and CutawayControl are expected here; any other type fails the
            // cast in the else branch. Each of them declares its own _TagBinding, which is why the
            // code casts to the exact type.
            if (Ctrl is StandardControl)
                ((StandardControl)Ctrl)._TagBinding = new BindingClass(Tag, 0);
            else
                ((CutawayControl)Ctrl)._TagBinding = new BindingClass(Tag, 0);
            Controls.Add(Ctrl);
        }

        /// <summary> A band from Value up: its back colour and text. </summary>
        static BandData Band(double Value, Color Back, string Text)
        {
            BandData b = new BandData();
            b.Value = Value;
            b.BackColor = Back;
            // Every band from Band gets black text; Shape overrides this.
            b.ForeColor = Color.Black;
            b.Text = Text;
            return b;
        }

        /// <summary> A picture's band: the bitmap HostForm wrote as resource Page1Picture1_No. </summary>
        static BandData Picture(int No)
        {
            // The band's Value equals No, so picture 0 shows at value 0 and picture 1 at value 1.
            BandData b = Band(No, Color.Transparent, "");
            b.No = No;
            // For No = 1 this gives "Pump1.bmp" and the resource name "Page1Picture1_1", which
            // combines the page's Name, the control and No.
            b.BitmapFile = "Pump" + No + ".bmp";
            b.CeBitmapFile = "Page1Picture1_" + No;
            return b;
        }

        /// <summary> A symbol's band from Value up: the colour it fills the symbol with. </summary>
        static SymbolFactoryNetEngine.Band SymbolBand(int Value, Color Fill)
        {
            return new SymbolFactoryNetEngine.Band(Value, Value, false, SymbolFactoryNetEngine.BandStyleOptions.Hit, Fill, "");
        }

        /// <summary> A shape's band from Value up: its fill colour. </summary>
        static BandData Shape(double Value, Color Fill)
        {
            BandData b = Band(Value, Color.Transparent, "");
            b.FillColor = Fill;
            // ForeColor takes the fill colour too, replacing the black that Band set.
            b.ForeColor = Fill;
            return b;
        }
    }
}
