/*
 * Provides managed views of a 40-byte linked-list node that holds an address string, a mask string
 * and a context value, with 16-byte ASCII string records inside. A node can be copied from native
 * memory, and the list is followed through the pointer stored at the start of each node.
 */
using System;
using System.Windows.Forms;

namespace PR20_Lib
{
    public class IP_ADDR_STRING : DataStore.SelfMarshalledStruct
    {

        public IP_ADDR_STRING()
            : base(40)
        {
        }

        public IP_ADDR_STRING(byte[] data, int offset)
            : base(data, offset)
        {

        }

        /// <summary>
        /// Copies 40 bytes from native memory at pData plus offset; the pointer is handled as a
        /// 32-bit value.
        /// </summary>
        public IP_ADDR_STRING(IntPtr pData, int offset)
            : base(40)
        {
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(pData.ToInt32() + offset), data, 0, 40);   //cpy string from IP_ADDR_STRING pointer (pIP_ADDR_STRING->pAdapter->IpAddressList)
        }

        #region PROPERTY
        /// <summary>
        /// Offset 0 holds the next-node pointer; zero ends the list, and any other value makes a
        /// new node copied from that address.
        /// </summary>
        public IP_ADDR_STRING Next
        {
            get
            {
                if (GetInt32(0) == 0)  //DWORD pNext		
                    return null;
                else
                    return new IP_ADDR_STRING(new IntPtr(GetInt32(0)), 0);  //DWORD pNext	,		ptr to linked list
            }
        }

        /// <summary>
        /// The address string sits at offset 4 and the mask at offset 20, each 16 bytes long; with
        /// the 4-byte context at offset 36 they fill all 40 bytes.
        /// </summary>
        public IP_ADDRESS_STRING IpAddress
        {
            get { return new IP_ADDRESS_STRING(data, baseOffset + 4); }
        }

        public IP_ADDRESS_STRING IpMask
        {
            get { return new IP_ADDRESS_STRING(data, baseOffset + 20); }
        }

        public UInt32 Context
        {
            get { return GetUInt32(36);}
            set { Set(typeof(UInt32), 36, value); }
        }
        #endregion


    }


    public class IP_ADDRESS_STRING : DataStore.SelfMarshalledStruct
    {
        public IP_ADDRESS_STRING()
            : base(16)
        {
        }

        public IP_ADDRESS_STRING(byte[] data, int offset)
            : base(data, offset)
        {

        }

        public IP_ADDRESS_STRING(IntPtr pData, int offset)
            : base(16)
        {
            System.Runtime.InteropServices.Marshal.Copy(new IntPtr(pData.ToInt32() + offset), data, 0, 16);   //cpy string from IP_ADDRESS_STRING pointer (pIP_ADDR_STRING->pAdapter->IpAddressList->IpAddress or IpMask)
        }

        public string String
        {
            // Reads at most 15 characters, so the sixteenth byte of the record is never read as
            // text.
            get { return GetStringAscii(0, 15); }
            set { Set(typeof(string), 0, value); }
        }
    }

}
