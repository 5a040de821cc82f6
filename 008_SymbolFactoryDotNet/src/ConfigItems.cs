/*
 * Holds one ID and value string pair; SymbolConfig.GetItemValue matches ItemID and returns Value.
 */
using System;

namespace SymbolFactoryDotNet
{
    [Serializable]
    public class ConfigItems
    {
        public string ItemID;
        public string Value;

        public ConfigItems() { }
    }
}
