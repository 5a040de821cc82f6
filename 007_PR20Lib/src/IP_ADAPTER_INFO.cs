using System;
using System.Runtime.InteropServices;
using DataStore;

//--------------------------------------------
//			Structure
//--------------------------------------------
namespace PR20_Lib
{
	/// <summary>
	/// Byte image of the IP Helper IP_ADAPTER_INFO record laid out with 32-bit pointers: 640 bytes,
	/// with the link to the next record at 0.
	/// </summary>
	public class IP_ADAPTER_INFO : SelfMarshalledStruct
	{
		public IP_ADAPTER_INFO() : base(640){}
		public IP_ADAPTER_INFO(byte[] data, int offset) : base(data, offset) {}
		public IP_ADAPTER_INFO(IntPtr pData, int offset):base(640)
		{
			// ToInt32 keeps addresses 32-bit to match the layout.
			Marshal.Copy(new IntPtr(pData.ToInt32()+offset), data, 0, 640);
		}

		public IP_ADAPTER_INFO Next
		{
			get
			{
				// A zero link ends the list. Each step copies 640 bytes from native memory, so
				// that buffer must still be valid.
				if(GetInt32(0) == 0) return null;
				return new  IP_ADAPTER_INFO(new IntPtr(GetInt32(0)), 0);
			}
		}
		public uint ComboIndex
		{
			get{return GetUInt32(4);}
			set{Set(typeof(uint), 4, value);}
		}
		public string AdapterName
		{
			get{return GetStringAscii(8,260);}
			set{Set(typeof(string), 8, value);}
		}
		public string Description
		{
			get{return GetStringAscii(268,132);}
			set{Set(typeof(string), 268, value);}
		}
		public uint AddressLength
		{
			get{ return GetUInt32(400); }
			set{ Set(typeof(uint), 400, value); }
		}
		public byte[] Address
		{
			// Reads AddressLength bytes; the field has 8 bytes before Index at 412.
			get{ return GetSlice(404, (int)AddressLength); }
		}
		public uint Index
		{
			get{ return GetUInt32(412); }
			set{ Set(typeof(uint), 412, value); }
		}
		public uint Type
		{
			get{ return GetUInt32(416); }
			set{ Set(typeof(uint), 416, value); }
		}
		public uint DhcpEnabled
		{
			get{ return GetUInt32(420); }
			set{ Set(typeof(uint), 420, value); }
		}
		public IP_ADDR_STRING CurrentIpAddress
		{
			get
			{
				// A pointer, unlike the lists below, which are 40-byte records embedded in place
				// at 428, 468, 508 and so on.
				IntPtr ptr = new IntPtr(GetInt32(424));
				if(ptr == IntPtr.Zero) return null;
				return new IP_ADDR_STRING(ptr, 0);
			}
		}
		public IP_ADDR_STRING IpAddressList
		{
			get{ return new IP_ADDR_STRING(data, 428); }
		}
		public IP_ADDR_STRING GatewayList
		{
			get{ return new IP_ADDR_STRING(data, 468); }
		}
		public IP_ADDR_STRING DhcpServer
		{
			get{ return new IP_ADDR_STRING(data, 508); }
		}
		public int HaveWins
		{
	        get{ return GetInt32(548);}
	        set{ Set(typeof(int), 548, value); }
		}
		public IP_ADDR_STRING PrimaryWinsServer
		{
			get{ return new IP_ADDR_STRING(data, 552); }
		}
		public IP_ADDR_STRING SecondaryWinsServer
		{
			get{ return new IP_ADDR_STRING(data, 592); }
		}
		public uint LeaseObtained
		{
			get { return GetUInt32(632); }
			set { Set(typeof(uint), 632, value); }
		}
		public uint LeaseExpires
		{
			get { return GetUInt32(636); }
			set { Set(typeof(uint), 636, value); }
		}
	}//------------------------------------------
}
