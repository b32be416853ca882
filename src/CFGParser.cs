/*
 * Parses INI-style text into a flat list of attributes and answers lookups on it. The constructor
 * decodes the bytes as ASCII and splits them into non-empty lines. It remembers the most recent
 * bracketed header, so each key=value line is stored with that section name as the attribute's
 * third constructor argument. Lookups scan the list in order and return the first case-insensitive
 * match. A key repeated in several sections therefore resolves to its first occurrence unless the
 * section-aware overload is used.
 */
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

            // RemoveEmptyEntries drops blank lines, which also keeps Line[0] below from indexing
            // an empty string.
            Breaks = Src.Split(Breaks, System.StringSplitOptions.RemoveEmptyEntries);

            // Keys that appear before any header get an empty section name.
            string Name = "";

            for (int b = 0; b < Breaks.Length; b++)
            {
                string Line = Breaks[b];
                if (Line[0] == '[')
                {
                    // Takes the text between the first character and the last ']', so "[Main]"
                    // gives "Main"; anything after the closing bracket is ignored.
                    Name = Line.Substring(1, Line.LastIndexOf(']') - 1);
                }
                else
                {
                    // Splitting into at most two parts keeps any further '=' inside the value, so
                    // "a=b=c" stores key "a" with value "b=c". Lines without '=' give one part and
                    // are skipped. Keys and values are not trimmed, so "a = b" stores "a " and "
                    // b".
                    string[] KeyValue = Line.Split(new char[] { '=' }, 2);
                    if (KeyValue.Length == 2) Data.Add(new FODE_Attribute(KeyValue[0], KeyValue[1], Name));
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
        /// <summary>
        /// Matches both the key and the section (compared against Type) case-insensitively,
        /// returning the first hit or null.
        /// </summary>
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
