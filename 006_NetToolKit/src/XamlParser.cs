/*
 * Loads XAML-style XML and finds a Canvas element at the top or second level. It reads the canvas
 * Width and Height into canvasSize. Each Polygon, Polyline and Ellipse child becomes an Element in
 * elementsList, typed 1, 2 or 3. The string constructor and ReadXamlFile load the document and
 * call ParseElement, which dispatches to the shape parsers that share FillPoints for "x,y" text.
 * GetClone copies the size and elements into a new parser without the XML document.
 */
using System;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using System.Windows.Forms;

namespace NetToolKit
{
    [Serializable]
    public struct Element
    {
        /// <summary>
        /// Shape kind as set by the parsers: 1 polygon, 2 polyline, 3 ellipse.
        /// </summary>
        public int type;
        public Color fillColor;
        public Color stroke;
        public int strokeThickness;
        public bool IsFillColorUsed; // determines if fillColor is used / valid
        public bool IsStrokeColorUsed; // determines if stroke is used / valid
        /// <summary>
        /// Holds boxed System.Drawing.Point values; for ellipses these are a position pair followed
        /// by a size pair, not outline vertices.
        /// </summary>
        public ArrayList points;
    };

    [Serializable]
    public class NetXamlParser
    {
        public XmlDocument xmlDocument;        
        internal ArrayList elementsList;
        public Size canvasSize;

        public ArrayList ElementList
        {
            get { return elementsList; }
            set
            {
                elementsList = value;
            }
        }
   
        public NetXamlParser()
        {
            xmlDocument = new XmlDocument();
            elementsList = new ArrayList();
            canvasSize = new Size(0, 0);
        }

        public NetXamlParser(string xamlData)
        {
            canvasSize = new Size(0, 0);
            xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            elementsList = new ArrayList();
            try
            {
                if (xamlData == null) 
                { 
                    Debug.Assert(false, "NetXamlParser: xamlData is null");
                    return; 
                }
                // A single trailing NUL character is removed so LoadXml sees only the markup.
                if(xamlData.EndsWith("\0")) xamlData = xamlData.Remove(xamlData.Length - 1, 1);

                xmlDocument.LoadXml(xamlData);
            } catch (Exception ex)
            {
                // A load failure shows a message box and leaves an empty element list and a 0 by 0
                // canvas, and ParseElement does not run.
                MessageBox.Show("Invalid Category File", ex.Message);
                return; 
            }
            ParseElement("");
        }

        public void ReadXamlFile(string fileName)
        {
            // Parsed elements are appended to whatever the list already holds, so reading a second
            // file adds to the first. Any failure, including one during parsing, is only written
            // to the console.
            try
            {
                string xamlData;
                using (Stream stream = File.OpenRead(fileName))
                using (StreamReader reader = new StreamReader(stream))
                    xamlData = reader.ReadToEnd();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(xamlData);
                ParseElement("");           
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
        }

        public void ParseElement(string line)
        {
            XmlNode node = GetCanvasNode();
            if (node == null) return;
            foreach (XmlNode attr in node.Attributes)
            {
                // Width and Height must be integer text within Int16 range or Convert.ToInt16
                // throws; a missing attribute leaves the previous size.
                if(attr.Name == "Width")
                    canvasSize.Width = Convert.ToInt16(attr.Value);
                else if (attr.Name == "Height")
                    canvasSize.Height = Convert.ToInt16(attr.Value);
            }

            // Children with any other name are skipped; only these three exact names are parsed.
            foreach (XmlNode shapeNode in node.ChildNodes)
            {
                if (shapeNode.Name.CompareTo("Polygon")==0)
                    ParsePolygon(shapeNode);
                else if (shapeNode.Name.CompareTo("Polyline")==0)
                    ParsePolyline(shapeNode);
                else if (shapeNode.Name.CompareTo("Ellipse") == 0)
                    ParseEllipse(shapeNode);
            }
        }

        public XmlNode GetCanvasNode()
        {
            // Looks only at the document's own children and their direct children. A root Canvas
            // or a Canvas one level under the root is found; a deeper one is not, and parsing
            // stops on null.
            if (xmlDocument == null || xmlDocument.ChildNodes.Count == 0) return null;
            foreach (XmlNode node in xmlDocument.ChildNodes)
            {
                if (node.Name == "Canvas")
                    return node;
                if (node.ChildNodes.Count == 0) continue;
                foreach (XmlNode cnode in node.ChildNodes)
                {
                    if (cnode.Name == "Canvas")
                        return cnode;
                }
            }
            return null;
        }

        public void ParseCanvas(string line)
        {
        }

        public void ParsePolygon(XmlNode node)
        {
            if (node == null) return;
            // Stroke starts Transparent and thickness at 1. ParseAttributes changes fill, stroke
            // and thickness but never the used flags, so for polygons both flags stay false.
            Element element = default(Element);
            element.points = new ArrayList();
            element.type = 1;
            element.stroke = Color.Transparent;
            element.strokeThickness = 1;
            ParseAttributes(node.Attributes, ref element);
            elementsList.Add(element);
        }

        public void ParsePolyline(XmlNode node)
        {
            if (node == null) return;
            Element element = default(Element);
            element.points = new ArrayList();
            element.type = 2;
            element.stroke = Color.Transparent;
            element.strokeThickness = 1;
            ParseAttributes(node.Attributes, ref element);
            elementsList.Add(element);
        }

        public void ParseEllipse(XmlNode node)
        {
            if (node == null) return;
            Element element = default(Element);
            element.points = new ArrayList();
            element.type = 3;
            element.stroke = Color.Transparent;
            element.strokeThickness = 1;
            ParseEllipseAttributes(node.Attributes, ref element);
            elementsList.Add(element);
        }

        private void ParseEllipseAttributes(XmlAttributeCollection attributes, ref Element element)
        {
            // Unlike ParseAttributes, this sets the used flags and has no try block, so a bad
            // number throws to the caller; StrokeThickness here must be integer text.
            element.IsFillColorUsed = false;
            element.IsStrokeColorUsed = false;

            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes[i].Name == "Fill")
                {
                    element.fillColor = NetColor.HexToColor(attributes[i].Value);
                    element.IsFillColorUsed = true;
                }
                else if (attributes[i].Name == "Stroke")
                {
                    element.stroke = NetColor.HexToColor(attributes[i].Value);
                    element.IsStrokeColorUsed = true;
                }
                else if (attributes[i].Name == "StrokeThickness")
                    element.strokeThickness = Convert.ToInt16(attributes[i].Value);
                else if (attributes[i].Name == "Points")
                    FillPoints(element.points, attributes[i].Value);
                else if (attributes[i].Name == "CenterX" && i + 1 < attributes.Count && attributes[i + 1].Name == "CenterY")
                {
                    // Attribute order matters: CenterX must be directly followed by CenterY, and
                    // the radius pair is included only when RadiusX and RadiusY come right after.
                    // CenterX 10, CenterY 20, RadiusX 5 and RadiusY 6 build "10,20 5,6", which
                    // adds points (10,20) and (5,6).
                    string tmp = attributes[i].Value + "," + attributes[i + 1].Value;
                    if (i + 3 < attributes.Count && attributes[i + 2].Name == "RadiusX" && attributes[i + 3].Name == "RadiusY")
                    {
                        string tmp1 = attributes[i + 2].Value + "," + attributes[i + 3].Value;
                        tmp = tmp + " " + tmp1;
                    }
                    FillPoints(element.points, tmp);
                }
                else if (attributes[i].Name == "Canvas.Left" && i + 1 < attributes.Count && attributes[i + 1].Name == "Canvas.Top")
                {
                    // The same order rule applies to Canvas.Left, Canvas.Top, Width and Height,
                    // giving a top-left point followed by a width, height point.
                    string tmp = attributes[i].Value + "," + attributes[i + 1].Value;
                    if (i + 3 < attributes.Count && attributes[i + 2].Name == "Width" && attributes[i + 3].Name == "Height")
                    {
                        string tmp1 = attributes[i + 2].Value + "," + attributes[i + 3].Value;
                        tmp = tmp + " " + tmp1;
                    }
                    FillPoints(element.points, tmp);
                }
            }
        }

