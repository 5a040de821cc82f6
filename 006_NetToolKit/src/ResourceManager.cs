/*
 * Packs the top-level files of one folder into a single Resource.dat container and unpacks such a
 * container into a folder. It also stores and reads one Base64 blob in Resource.xml, nested under
 * Root, group, control and data elements. The container holds a four-byte file count, then for
 * each file a four-byte header length, a UTF-16 "name,length" header and the raw bytes. UnZipFile
 * reads that layout back in the same order, rejects entries that resolve outside the destination,
 * and deletes the container when done. LoadResource reads the XML, except for byte[] requests,
 * which it hands to LoadBinary to read a raw file instead.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace NetToolKit
{
    public class ResourceManager
    {
        /// <summary>
        /// Only SaveResource reads this. While it is empty, Path.Combine yields a bare
        /// "Resource.xml", which resolves against the working directory.
        /// </summary>
        public static string ResourceFolder = "";

        /// <summary>
        /// Subfolders are not packed. If SrcPath is missing, the container is still created and
        /// holds only a zero count.
        /// </summary>
        public static void ZipFile(string SrcPath, string DestPath)
        {
            Stream DestinationStream = File.Open(DestPath + "\\" + "Resource.dat", FileMode.Create);

            // read items
            DirectoryInfo DirectoryItem = new DirectoryInfo(SrcPath);
            FileInfo[] FileSystemItems = null;
            int TotalItems = 0;
            if (Directory.Exists(SrcPath))
            {
                FileSystemItems = DirectoryItem.GetFiles("*.*");
                TotalItems = FileSystemItems.Length;
            }

            // create binary data
            UnicodeEncoding Unicoder = new UnicodeEncoding();

            // write file count at the front of byte array
            byte[] FilesCountBinary = BitConverter.GetBytes(TotalItems);
            // BitConverter uses the machine's byte order, and UnZipFile decodes the count with the
            // same converter.
            DestinationStream.Write(FilesCountBinary, 0, FilesCountBinary.Length);

            // write zip container data
            if (FileSystemItems == null || FileSystemItems.Length <= 0)
            {
                DestinationStream.Close();
                return;
            }
            for (int i = 0; i < FileSystemItems.Length; i++)
            {
                Stream InputStream = File.Open(SrcPath + "\\" + FileSystemItems[i].Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // For example, a 12-byte file "a.txt" gives the header "a.txt,12". UnicodeEncoding
                // turns those 8 characters into 16 bytes, so the length prefix written is 16.
                string FileInfo = FileSystemItems[i].Name + "," + FileSystemItems[i].Length.ToString();

                byte[] TipBinary = Unicoder.GetBytes(FileInfo);

                // write short file name and file length
                byte[] TipBinaryLength = BitConverter.GetBytes(TipBinary.Length);
                DestinationStream.Write(TipBinaryLength, 0, TipBinaryLength.Length);
                DestinationStream.Write(TipBinary, 0, TipBinary.Length);

                // write file content
                byte[] FileBinary = new byte[InputStream.Length];
                InputStream.Read(FileBinary, 0, FileBinary.Length);
                DestinationStream.Write(FileBinary, 0, FileBinary.Length);

                InputStream.Close();
            }

            DestinationStream.Close();
        }

        /// <summary>
        /// An empty container returns early without being deleted. Entries are written in the order
        /// they were packed.
        /// </summary>
        public static void UnZipFile(string FileName, string DestPath)
        {
            if (!Directory.Exists(DestPath))
                Directory.CreateDirectory(DestPath);

            string SavePath = DestPath + "\\";
            // SavePath ends in a separator, so BasePath does too. The prefix test then rejects a
            // sibling folder: with a destination of "out", a resolved "out2\x" does not start with
            // "out\".
            string BasePath = Path.GetFullPath(SavePath);

            Stream InputStream = File.Open(FileName, FileMode.Open);

            // file empty
            if (InputStream.Length == 0)
            {
                InputStream.Close();
                return;
            }

            // create binary data
            UnicodeEncoding Unicoder = new UnicodeEncoding();

            // read file count
            byte[] FilesCountBinary = new byte[4];
            InputStream.Read(FilesCountBinary, 0, FilesCountBinary.Length);
            int iFileCount = BitConverter.ToInt32(FilesCountBinary, 0);

            for (int i = 0; i < iFileCount; i++)
            {
                // read short file name and length
                byte[] FileNameBinaryLength = new byte[4];
                InputStream.Read(FileNameBinaryLength, 0, FileNameBinaryLength.Length);
                int iFileNameLength = BitConverter.ToInt32(FileNameBinaryLength, 0);

                byte[] FileNameBinary = new byte[iFileNameLength];
                InputStream.Read(FileNameBinary, 0, FileNameBinary.Length);
                string FileInfo = Unicoder.GetString(FileNameBinary, 0, FileNameBinary.Length);
                // The header is split at its first comma. "a.txt,12" gives the name "a.txt" and a
                // content length of 12.
                int Pos = FileInfo.IndexOf(',');
                string FileName_ = FileInfo.Substring(0, Pos);
                int FileLength = Int32.Parse(FileInfo.Substring(Pos + 1));

                // read file content
                byte[] FileDataBinary = new byte[FileLength];
                InputStream.Read(FileDataBinary, 0, FileDataBinary.Length);

                // write file content
                string OutputPath = Path.GetFullPath(SavePath + FileName_);
                // A name such as "..\x" resolves above BasePath and fails the prefix test. An
                // empty name resolves to the folder itself, which is why a path of equal length is
                // also rejected.
                if (!OutputPath.StartsWith(BasePath, StringComparison.OrdinalIgnoreCase) || OutputPath.Length == BasePath.Length)
                {
                    InputStream.Close();
                    throw new InvalidDataException("Archive entry is outside the destination folder: " + FileName_);
                }
                // FileMode.Create replaces any file of the same name already in the destination.
                Stream OutputStream = File.Open(OutputPath, FileMode.Create);
                OutputStream.Write(FileDataBinary, 0, FileDataBinary.Length);
                OutputStream.Close();
            }

            InputStream.Close();
            // The container is deleted only after every entry has been written. The exception
            // thrown above leaves it in place.
            File.Delete(FileName);
        }

        /// <summary>
        /// Writes Resource.xml in ResourceFolder (the working directory while that is empty),
        /// replacing it each time, with the data Base64 encoded under Root/Group/Ctrl/Data, where
        /// LoadResource reads it.
        /// </summary>
        public static void SaveResource(byte[] lpData, string GroupName, string CtrlName, string DataName)
        {
            string FileName = Path.Combine(ResourceFolder, "Resource.xml");
            // With a null encoding, XmlTextWriter writes UTF-8.
            XmlTextWriter Writer = new XmlTextWriter(FileName, null);

            Writer.Formatting = Formatting.Indented;
            Writer.Indentation = 5;
            Writer.Namespaces = false;

            Writer.WriteStartDocument();
            Writer.WriteStartElement("Root");
            Writer.WriteStartElement(GroupName);
            Writer.WriteStartElement(CtrlName);
            Writer.WriteStartElement(DataName);
            Writer.WriteBase64(lpData, 0, lpData.Length);
            Writer.WriteEndElement();
            // WriteEndDocument closes the still open control, group and root elements.
            Writer.WriteEndDocument();
            Writer.Flush();
            Writer.Close();
        }

        /// <summary>
        /// Reads the whole file named control_data inside Path into a byte array, or returns null
        /// if that file is absent. For example, ("C:\r", "Btn", "Icon") reads C:\r\Btn_Icon.
        /// </summary>
        public static object LoadBinary(string Path, string CtrlName, string DataName)
        {
            String FileIn = Path + "\\" + CtrlName + "_" + DataName;

            if (File.Exists(FileIn) == false)
                return null;

            Stream InputStream = File.Open(FileIn, FileMode.Open, FileAccess.Read, FileShare.Read);
            byte[] buffer = new byte[InputStream.Length];
            InputStream.Read(buffer, 0, buffer.Length);
            InputStream.Close();

            return buffer;
        }

        /// <summary>
        /// Walks Root, then GroupName, CtrlName and DataName, returning null as soon as any level
        /// is missing. Otherwise it returns the data element's first child value.
        /// </summary>
        public static object LoadResource(string Path, string GroupName, string CtrlName, string DataName, Type type)
        {
            // check binary file
            if (type == typeof(byte[]))
            {
                return LoadBinary(Path, CtrlName, DataName);
            }

            // check xml file
            String FileIn = Path + @"\" + "Resource.xml";

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file
            // references.
            xmldoc.XmlResolver = null;

            if (File.Exists(FileIn) == false)
                return null;

            xmldoc.Load(FileIn);

            // Root is the top element, as SaveResource writes it.
            XmlNode NodeRoot = xmldoc.SelectSingleNode("Root");

            if (NodeRoot == null)
                return null;

            XmlNode NodeGroup = NodeRoot.SelectSingleNode(GroupName);

            if (NodeGroup == null)
                return null;

            XmlNode NodeCtrl = NodeGroup.SelectSingleNode(CtrlName);

            if (NodeCtrl == null)
                return null;

            XmlNode NodeData = NodeCtrl.SelectSingleNode(DataName);

            // An empty data element has no child node, so the method returns null rather than an
            // empty string.
            if (NodeData == null || NodeData.FirstChild == null)
                return null;

            object result = null;
            if (type == typeof(byte[]))
                result = System.Convert.FromBase64String(NodeData.FirstChild.Value);
            else
                result = NodeData.FirstChild.Value;

            return result;
        }
    }
}
