/*
 * Holds a free-form debug string and flattens parsed drawing elements into one comma-separated
 * string. GetDefaultData parses the XAML from Symbol.GetDefaultXamlString, then passes the
 * parser's element list and canvas size to ConvertElementToString. The output starts with a header
 * of version, width and height. Each element then adds its fields in a fixed order.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
    [Serializable]
    public class DebugClass
    {
        #region member variable declarations
        string debugInfo;
        #endregion
        #region constructors
        /// <summary>
        /// Chains to the one-argument constructor, so DebugInfo is set by a single path.
        /// </summary>
        public DebugClass()
            : this("")
        {
        }
        public DebugClass(string debugData)
        {
            DebugInfo = debugData;
        }
        #endregion
        #region properties
        public string DebugInfo
        {
            get { return debugInfo; }
            set { debugInfo = value; }
        }
        #endregion
        #region methods
        /// <summary>
        /// The parser's canvasSize supplies the width and height written in the header.
        /// </summary>
        static string GetDefaultData()
        {
            string xaml = Symbol.GetDefaultXamlString();
            NetToolKit.NetXamlParser parser = new NetToolKit.NetXamlParser(xaml);
            return ConvertElementToString(parser.ElementList, parser.canvasSize);
        }
        internal static string ConvertElementToString(ArrayList elementList, Size size)
        {
            string xamlString = "";
            // A null list returns an empty string with no header. An empty but non-null list still
            // returns the version, width and height header.
            if (elementList == null) return xamlString;
            xamlString += StandardControl.xamlCurrentVersion;
            xamlString += "," + size.Width.ToString();
            xamlString += "," + size.Height.ToString();
            // Each element writes 13 fixed fields (type, fill ARGB, stroke ARGB, thickness, two
            // flags, point count) plus two per point. Example: with canvas 100x50 and one element
            // with point (5,7), the output is "ver,100,50,type,A,R,G,B,A,R,G,B,thick,f,s,1,5,7,".
            for (int ii = 0; ii < elementList.Count; ii++)
            {
                NetToolKit.Element o = (NetToolKit.Element)elementList[ii];
                xamlString += "," + o.type.ToString();
                int fillA, fillR, fillG, fillB;
                fillA = o.fillColor.A;
                fillR = o.fillColor.R;
                fillG = o.fillColor.G;
                fillB = o.fillColor.B;
                xamlString += "," + fillA.ToString();
                xamlString += "," + fillR.ToString();
                xamlString += "," + fillG.ToString();
                xamlString += "," + fillB.ToString();

                xamlString += "," + o.stroke.A.ToString();
                xamlString += "," + o.stroke.R.ToString();
                xamlString += "," + o.stroke.G.ToString();
                xamlString += "," + o.stroke.B.ToString();

                // Thickness is a whole number, so it has no decimal mark that could split the field.
                xamlString += "," + o.strokeThickness;

                // Usage flags are written as 1 or 0 rather than true/false.
                if (o.IsFillColorUsed) xamlString += ",1";
                else xamlString += ",0";
                if (o.IsStrokeColorUsed) xamlString += ",1";
                else xamlString += ",0";

                // The count comes before the coordinates, so a reader knows how many X,Y pairs
                // follow.
                xamlString += "," + o.points.Count;

                for (int i = 0; i < o.points.Count; i++)
                {
                    Point point = (Point)o.points[i];
                    xamlString += "," + point.X.ToString();
                    xamlString += "," + point.Y.ToString();
                }

                // This trailing comma plus the next element's leading comma leaves an empty field
                // between elements. The string also ends in a comma.
                xamlString += ",";
            }
            return xamlString;
        }
        #endregion
    }
}
