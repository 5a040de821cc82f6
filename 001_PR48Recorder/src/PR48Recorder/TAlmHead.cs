/*
 * Fixed 20-byte header whose fields stay in declared order, so it can be marshalled or serialized
 * to and from raw bytes.
 */
using System;
using System.Runtime.InteropServices;
using PR20;

namespace PR48Recorder
{
	[Serializable]
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]  
	 public class TAlmHead
	 { 
		 public uint Hash;   //4 bytes
		 public ushort Ver;   //2 bytes
		 public ushort AlmListSize;//2 bytes
		 public uint NewAlmListCount;//4 bytes
		 public uint AlmStartIdx;//4 bytes
		 public uint AlmListLimit;//4 bytes
	 }
}
