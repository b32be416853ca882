using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace FODE
{
    class DATHandler
    {
        public string DATFileName;
        public List<DAT_FILE> FileList = new List<DAT_FILE>();

        public DATHandler(string DATPath)
        {
            FileStream fs = new FileStream(DATPath, FileMode.Open, FileAccess.Read);
            BinaryReader bw = new BinaryReader(fs, System.Text.Encoding.Default);
            DATFileName = DATPath;

            bw.BaseStream.Seek(bw.BaseStream.Length-4, SeekOrigin.Begin);
            int Lng = bw.ReadInt32();
            if (Lng != bw.BaseStream.Length)
            {
                bw.Close();
                throw new Exception("DAT File Length Does not Match");
            }
            bw.BaseStream.Seek(-8, SeekOrigin.Current);
            Lng = bw.ReadInt32();
            if (Lng < 0 || Lng > bw.BaseStream.Length - 8)
            {
                bw.Close();
                throw new Exception("DAT File Tree Size is Invalid");
            }
            bw.BaseStream.Seek(-(Lng+4), SeekOrigin.Current);

            Lng = bw.ReadInt32();
            while (Lng > 0)
            {
                DAT_FILE tmpFile;
                tmpFile.NameSize = bw.ReadInt32();
                if (tmpFile.NameSize < 0 || tmpFile.NameSize > bw.BaseStream.Length - bw.BaseStream.Position)
                {
                    bw.Close();
                    throw new Exception("DAT File Entry is Invalid");
                }
                tmpFile.FileName = new string(bw.ReadChars(tmpFile.NameSize));
                tmpFile.Compressed = (1 == bw.ReadByte());
                tmpFile.RealSize = bw.ReadInt32();
                tmpFile.PackSize = bw.ReadInt32();
                tmpFile.Offset = bw.ReadInt32();
                if (tmpFile.RealSize < 0 || tmpFile.RealSize > int.MaxValue - 100 ||
                    tmpFile.PackSize < 0 || tmpFile.Offset < 0 ||
                    (long)tmpFile.Offset + tmpFile.PackSize > bw.BaseStream.Length)
                {
                    bw.Close();
                    throw new Exception("DAT File Entry is Invalid");
                }
                FileList.Add(tmpFile);
                Lng--;
            }
            bw.Close();
        }

        public byte[] ReadFile(string FileName)
        {
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Equals(FileName, System.StringComparison.CurrentCultureIgnoreCase))
            {
                FileStream fs = new FileStream(DATFileName, FileMode.Open, FileAccess.Read);
                BinaryReader bw = new BinaryReader(fs, System.Text.Encoding.Default);
                bw.BaseStream.Seek(DatFile.Offset, SeekOrigin.Begin);
                byte[] Src = bw.ReadBytes(DatFile.PackSize);
                bw.Close();
                if(DatFile.Compressed.Equals(true)) Src = zlib.uncompress(Src, DatFile.RealSize + 100);
                return Src;
            }
            return null;
        }
        public bool DoesFileExist( string FileName )
        {
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Equals(FileName, System.StringComparison.CurrentCultureIgnoreCase)) return true;
            return false;
        }
        public bool DoesPathExist( string FileName )
        {
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Substring(0, Math.Max(0, DatFile.FileName.LastIndexOf('\\'))).Equals(FileName, System.StringComparison.CurrentCultureIgnoreCase)) return true;
            return false;
        }
        public string[] GetFilesByPath(string FileName)
        {
            List<string> Files = new List<string>();
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Substring(0, Math.Max(0, DatFile.FileName.LastIndexOf('\\'))).Equals(FileName, System.StringComparison.CurrentCultureIgnoreCase)) Files.Add(DatFile.FileName.Substring(DatFile.FileName.LastIndexOf('\\')+1));
            return Files.ToArray();
        }
    }
}
