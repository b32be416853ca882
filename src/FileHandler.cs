/*
 * Loads a whole file from disk into a byte array in one read, casting the stream length to int.
 */
using System.IO;
using System.Windows.Forms;

namespace FODE
{
	class FileHandler
	{
        public static byte[] OpenFile(string FileName)
        {
            FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            
            byte[] Src = br.ReadBytes((int)br.BaseStream.Length);
            br.Close();
            return Src;
        }
	}
}
