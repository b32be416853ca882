using System.Collections.Generic;

namespace FODE
{
    class CFGList : FODE_Formats
    {
        List<FODE_Attribute> Data = new List<FODE_Attribute>();

        public CFGList(byte[] FileSrc)
        {
            string Src = System.Text.Encoding.ASCII.GetString(FileSrc);
            string[] Breaks = {"\r\n", "\n"};

            Breaks = Src.Split(Breaks, System.StringSplitOptions.RemoveEmptyEntries);

            string Name = "";

            for (int b = 0; b < Breaks.Length; b++)
            {
                string Data2 = Breaks[b];
                if (Data2[0] == '[')
                {
                    Name = Data2.Substring(1, Data2.LastIndexOf(']') - 1);
                }
                else
                {
                    string[] Data3 = Data2.Split(new char[] { '=' }, 2);
                    if (Data3.Length == 2) Data.Add(new FODE_Attribute(Data3[0], Data3[1], Name));
                }
            }
        }
        public override FODE_Attribute GetData(string ID)
        {
            foreach (FODE_Attribute Dat in Data)
            {
                if (Dat.Name.Equals(ID, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return Dat;
                }
            }
            return null;
        }
        public FODE_Attribute GetData(string ID, string Section)
        {
            foreach (FODE_Attribute Dat in Data)
            {
                if (Dat.Name.Equals(ID, System.StringComparison.CurrentCultureIgnoreCase) && Dat.Type.Equals(Section, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    return Dat;
                }
            }
            return null;
        }

        public override List<FODE_Attribute> GetData()
        {
            return Data;
        }

        public override int GetEnumValue( string String, string Enum )
        {
            return 0;
        }

        public override byte[] GetFileData()
        {
            return null;
        }

        public override bool SetData(string ID, string Value)
        {
            return true;
        }

        public override string GetDataForExternalEnum( string Value, string x)
        {
            return null;
        }

        public override string[] GetEnum( string ID)
        {
            string[] ret = new string[0];
            return ret;
        }

        public override string GetEnumSubType( string ID, string cEnum)
        {
            return null;
        }

        public override string GetRef( string ID)
        {
            return "";
        }

        public override FODE_Image[][] GetPicture( string ID)
        {
            return null;
        }
    }

}
