/*
 * Parses a text file into an ordered list of attributes, one per line, and answers lookups against
 * that list. The constructor does all the parsing, and later calls only read Data, where an
 * entry's position equals its line index and its ID is "file:" plus that index. GetEnumValue
 * matches values ignoring case, while GetDataForExternalEnum matches exactly. SetData stores
 * nothing, and the picture and file data getters return null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace FODE
{
    class FileList : FODE_Formats
    {
        /// <summary>
        /// Filled once by the constructor, with list order matching line order.
        /// </summary>
        private List<FODE_Attribute> Data = new List<FODE_Attribute>();

        public FileList(Byte[] FileSrc)
        {
            Encoding encode = Encoding.ASCII;

            String Src = encode.GetString(FileSrc);
            // StringSplitOptions.None keeps empty lines, so a trailing newline adds a final empty
            // entry and indices stay aligned with the lines.
            String[] Files = Src.Split(new string[]{"\r\n", "\n"}, StringSplitOptions.None);

            for (int i = 0; i < Files.Length; i++)
            {
                if (Files[i] == "")
                {
                    Data.Add(new FODE_Attribute("", "", "file:" + i));
                }
                else if(Files[i][0] == '(')
                {
                    // For "(Map)town.map" the name is "Map" and the value is "town.map".
                    Data.Add(new FODE_Attribute(Files[i].Substring(1, Files[i].IndexOf(')') - 1), Files[i].Substring(Files[i].IndexOf(')') + 1), "file:" + i));
                }
                else
                {
                    Data.Add(new FODE_Attribute("File", Files[i], "file:" + i));
                }
            }
        }

        public override List<FODE_Attribute> GetData()
        {
            return Data;
        }

        public override int GetEnumValue(String iString, String iEnum)
        {
            foreach (FODE_Attribute i in Data)
            {
                // Case-insensitive under the current culture, and iEnum is ignored.
                if (iString.Equals(i.Value, StringComparison.CurrentCultureIgnoreCase))
                {
                    return Data.IndexOf(i);
                }
            }

            return -1;
        }

        public override String[] GetEnum(String ID)
        {
            // Values come out in list order, so array positions match the indices GetEnumValue
            // returns.
            String [] Enums = new String[Data.Count];

            for (int i = 0; i < Data.Count; i++)
            {
                Enums[i] = Data[i].Value;
            }

            return Enums;
        }

        public override String GetRef(String ID)
        {
            return "";
        }

        public override FODE_Attribute GetData(String ID)
        {
            String[] IDs = ID.Split(new char[] { '{', '}' });

            // An ID like "3{x}" splits into "3", "x" and an empty tail, giving a copy of entry 3
            // with ID "x". A plain "3" returns the stored entry, and int.Parse throws on
            // non-numeric text.
            if (IDs.Length == 1)
                return Data[int.Parse(IDs[0])];
            else
                return new FODE_Attribute(Data[int.Parse(IDs[0])].Name, Data[int.Parse(IDs[0])].Value, IDs[1]);
        }

        public override string GetDataForExternalEnum(string Value, string RefEnum)
        {
            for (int i = 0; i < Data.Count; i++)
            {
                // An exact, case-sensitive match, unlike GetEnumValue; null means no line matched.
                if (Data[i].Value.Equals(Value))
                    return i.ToString();
            }

            return null;
        }

        public override String GetEnumSubType(String ID, String cEnum)
        {
            return "file";
        }

        public override FODE_Image[][] GetPicture(String ID)
        {
            return null;
        }

        public override Byte[] GetFileData()
        {
            return null;
        }

        public override bool SetData(String ID, String Value)
        {
            return true;
        }
    }
}
