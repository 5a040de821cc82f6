using System;
using System.Text;

namespace DataStore
{
    /// <summary>
    /// A native record kept as bytes: data holds it, baseOffset is where this view starts, and the
    /// getters and Set read and write little-endian values at offsets relative to baseOffset.
    /// Views made with (data, offset) share the buffer of the record they are part of.
    /// </summary>
    public class SelfMarshalledStruct
    {
        protected byte[] data;
        protected int baseOffset;

        public SelfMarshalledStruct(int size)
        {
            data = new byte[size];
            baseOffset = 0;
        }

        public SelfMarshalledStruct(byte[] data, int offset)
        {
            this.data = data;
            baseOffset = offset;
        }

        public int GetInt32(int offset)
        {
            return BitConverter.ToInt32(data, baseOffset + offset);
        }

        public uint GetUInt32(int offset)
        {
            return BitConverter.ToUInt32(data, baseOffset + offset);
        }

        /// <summary> ASCII text of at most len bytes, ending at the first zero byte. </summary>
        public string GetStringAscii(int offset, int len)
        {
            int n = 0;
            while (n < len && data[baseOffset + offset + n] != 0)
                n++;
            return Encoding.ASCII.GetString(data, baseOffset + offset, n);
        }

        public byte[] GetSlice(int offset, int len)
        {
            byte[] res = new byte[len];
            Array.Copy(data, baseOffset + offset, res, 0, len);
            return res;
        }

        /// <summary> Writes an int, a uint or a string (as ASCII with a closing zero byte). </summary>
        public void Set(Type type, int offset, object val)
        {
            byte[] bytes;
            if (type == typeof(string))
            {
                string s = (string)val;
                bytes = new byte[s.Length + 1];
                Encoding.ASCII.GetBytes(s, 0, s.Length, bytes, 0);
            }
            else if (type == typeof(int))
                bytes = BitConverter.GetBytes((int)val);
            else
                bytes = BitConverter.GetBytes((uint)val);
            Array.Copy(bytes, 0, data, baseOffset + offset, bytes.Length);
        }
    }
}
