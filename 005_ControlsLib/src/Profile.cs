using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using DataStore;


namespace ControlsLib
{
    /// <summary>
    /// One curve of a profile: the recipe name in Source, plus line colour and width.
    /// </summary>
    public class ProfileData : IDisposable
    {
        public ProfileData()
        {}

        //量測結果位址編號
        List<int> Tags = null;
        //已存Recipe資料
        DataSet CurRecipe = null;

        string m_Source="";
        public string Source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        Color m_Color = Color.Blue;
        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        int m_Width=1;
        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public ProfileData(string Src, Color Clr, int Wd)
        {
            m_Source = Src;
            m_Color = Clr;
            m_Width = Wd;
        }

        /// <summary>
        /// Copies only source, colour and width; the cached tag list is read again by the copy.
        /// </summary>
        public ProfileData(ProfileData pd)
        {
            m_Source = pd.Source;
            m_Color = pd.Color;
            m_Width = pd.Width;
        }

        //開啟配方
        private DataSet OpenRecipe(string Recipe, BcBase Ctrl)
        {
            DataSet CurRecipe = null;
            // Recipes are read from <CurDir>\Recipe\<name>.Rcp; the result is null when that file
            // does not exist.
            string sFile = Ctrl.CurDir + "\\Recipe\\" + Recipe + ".Rcp";
            if (File.Exists(sFile))
            {
                CurRecipe = new DataSet();
                //開啟應有的XML資料
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so reading a recipe never fetches
                // external resources.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(sFile, settings))
                    CurRecipe.ReadXml(reader);
            }
            return CurRecipe;
        }

        //轉換各TAG值
        public List<double> GetProfileData(BcBase Ctrl)
        {
            DataSet CurRecipe = OpenRecipe(this.Source, Ctrl);
            // A missing recipe file gives an empty list, as in XYData.GetProfileData.
            if (CurRecipe == null) return new List<double>();
            //資料表的註解與資料
            DataTable t1 = CurRecipe.Tables["RecipeElement"];
            DataTable t2 = CurRecipe.Tables["RecipeData"];
            List<double> values = new List<double>();

            //Tags為掃描到的TAG值
            if (Tags == null) Tags = RecipeView.GetRecipeTags(CurRecipe);
            if (Tags != null)
            {
                //一一轉換
                for (int i = 0; i < Tags.Count; i++)
                    values.Add(DataStore.GlobalFunctions.Tags[Tags[i]].ValueDouble);
            }
            return values;
        }

        /// <summary>
        /// Only drops the cached tag list; nothing else is held.
        /// </summary>
        public void Dispose()
        {
            if (Tags != null)
                Tags = null;
        }
    }

    /// <summary>
    /// Plots the tag values listed in each profile's recipe as curves on configurable X and Y axes.
    /// </summary>
    public class ProfileView : BcFontBase
    {
        private System.ComponentModel.IContainer components = null;

        public ProfileView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            TagType = GlobalFunctions.TagTypes.Analog;
            ForeColor = Color.Yellow;
        }

        //網頁開啟時初始化
        public override void SetParent(ScreenFm Fm)
        {
            base.SetParent(Fm);
            // A one-second timer drives Scan_1s, which repaints the view.
            Set_Timer(1000);
        }

        //定時掃描
        public override void Scan_1s()
        {
            //接收資料
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            //傳送繪圖方法
            CreateProfileData(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            // Curves are drawn after the base, so they appear on top of it.
            base.Draw(gx);
            //傳送繪圖方法
            CreateProfileData(gx);
        }
        #region 網頁屬性

        public override MyFont TextFont
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        Color _TxtColor = Color.Black;
        public Color TextColor
        {
            get { return _TxtColor; }
            set { _TxtColor = value; Invalidate(); }
        }

        Color _GridColor = Color.Gray;
        public Color GridColor
        {
            get { return _GridColor; }
            set { _GridColor = value; Invalidate(); }
        }

        AxisData m_X = new AxisData();
        public AxisData X_Axis
        {
            get { return m_X; }
            set
            {
                m_X = value; Invalidate();
            }
        }

        AxisData m_Y = new AxisData();
        public AxisData Y_Axis
        {
            get { return m_Y; }
            set
            {
                m_Y = value; Invalidate();
            }
        }

        #endregion

        List<ProfileDrawing> m_ProfileData=new List<ProfileDrawing>();

        //繪製曲線各方法
        void CreateProfileData(Graphics g)
        {
            //建立獨立變數「Ctrl」呼叫「ProfileCtrl」
            //轉換的訊息導入「DrawCurve」
            ProfileCtrl Ctrl = new ProfileCtrl(this);
            //確定ProfileData內容相同，並導入「rcBkg」與「this」

            //用來收集被定義的TAG值
            for(int i=0; i<Profiles.Count; i++)
                Ctrl.AddProfile(new ProfileDrawing(Profiles[i], Ctrl.m_rcBkg, this));
            Ctrl.DrawCurve(g);
        }

        private List<ProfileData> m_Profiles = new List<ProfileData>();
        public List<ProfileData> Profiles
        {
            get { return m_Profiles; }
            set { m_Profiles = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_Font != null)
                {
                    m_Font.Dispose();
                    m_Font = null;
                }
                if (m_X != null)
                    m_X = null;
                if (m_Y != null)
                    m_Y = null;
                if (m_ProfileData != null)
                {
                    for (int i = 0; i < m_ProfileData.Count; i++)
                    {
                        m_ProfileData[i].Dispose();
                        m_ProfileData[i] = null;
                    }
                    m_ProfileData.Clear();
                    m_ProfileData = null;
                }
                if (m_Profiles != null)
                {
                    // The view owns its profiles: every ProfileData in the list, including one
                    // assigned through Profiles, is disposed along with the view.
                    for (int i = 0; i < m_Profiles.Count; i++)
                    {
                        m_Profiles[i].Dispose();
                        m_Profiles[i] = null;
                    }
                    m_Profiles.Clear();
                    m_Profiles = null;
                }
            }
            base.Dispose(disposing);
        }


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
    }
}
