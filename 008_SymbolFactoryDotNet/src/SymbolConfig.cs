using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
    [Serializable]
    #region public sealed class SymbolConfig
    public sealed class SymbolConfig
    {
        #region Public Property Items
        /// A single item of data representing <see cref="ConfigItems">SymbolConfig.ConfigItems</see> in the collection of items.
        /// <remarks>
        /// Additional items in the collection can be accessed using the <see cref="GetItemValue">GetItemValue</see> method.
        /// Initial values are assigned using the <see cref="ReadConfig"/> method.
        /// <seealso cref="ConfigItems"/>
        /// </remarks>		
        public ConfigItems[] Items;
        #endregion
        #region Constructor - SymbolConfig()
        /// <summary/>
        public SymbolConfig() { }
        #endregion
        #region Public Method - ReadConfig()
        /// <summary>
        /// Returns an empty configuration with null Items when the file is absent, so callers must
        /// cope with no settings at all.
        /// </summary>
        public static SymbolConfig ReadConfig(string fileName)
        {
            SymbolConfig cfg = new SymbolConfig();
            // This Point serializer is created but never used to read anything.
            XmlSerializer ptOut = new XmlSerializer(typeof(Point));
            XmlSerializer cfgOut = new XmlSerializer(typeof(SymbolConfig));
            if (File.Exists(fileName))
            {
                FileStream fs = new FileStream(fileName, FileMode.Open);
                // Clearing the resolver stops the reader from fetching external entities or DTDs
                // named in the file.
                XmlReader xr = new XmlTextReader(fs) { XmlResolver = null };
                // Throws if the file is not a valid serialized SymbolConfig; the streams are then
                // left open because no finally block closes them.
                cfg = (SymbolConfig)cfgOut.Deserialize(xr);
                xr.Close();
                fs.Close();
            }
            return cfg;
        }
        /// <summary>
        /// Saves Symbol settings to an XML file for use in future Symbol creation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Use the <see cref="ConfigItems">ConfigItems</see> structure to reference settings as strings.
        /// </para>
        /// </remarks>
        /// <param name="fileName">A reference to the uniquely named XML file to write the data items to.</param>
        /// <param name="config">A reference to a <b>SymbolConfig</b> object containing the configuration data to be written.</param>
        /// <returns>The stored configuration data.</returns>
        public static SymbolConfig WriterConfig(string fileName, SymbolConfig config)
        {
            // Creates or overwrites the file; the same config object is returned unchanged.
            XmlSerializer XmlCfg = new XmlSerializer(typeof(SymbolConfig));
            TextWriter textWriter = new StreamWriter(fileName);
            XmlCfg.Serialize(textWriter, config);
            textWriter.Close();
            return config;
        }
        #endregion
        #region Internal Method - GetItemValue()
        /// Reads the value of an element in the collection of configuration data.
        /// <param name="itemName">The name (ID) of the data element to read.</param>
        /// <returns>The value of the Configuration data element.</returns>
        internal string GetItemValue(string itemName)
        {
            //local declarations
            int i;
            ConfigItems config;
            //guard clause - return if item is null or list is null
            if (itemName == null || itemName.Length == 0 || Items == null || Items.Length <= 0)
            {
                return null;
            }
            //iterate the array of items to find match
            for (i = 0; i < Items.Length; i++)
            {
                config = (ConfigItems)Items.GetValue(i);
                //look for a match and return the value if found
                if (config.ItemID == itemName)
                {
                    return config.Value;
                }
            }
            //return null if no match
            return null;
        }
        #endregion
    }
    #endregion
}
