/*
 * Describes one curve: a recipe name in Source, a color and a line width. GetProfileData reads the
 * recipe file CurDir\Recipe\<Source>.Rcp as an XML DataSet, gets the recipe's tag indices from
 * RecipeView.GetRecipeTags, and returns the current double value of each tag in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DataStore;
using System.IO;
using System.Drawing;
using System.Data;
using System.Xml;

namespace ControlsLib
{
    [Description("Data for XY curve"), Category("ControlsLib")]
    public class XYData : IDisposable
    {
        #region Constructors
        public XYData()
        {
        }

        public XYData(string Src, Color Clr, int Wd)
        {
            m_Source = Src;
            m_Color = Clr;
            m_Width = Wd;
        }
        /// <summary>
        /// Copies only Source, Color and Width. The tag list and the recipe DataSet are not carried
        /// over.
        /// </summary>
        public XYData(XYData pd)
        {
            m_Source = pd.Source;
            m_Color = pd.Color;
            m_Width = pd.Width;
        }
        #endregion
        #region DeveloperOnly
        /// <summary>
        /// The tag indices found by the most recent GetProfileData call.
        /// </summary>
        List<int> Tags = null;
        private DataSet CurRecipe = null;
        /// <summary>
        /// Returns null when the file does not exist. DTD processing is prohibited and no resolver
        /// is set, so a recipe file that contains a DTD throws XmlException.
        /// </summary>
        private DataSet OpenRecipe(string Recipe, DataStore.BcBase Ctrl)
        {
            DataSet ds = null;
            string RcpFile = Ctrl.CurDir + "\\Recipe\\" + Recipe + ".Rcp";
            if (File.Exists(RcpFile))
            {
                ds = new DataSet();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(RcpFile, settings))
                    ds.ReadXml(reader);
            }
            return ds;
        }

        /// <summary>
        /// Returns an empty list when the file is missing or no tags are found. The values are read
        /// from GlobalFunctions.Tags at the time of the call, so each call gives the live values.
        /// </summary>
        public List<double> GetProfileData(DataStore.BcBase Ctrl)
        {
            List<double> ProfileData = new List<double>();

            DataSet ds = OpenRecipe(Source, Ctrl);

            if (ds == null) return ProfileData;

            DataTable t1 = ds.Tables["RecipeElement"];
            DataTable t2 = ds.Tables["RecipeData"];

            Tags = RecipeView.GetRecipeTags(ds);
            if (Tags != null)
                for (int i = 0; i < Tags.Count; i++)
                    ProfileData.Add(DataStore.GlobalFunctions.Tags[Tags[i]].ValueDouble);
            return ProfileData;
        }
        #endregion
        #region Properties
        [Description("Color")]
        public Color Color
        {
            set
            {
                m_Color = value;
            }
            get
            {
                return m_Color;
            }
        }

        private string m_Source = "";
        [Description("Declaration Source"), Category("ControlsLib")]
        public string Source
        {
            set
            {               
                m_Source = value;
            }
            get
            {                
                return m_Source;
            }
        }

        private Color m_Color = Color.Blue;
    

        private int m_Width = 1;
        [Description("Width of trend line"), Category("ControlsLib")]
        public int Width
        {
            set
            {
                m_Width = value;
            }
            get
            {
                return m_Width;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Only drops the reference to the tag list; nothing else is released.
        /// </summary>
        public void Dispose()
        {
            if (Tags != null)
                Tags = null;
        }
        #endregion;
        #endregion
    }
}
