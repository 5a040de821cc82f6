using System;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for BindingClass.
	/// </summary>
	public class BindingClass
	{
        // We use IsDigital When design mode. Not runtime mode... //
        // The IsRuntimeDigital will be false or true when runtime...
		public bool IsDigital = false;
        public bool IsRuntimeDigital = false;

        public System.Windows.Forms.Control Ctrl = null;
        private string m_TagBinding = "";
        private int m_BitNo = 0;
        public GlobalFunctions.TagTypes TagType = GlobalFunctions.TagTypes.None;
        /// <summary>
        /// The defaults match bit 0. BitHiValue is its mask and BitLoValue holds every other bit.
        /// </summary>
        public uint BitHiValue = (uint)1;
        public uint BitLoValue = UInt32.MaxValue ^ (uint)1;
        private double OldTagVlaue = 0;

		public BindingClass()
		{
		}

		public BindingClass(bool _IsDigital)
		{
            IsDigital = _IsDigital;
		}

        public BindingClass(string _tagbinding, int bitno)
        {
            TagBinding = _tagbinding;
            TagBitNo = bitno;
        }

        public BindingClass(string _tagbinding, int bitno, GlobalFunctions.TagTypes tagtype)
        {
            TagBinding = _tagbinding;
            TagBitNo = bitno;
            TagType = tagtype;
        }

        public string TagBinding
        {
            get { return m_TagBinding; }
            set { m_TagBinding = value; }
        }

        public int TagBitNo
        {
            get { return m_BitNo; }
            set
            {
                m_BitNo = value;
                // C# uses only the low five bits of a uint shift count, so bit 32 gives the same
                // masks as bit 0. Other members test TagBitNo < 32 first. Bit 3 gives 0x8 and
                // 0xFFFFFFF7.
                BitHiValue = (uint)1 << m_BitNo;
                BitLoValue = UInt32.MaxValue ^ BitHiValue;
            }
        }

        /// <summary>
        /// Buttons and BcDrawingBase controls not flagged digital can work on one bit of an analog
        /// tag.
        /// </summary>
        public bool IsDualType()
        {
            if(Ctrl as Button!=null)
                return !IsDigital;

            return (Ctrl as BcDrawingBase != null) && (!IsDigital);
        }

        // Checking for Digital or Analog... //
        public void CheckRuntimeDigital()
        {
            UpdateTagType();
            IsRuntimeDigital = IsDigital | TagType == GlobalFunctions.TagTypes.Digital |
                               (IsDualType() && 
                               (TagType == GlobalFunctions.TagTypes.Analog) && 
                               (TagBitNo < 32));
        }

        public double GetBitValue(double Value)
        {
            // Remembers the full value so SetBitValue can change one bit of it later.
            OldTagVlaue = Value;
            if (TagType != GlobalFunctions.TagTypes.Digital)
            {
                if (IsDigital || IsDualType())
                {
                    if (TagBitNo < 32)
                    {
                        // The fractional part is dropped. Value 10 with bit 1: 10 & 2 = 2, and
                        // shifting right by 1 gives 1.
                        long val = (long)Value;
                        Value = (double)((val & BitHiValue) >> TagBitNo);
                    }
                }
            }
            return Value;
        }

        /// <summary>
        /// For a digital-flagged binding on a non-digital tag, returns the last value read with the
        /// bit set or cleared. For example, 10 with bit 0 set gives 11, and 10 with bit 1 cleared
        /// gives 8. Before any GetBitValue call, that base value is 0. In all other cases the
        /// result is plain 1 or 0.
        /// </summary>
        public double SetBitValue(bool Value)
        {
            double val = 0; 
            if (Value) val = 1;
            if (IsDigital && TagType != GlobalFunctions.TagTypes.Digital)
            {
                if (Value) val = (double)((uint)OldTagVlaue | BitHiValue);
                else
                {
                    if (!Value) val = (double)((uint)OldTagVlaue & BitLoValue);
                }
            }

            return val;
        }

        public void UpdateTagType()
        {
            // Overwrites any TagType passed to the constructor.
            TagType = GlobalFunctions.GetTagType(TagBinding, false);
        }
    }
}
