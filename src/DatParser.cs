/*
 * Reads the directory of a packed DAT archive and extracts single files from it by name. The
 * constructor checks the trailer, which ends with the total file length preceded by the size of
 * the directory tree. It then reads each entry record of the tree into FileList and closes the
 * stream. The lookup methods consult only FileList, while ReadFile reopens the archive by
 * DATFileName for each extraction and inflates compressed entries with zlib. Names are compared
 * case-insensitively and use backslash as the directory separator.
 */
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
            BinaryReader br = new BinaryReader(fs, System.Text.Encoding.Default);
            DATFileName = DATPath;

            // The last four bytes must equal the file's own length; for a 1000-byte file they must
            // read 1000.
            br.BaseStream.Seek(br.BaseStream.Length-4, SeekOrigin.Begin);
            int Lng = br.ReadInt32();
            if (Lng != br.BaseStream.Length)
            {
                br.Close();
                throw new Exception("DAT File Length Does not Match");
            }
            // After that read the position is at the very end, so stepping back 8 lands on the
            // tree-size field just before the length field.
            br.BaseStream.Seek(-8, SeekOrigin.Current);
            Lng = br.ReadInt32();
            if (Lng < 0 || Lng > br.BaseStream.Length - 8)
            {
                br.Close();
                throw new Exception("DAT File Tree Size is Invalid");
            }
            // The reader is now just past the tree-size field (Length - 4), so moving back Lng + 4
            // reaches Length - 8 - Lng, the start of the tree. With a 1000-byte file and a tree
            // size of 200 that is offset 792.
            br.BaseStream.Seek(-(Lng+4), SeekOrigin.Current);

            // The tree starts with the entry count; a count of zero or less leaves FileList empty.
            Lng = br.ReadInt32();
            while (Lng > 0)
            {
                DAT_FILE tmpFile;
                tmpFile.NameSize = br.ReadInt32();
                // Rejects a name length that could not fit in the bytes left, before ReadChars is
                // called with it.
                if (tmpFile.NameSize < 0 || tmpFile.NameSize > br.BaseStream.Length - br.BaseStream.Position)
                {
                    br.Close();
                    throw new Exception("DAT File Entry is Invalid");
                }
                tmpFile.FileName = new string(br.ReadChars(tmpFile.NameSize));
                // Only a flag byte of exactly 1 marks the entry as compressed.
                tmpFile.Compressed = (1 == br.ReadByte());
                tmpFile.RealSize = br.ReadInt32();
                tmpFile.PackSize = br.ReadInt32();
                tmpFile.Offset = br.ReadInt32();
                // Capping RealSize at int.MaxValue - 100 keeps the RealSize + 100 passed to
                // zlib.uncompress in ReadFile from overflowing. The long cast lets Offset +
                // PackSize be checked against the stream length without int overflow.
                if (tmpFile.RealSize < 0 || tmpFile.RealSize > int.MaxValue - 100 ||
                    tmpFile.PackSize < 0 || tmpFile.Offset < 0 ||
                    (long)tmpFile.Offset + tmpFile.PackSize > br.BaseStream.Length)
                {
                    br.Close();
                    throw new Exception("DAT File Entry is Invalid");
                }
                FileList.Add(tmpFile);
                Lng--;
            }
            br.Close();
        }

        public byte[] ReadFile(string FileName)
        {
            // The first entry whose name matches case-insensitively is read; null is returned when
            // none matches.
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Equals(FileName, System.StringComparison.CurrentCultureIgnoreCase))
            {
                FileStream fs = new FileStream(DATFileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs, System.Text.Encoding.Default);
                br.BaseStream.Seek(DatFile.Offset, SeekOrigin.Begin);
                byte[] Src = br.ReadBytes(DatFile.PackSize);
                br.Close();
                // Compressed entries are inflated with RealSize + 100 as the second argument;
                // stored entries are returned exactly as read.
                if(DatFile.Compressed) Src = zlib.uncompress(Src, DatFile.RealSize + 100);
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
        public bool DoesPathExist( string PathName )
        {
            // Compares the directory part of each name, the text before its last backslash. A name
            // with no backslash has an empty directory, so "art\items\a.frm" matches "art\items"
            // and "readme.txt" matches "".
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Substring(0, Math.Max(0, DatFile.FileName.LastIndexOf('\\'))).Equals(PathName, System.StringComparison.CurrentCultureIgnoreCase)) return true;
            return false;
        }
        public string[] GetFilesByPath(string PathName)
        {
            List<string> Files = new List<string>();
            // Only the part after the last backslash is returned; with no backslash LastIndexOf
            // gives -1 and the whole name is kept. Files in deeper subfolders have a different
            // directory part and are not listed.
            foreach(DAT_FILE DatFile in FileList)
            if (DatFile.FileName.Substring(0, Math.Max(0, DatFile.FileName.LastIndexOf('\\'))).Equals(PathName, System.StringComparison.CurrentCultureIgnoreCase)) Files.Add(DatFile.FileName.Substring(DatFile.FileName.LastIndexOf('\\')+1));
            return Files.ToArray();
        }
    }
}
