namespace ControlsLib
{
    /// <summary>
    /// Null until assigned; the setter keeps the caller's array itself, not a copy.
    /// </summary>
    public class FileData
    {
        private byte[] _fileBuf = null;
        public FileData()
        {
        }
        public byte[] FileBuf
        {
            get
            {
                return _fileBuf;
            }
            set
            {
                _fileBuf = value;
            }
        }
    }
}