        private void ParseAttributes(XmlAttributeCollection attributes, ref Element element)
        {
            // StrokeThickness accepts decimals and truncates them, so "1.5" becomes 1. An
            // exception ends the loop but is caught here: attributes read before it keep their
            // values, points added so far remain, and the element is still added to the list.
            try
            {
                for (int i = 0; i < attributes.Count; i++)
                {
                    if (attributes[i].Name == "Fill")
                        element.fillColor = NetColor.HexToColor(attributes[i].Value);
                    else if (attributes[i].Name == "Stroke")
                        element.stroke = NetColor.HexToColor(attributes[i].Value);
                    else if (attributes[i].Name == "StrokeThickness")
                        element.strokeThickness = (int)Convert.ToDouble(attributes[i].Value, CultureInfo.InvariantCulture);
                    else if (attributes[i].Name == "Points")
                        FillPoints(element.points, attributes[i].Value);
                }
            } catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
            }
        }

        public void FillPoints(ArrayList list, string points)
        {
            string search = " ";
            // Splits on single spaces into "x,y" tokens read with the invariant culture and
            // truncated toward zero, so "1.7,2 3,-4.9" gives (1,2) and (3,-4). A token without a
            // comma, or an empty one from doubled spaces, makes the conversion throw.
            string[] strs = points.Split(search.ToCharArray());

            foreach (string str in strs)
            {
                string[] strs2 = str.Split(',');
                double x = Convert.ToDouble(strs2[0], CultureInfo.InvariantCulture);
                double y = Convert.ToDouble(strs2[1], CultureInfo.InvariantCulture);
                Point point = new Point((int)x, (int)y);
                list.Add(point);
            }
        }

        public NetXamlParser GetClone()
        {
            // The clone gets an empty XmlDocument. Canvas size and elements are copied, each with
            // its own new points list, so editing the clone's points leaves this parser unchanged;
            // with a null list the clone keeps its 0 by 0 size.
            NetXamlParser parser = new NetXamlParser();
            if (elementsList == null) return parser;
            parser.canvasSize = this.canvasSize;
            for (int i = 0; i < elementsList.Count; i++)
            {
                Element li = (Element)ElementList[i];
                Element nelem = new Element();
                nelem.points = new ArrayList();
                nelem.fillColor = li.fillColor;
                nelem.stroke = li.stroke;
                nelem.type = li.type;
                nelem.strokeThickness = li.strokeThickness;
                nelem.IsFillColorUsed = li.IsFillColorUsed;
                nelem.IsStrokeColorUsed = li.IsStrokeColorUsed;
                for (int j = 0; j < li.points.Count; j++)
                {
                    Point p = new Point();
                    Point op = (Point)li.points[j];
                    p.X = op.X;
                    p.Y = op.Y;
                    nelem.points.Add(p);
                }
                parser.ElementList.Add(nelem);
            }

            return parser;
        }
    }
}
