/*
 * Parses message files, where each line holds brace-delimited fields with a numeric ID and a text,
 * into a list of attributes, and writes them back out. Lookups parse the stored IDs as integers,
 * so a range such as "400-402" becomes a list of texts through GetEnum. GetDataForExternalEnum and
 * GetEnumValue map a text back to its zero-based position in such a range. SetData changes texts
 * in place, and GetFileData serializes the current list, so earlier edits appear in the bytes it
 * returns.
 */
using System.Collections.Generic;

namespace FODE
{
    class MSGList : FODE_Formats
    {
        List<FODE_Attribute> Data = new List<FODE_Attribute>();

        public MSGList(byte[] FileSrc)
        {
            // Code page 1252 is also used by GetFileData, so text is written back with the same
            // byte values.
            string Src = System.Text.Encoding.GetEncoding(1252).GetString(FileSrc);
            string[] Breaks = { "\r\n", "\n" };
            Breaks = Src.Split(Breaks, System.StringSplitOptions.None);

            for (int b = 0; b < Breaks.Length; b++)
            {
                string[] Braces = new string[2] { "{", "}" };
                string[] Fields = Breaks[b].Split(Braces, System.StringSplitOptions.None);
                // A line "{100}{}{Hello}" splits into seven parts: "", "100", "", "", "", "Hello",
                // "". The ID sits at index 1 and the text at index 5. A line whose text contains
                // braces, or of any other shape, gives a different count and is dropped.
                if (Fields.Length == 7)
                    Data.Add(new FODE_Attribute(Fields[1], Fields[5], "string"));
            }
        }

        public override FODE_Attribute GetData(string ID)
        {
            // An ID may carry a type in braces. "100{abc}" splits into "100", "abc", "" and the
            // returned copy gets type "abc", while a bare "100" keeps the stored type.
            string[] IDs = ID.Split('{', '}');
            int Number;
            try
            {
                // A non-numeric leading part makes the lookup return null instead of throwing.
                Number = int.Parse(IDs[0]);
            }
            catch
            {
                return null;
            }
            foreach (FODE_Attribute Dat in Data)
            {
                // IDs are compared numerically, so "0100" and "100" find the same entry.
                if (int.Parse(Dat.Name).Equals(Number))
                {
                    // Both branches return a new attribute, so changing the result does not touch
                    // the stored list; edits go through SetData.
                    if (IDs.Length == 3)
                        return new FODE_Attribute(Dat.Name, Dat.Value, IDs[1]);
                    return new FODE_Attribute(Dat.Name, Dat.Value, Dat.Type);
                }
            }
            return null;
        }

        public override List<FODE_Attribute> GetData()
        {
            return Data;
        }

        public override string[] GetEnum(string ID)
        {
            // Expects exactly "min-max" with both ends inclusive; anything else yields an empty
            // array. Texts come out in list order, not sorted by ID.
            string[] Breaks = ID.Split('-');
            if (Breaks.Length != 2) return new string[0];

            int[] IDs = { int.Parse(Breaks[0]), int.Parse(Breaks[1]) };
            List<string> Returner = new List<string>();

            foreach (FODE_Attribute Dat in Data)
            {
                int v = int.Parse(Dat.Name);
                if (v >= IDs[0] && v <= IDs[1])
                    Returner.Add(Dat.Value);
            }

            string[] Returner2 = new string[Returner.Count];
            int i = 0;
            foreach (string s in Returner)
            {
                Returner2[i] = s;
                i++;
            }

            return Returner2;
        }

        public override string GetDataForExternalEnum(string Value, string RefEnum)
        {
            int IDMin = 0;
            int IDMax = Data.Count - 1;
            // For "401{enum:400-402}" the brace split gives "enum:400-402" and the dash split
            // gives "enum:400" and "402". The number after the last ':' becomes IDMin. Without a
            // range the bounds stay 0 and Count - 1.
            string[] Breaks = RefEnum.Split( new char[2]{'{', '}'}, System.StringSplitOptions.None);
            if (Breaks.Length > 1)
            {
                Breaks = Breaks[1].Split(new char[1]{'-'});
                if (Breaks.Length > 1)
                {
                    IDMin = int.Parse(Breaks[0].Substring(Breaks[0].LastIndexOf(':') + 1));
                    IDMax = int.Parse(Breaks[1]);
                }
            }

            // The first in-range entry whose text matches exactly (case-sensitive) wins, and its
            // ID minus IDMin is returned. A text stored under 401 in range 400-402 gives "1"; no
            // match returns null.
            for (int B = 0; B < Data.Count; B++)
            {
                if (int.Parse(Data[B].Name) >= IDMin && int.Parse(Data[B].Name) <= IDMax)
                {
                    if (Data[B].Value.Equals(Value))
                    {
                        int A = int.Parse(Data[B].Name) - IDMin;
                        return A.ToString();
                    }
                }
            }
            return null;
        }
        
        public override int GetEnumValue( string iString, string iEnum)
        {
            // Returns the position in GetEnum's list, matched case-insensitively, or -1. That
            // position equals ID minus the range start only when every ID in the range is present
            // in ascending order.
            string[] Values = GetEnum(iEnum);
            for (int i = 0; i < Values.Length; i++)
            {
                if (Values[i].Equals(iString, System.StringComparison.CurrentCultureIgnoreCase))
                    return i;
            }
            return -1;
        }

        public override string GetRef(string ID)
        {
            return "";
        }

        public override FODE_Image[][] GetPicture(string ID)
        {
            return null;
        }

        public override string GetEnumSubType( string ID, string cEnum)
        {
            return null;
        }

        public override byte[] GetFileData()
        {
            // Each entry is written as "{ID}{}{text}" plus a newline, so the middle field is
            // always empty. With no entries the method returns null, since encoding happens inside
            // the loop.
            string NewSrc = "";
            byte[] RetVal = null;
            foreach (FODE_Attribute Dat in Data)
            {
                NewSrc += "{" + Dat.Name + "}{}{" + Dat.Value + "}" + System.Environment.NewLine;
                RetVal = System.Text.Encoding.GetEncoding(1252).GetBytes(NewSrc);
            }
            return RetVal;
        }

        public override bool SetData(string ID, string Value)
        {
            for (int a = 0; a < Data.Count; a++)
            {
                // The ID string is matched exactly, not numerically, so "0100" does not find entry
                // 100; false is returned when nothing matches.
                if (Data[a].Name.Equals(ID))
                {
            // This seems like a dirty hack
            FODE_Attribute Dat = Data[a];
            Dat.Value = Value;
            // The entry goes back at the same index, so list order and GetFileData's output order
            // stay unchanged.
            Data.RemoveAt(a);
            Data.Insert(a, Dat);

                    return true;
                }
            }
            return false;
        }
    }
}
