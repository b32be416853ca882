using System.IO;
using System.Windows.Forms;

namespace FODE
{
	class FileHandler
	{
        public static byte[] OpenFile(string FileName)
        {
            FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            BinaryReader bw = new BinaryReader(fs);
            
            byte[] Src = bw.ReadBytes((int)bw.BaseStream.Length);
            bw.Close();
            return Src;
        }
	}
}
