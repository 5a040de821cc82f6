using System;
using System.Collections.Generic;
using System.Threading;

using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    public class AllDigitalBase : AlphaControl
    {
        public Byte[] AlmStatus = null;
        public Font AttrFont = null;
        public Font ValFont = null;
        public Brush brTxt = null;
        public Brush brGreen = null;
        public Brush brRed = null;
        public Brush brGray = null;

        public List<DataStore.TAlmList> AlmList = null;
        public Rectangle[] RCs = null;
        public Rectangle[] ValRCs = null;
        public int Num = 0;
        public int StIdx = 0;
        private SizeF szUnit = new SizeF();
        private SizeF szName = new SizeF();
        private Brush brStatus = null;
        private Boolean CreateGr = false;
        private SizeF szVal = new SizeF();
        private String StrVal = "";

        public List<int> AlmTags = new List<int>();

        public AllDigitalBase() { }


        public override void PropertiesInited()
        {
            base.PropertiesInited();
            Set_Timer(1000);
        }


        public void SetBase()
        {
            StIdx = 0;
            int FSize = Get_V_FontSize(Num);
            int SSize = Get_T_FontSize(Num);
            FontStyle Style = FontStyle.Regular;
            if (Num >= 16)
                Style = FontStyle.Bold;

            AttrFont = GlobalFunctions.CreateGlobalFont("Tahoma", SSize, FontStyle.Regular);
            ValFont = GlobalFunctions.CreateGlobalFont("Arial", FSize, Style);
            brTxt = GlobalFunctions.GetBrush(Color.White);
            brGreen = GlobalFunctions.GetBrush(Color.Green);
            brRed = GlobalFunctions.GetBrush(Color.Red);
            brGray = GlobalFunctions.GetBrush(Color.Gray);

            if (AlmList == null)
                AlmList = (List<DataStore.TAlmList>)GlobalFunctions.GetBindingValues("GetAlmList");
        }

        public override void Draw(Graphics gx)
        {
            m_BackBrush = GlobalFunctions.GetBrush(Color.White);
            gx.FillRectangle(m_BackBrush, CtrlRect);
            GetPenRCs(gx);
        }

        public void GetPenRCs(Graphics g)
        {
            szUnit = g.MeasureString("ABC", AttrFont);
            Rectangle r1 = CtrlRect;
            if (CtrlPos.X == 0)
                r1 = new Rectangle(2, CtrlPos.Y, CtrlRect.Width - 2, CtrlRect.Height);

            RCs = new Rectangle[Num];
            ValRCs = new Rectangle[Num];
            int HNum = 1;
            int VNum = 1;

            if (Num == 1) RCs[0] = r1;
            else if (Num == 2) HNum = 1;
            else if (Num < 9) HNum = 2;
            else if (Num >= 9 && Num <= 21) HNum = 3;
            else if (Num >= 22 && Num <= 32) HNum = 4;
            else if (Num > 32) HNum = 5;

            VNum = Num / HNum;
            if (Num % HNum > 0)
                VNum++;

            int Left = r1.Left;
            int Top = r1.Top;

            int H = 0, W = 0, T = 0, L = 0, j = 0;
            int Idx = 0;
            int I = r1.Height / VNum;
            int W1 = r1.Width / HNum;
            int W2 = r1.Width % HNum;
            for (int i = 0; i < VNum; i++)
            {
                T = Top + i * I;
                if (i == VNum - 1)
                    I = r1.Height - i * I;

                if (i == VNum - 1)
                {
                    HNum = Num - Idx;
                    W1 = r1.Width / HNum;
                }

                for (j = 0; j < HNum; j++)
                {
                    L = Left + W1 * j;
                    W = W1 - 1;
                    if (j == HNum - 1)
                        W = W + r1.Width % HNum;

                    RCs[Idx] = new Rectangle(L, T + 1, W, I - 1);
                    ValRCs[Idx] = new Rectangle(RCs[Idx].Left, RCs[Idx].Top + (int)szUnit.Height, RCs[Idx].Width, RCs[Idx].Height - 2 * (int)szUnit.Height);
                    ++Idx;
                }
            }
        }





        public void DrawDigitRect(Graphics g)
        {
            for (int i = 0; i < RCs.Length; i++)
                DrawAttr(g, i);
        }


        public virtual void DrawAttr(Graphics g, int Idx)
        {
        }


        public void DrawAttrBase(Graphics g, int Idx, String Name, String Unit)
        {
            szUnit = g.MeasureString(Unit, AttrFont);
            szName = g.MeasureString(Name, AttrFont);

            int X = RCs[Idx].Left + 1;
            int Y = RCs[Idx].Top;
            if (szName.Width > RCs[Idx].Width)
                AttrFont = AdjustFont(g, AttrFont, Name, RCs[Idx].Width);
            g.DrawString(Name, AttrFont, brTxt, X, Y);

            X = RCs[Idx].Right - (int)szUnit.Width - 1;
            Y = RCs[Idx].Bottom - (int)szUnit.Height;
            g.DrawString(Unit, AttrFont, brTxt, X, Y);
        }


        public void DrawAllValues(Graphics g)
        {
            CreateGr = g == null;
            if (CreateGr)
                g = ParentFm.CreateGraphics();
            for (int i = 0; i < RCs.Length; i++)
                DrawValue(g, i);
            if (CreateGr)
                g.Dispose();
        }


        public virtual void DrawValue(Graphics g, int Idx)
        {

        }

        public void DrawValueBase(Graphics g, int Idx, String StrVal)
        {
            szVal = g.MeasureString(StrVal, ValFont);
            int X = RCs[Idx].Left + (RCs[Idx].Width - (int)szVal.Width) / 2;
            int Y = RCs[Idx].Top + (RCs[Idx].Height - (int)szVal.Height) / 2;
            g.DrawString(StrVal, ValFont, brTxt, X, Y);
        }

        public virtual void GetTagStatus(Graphics g)
        {
            AlmTags.Clear();
            Object O;
            Monitor.Enter(O = DataStore.GlobalFunctions.AlmListLock);
            try
            {
                for (int i = 0; i < AlmList.Count; i++)
                    if (DataStore.GlobalFunctions.Tags[(int)AlmList[i].m_Source].m_Status == 2)
                        AlmTags.Add((int)AlmList[i].m_Source);
            }
            finally
            {
                Monitor.Exit(O);
            }
        }

        public static int Get_V_FontSize(int num)
        {
            int V = 0;
#if WindowsCE
            switch (DataStore.GlobalFunctions.ActivePage.Width)
#else
            switch (DataStore.GlobalFunctions.ActivePage.Width)
#endif
            {
                case 480:
                    V = Get_V_FontSize_06(num);
                    break;
                case 640:
                case 800:
                    V = Get_V_FontSize_20(num);
                    break;
                case 1024:
                    V = Get_V_FontSize_48(num);
                    break;
            }
            return V;
        }


        public static int Get_T_FontSize(int num)
        {
            int V = 0;
#if WindowsCE
            switch (DataStore.GlobalFunctions.ActivePage.Width)
#else
            switch (DataStore.GlobalFunctions.ActivePage.Width)
#endif
            {
                case 480:
                    V = Get_T_FontSize_06(num);
                    break;
                case 640:
                case 800:
                    V = Get_T_FontSize_20(num);
                    break;
                case 1024:
                    V = Get_T_FontSize_48(num);
                    break;
            }
            return V;
        }

        public static int Get_V_FontSize_20(int num)
        {
            int V = 0;
            if (num <= 8)
            {
                switch (num)
                {
                    case 1:
                        V = 80;
                        break;
                    case 2:
                        V = 65;
                        break;
                    case 3:
                    case 4:
                        V = 60;
                        break;
                    case 5:
                    case 6:
                        V = 50;
                        break;
                    case 7:
                    case 8:
                        V = 40;
                        break;
                }
            }
            else if (num >= 9 && num <= 15)
                V = 40;
            else if (num >= 16 && num <= 28)
                V = 30;
            else V = 25;
            return V;
        }


        public static int Get_V_FontSize_06(int num)
        {
            int V = 0;
            if (num <= 4)
            {
                switch (num)
                {
                    case 1:
                    case 2:
                        V = 50;
                        break;
                    case 3:
                    case 4:
                        V = 35;
                        break;
                }
            }
            else if (num >= 5 && num <= 6)
                V = 34;
            else V = 25;
            return V;
        }

        public static int Get_V_FontSize_48(int num)
        {
            int V = 0;
            if (num <= 8)
            {
                switch (num)
                {
                    case 1:
                        V = 100;
                        break;
                    case 2:
                        V = 80;
                        break;
                    case 3:
                    case 4:
                        V = 70;
                        break;
                    case 5:
                    case 6:
                        V = 60;
                        break;
                    case 7:
                    case 8:
                        V = 50;
                        break;
                }
            }
            else if (num >= 9 && num <= 15)
                V = 50;
            else if (num >= 16 && num <= 28)
                V = 30;
            else V = 25;
            return V;
        }




        public static int Get_T_FontSize_20(int num)
        {
            int V = 0;
            if (num <= 8)
            {
                switch (num)
                {
                    case 1:
                        V = 30;
                        break;
                    case 2:
                        V = 20;
                        break;
                    case 7:
                    case 8:
                        V = 16;
                        break;
                    default:
                        V = 20;
                        break;
                }
            }
            else if (num >= 9 && num <= 15)
                V = 15;
            else if (num >= 16 && num <= 18)
                V = 12;
            else if (num >= 19 && num <= 28)
                V = 10;
            else V = 9;
            return V;
        }

        public static int Get_T_FontSize_06(int num)
        {
            int V = 0;
            if (num <= 4)
            {
                switch (num)
                {
                    case 1:
                    case 2:
                        V = 20;
                        break;
                    case 3:
                    case 4:
                        V = 12;
                        break;
                }
            }
            else if (num >= 5 && num <= 6)
                V = 12;
            else V = 9;
            return V;
        }

        public static int Get_T_FontSize_48(int num)
        {
            int V = 0;
            if (num <= 8)
            {
                switch (num)
                {
                    case 1:
                    case 2:
                        V = 30;
                        break;
                    case 7:
                    case 8:
                        V = 20;
                        break;
                    default:
                        V = 20;
                        break;
                }
            }
            else if (num >= 9 && num <= 15)
                V = 20;
            else if (num >= 16 && num <= 18)
                V = 12;
            else if (num >= 19 && num <= 28)
                V = 10;
            else V = 9;
            return V;
        }
    }
}
