/*
 * Decodes a binary prototype record into named, typed attributes and writes edits back into the
 * same byte array. The constructor reads a common header, then adds fields chosen by the class
 * byte at offset 0, reading numbers most-significant byte first through Utils.GetData. Header
 * fields are recorded in both Data and MetaData at the same index. SetData relies on that pairing
 * to find each field's offset and size, so only header fields can be written. Attribute types such
 * as "ref:DESC" or "ref:FRM1" are resolved to file paths by GetRef.
 */
using System.Collections.Generic;

namespace FODE
{
    /// <summary>
    /// Records where a header field lives in the record, as byte offset and length, and the value
    /// last read or written there.
    /// </summary>
    class FODE_MetaData
    {
        public int offset;
        public int size;
        public string aVal;
        public FODE_MetaData(int off, int siz, string actv)
        {
            offset = off;
            size = siz;
            aVal = actv;
        }
    }
    class Prototype : FODE_Formats
    {
        List<FODE_Attribute> Data;
        /// <summary>
        /// MetaData[i] describes the bytes behind Data[i] for the seven header entries only; later
        /// Data entries have no counterpart.
        /// </summary>
        List<FODE_MetaData> MetaData;
        /// <summary>
        /// SetData writes into this array and GetFileData returns it, so both work on the same
        /// bytes.
        /// </summary>
        byte[] ProSrcData;

        public Prototype(byte[] ProSrc)
        {
            Data = new List<FODE_Attribute>();
            MetaData = new List<FODE_MetaData>();
            ProSrcData = null;
            // A record shorter than the 28-byte header leaves Data empty and ProSrcData null, so
            // GetFileData then returns null.
            if (ProSrc.Length < 28) return;

            ProSrcData = ProSrc;

            // The order of these header additions fixes the indices shared by Data and MetaData. A
            // Data-only entry inserted here would shift SetData onto the wrong offsets.
            AddListData( 0, 1, "Type", "enum:PROCLASS");
            AddListData( 2, 2, "ID", "int");
            AddListData( 4, 4, "Description", "ref:DESC");
            // Frame is added by hand because its value and type are composite. The 2-byte index at
            // 10 gets an "{enum:ALL}" suffix, and the byte at 8 picks the list: 1 gives
            // "ref:FRM1", which GetRef maps to the critters list. Its MetaData entry covers only
            // the bytes at 10.
            Data.Add(new FODE_Attribute("Frame", GetData(ProSrc, 10, 2) + "{enum:ALL}", "ref:FRM" + GetData(ProSrc, 8, 1)));
            MetaData.Add(new FODE_MetaData( 10, 2, GetData(ProSrc, 10, 2)));
            AddListData( 12, 4, "Light Distance", "int");
            AddListData( 16, 4, "Light Intensity", "int");
            AddListData( 20, 4, "Flags1", "bitmap:1");

            // The class byte decides the rest of the layout; a value outside 0-5 adds nothing
            // beyond the header.
            switch (GetData(ProSrc, 0, 1))
            {
                case "0":
                    // The bytes from 24 to the end are kept as one hex string with no MetaData, so
                    // they are shown but cannot be written.
                    Data.Add(new FODE_Attribute("Unknown", GetHex(ProSrc, 24, ProSrc.Length - 24), "unknown"));
                    break;
                case "1":
                    // Critter records are read at fixed offsets up to 411, so the record is
                    // expected to be at least 412 bytes long.
                    Data.Add(new FODE_Attribute("Unknown", GetHex(ProSrc, 24, 23), "unknown"));
                    if (ProSrc.Length > 413) Data.Add(new FODE_Attribute("Unknown2", GetHex(ProSrc, 412, 4), "text"));
                    // Stored numbers are shifted into message IDs, so a body type of 1 becomes
                    // "401{enum:400-402}". MSGList.GetDataForExternalEnum parses that range form
                    // and maps a text from proto.msg back to the offset 1.
                    Data.Add(new FODE_Attribute("BodyType", (int.Parse(GetData(ProSrc, 400, 4)) + 400).ToString() + "{enum:400-402}", "ref:PROTO"));
                    // Same scheme with base 1450: a stored 3 becomes ID 1453 in range 1450-1468.
                    Data.Add(new FODE_Attribute("Kill Type", (int.Parse(GetData(ProSrc, 408, 4)) + 1450).ToString() + "{enum:1450-1468}", "ref:PROTO"));
                    Data.Add(new FODE_Attribute("XP", GetData(ProSrc, 404, 4), "text"));
                    string[] crSt = {"Strength","Perception","Endurance","Charisma","Intelligence","Agility","Luck","HP",
                                    "AP","AC","Unarmed Damage","Melee Damage","Carry Weight","Sequence","Healing Rate",
                                    "Critical Chance","Better Criticals","Normal DT","Laser DT","Fire DT","Plasma DT",
                                    "Electrical DT","EMP DT","Explode DT","Normal DR","Laser DR","Fire DR","Plasma DR",
                                    "Electrical DR","EMP DR","Explode DR","RAdiation DR","Poison DR","Age","Gender"};
                    // The 35 stats are consecutive 4-byte values: base values start at 48 and
                    // extras at 188, 140 bytes later. Luck (index 6) is read at 72 and 212.
                    for (int i = 0; i < crSt.Length; i++)
                    {
                        Data.Add(new FODE_Attribute("Base " + crSt[i], GetData(ProSrc, 48 + i * 4, 4), "int"));
                        Data.Add(new FODE_Attribute("Extra " + crSt[i], GetData(ProSrc, 188 + i * 4, 4), "int"));
                    }
                    crSt = new string[] {"Small Guns","Big Guns","Energy Weapons","Unarmed","Melee","Throwing","First Aid",
                            "Doctor","Sneak","Lockpick","Steal","Traps","Science","Repair","Speech","Barter","Gambling","Outdoorsmanship"};
                    // The 18 skills follow the extras from 328 and end at 399, just before the
                    // body type at 400.
                    for (int i = 0; i < crSt.Length; i++)
                    {
                        Data.Add(new FODE_Attribute(crSt[i], GetData(ProSrc, 328 + i * 4, 4), "int"));
                    }
                    break;
                case "2":
                    Data.Add(new FODE_Attribute("Unknown", GetHex(ProSrc, 24, ProSrc.Length - 24), "unknown"));
                    break;
                case "3":
                    Data.Add(new FODE_Attribute("Unknown", GetHex(ProSrc, 24, ProSrc.Length - 24), "unknown"));
                    break;
                case "4":
                    // Material is the 4-byte value at 24 shifted by 100 into message IDs 100-107
                    // of proto.msg.
                    Data.Add(new FODE_Attribute("Material", (int.Parse(GetData(ProSrc, 24, 4)) + 100).ToString() + "{enum:100-107}", "ref:MATERIAL"));
                    // The hex of byte 28 is added only when the record is longer than the 28-byte
                    // header.
                    if (ProSrc.Length > 28) Data.Add(new FODE_Attribute( "Unknown", GetHex(ProSrc, 28, 1), "bitmap:2"));
                    break;
                case "5":
                    Data.Add(new FODE_Attribute("Unknown", GetHex(ProSrc, 24, ProSrc.Length - 24), "unknown"));
                    break;
            }
        }

        /// <summary>
        /// Reads the field, then appends to Data and MetaData together so their indices stay
        /// aligned; always returns true.
        /// </summary>
        private bool AddListData(int offset, int size, string Name, string Type)
        {
            string Val = GetData(ProSrcData, offset, size);
            Data.Add(new FODE_Attribute(Name, Val, Type));
            MetaData.Add(new FODE_MetaData(offset, size, Val));
            return true;
        }

        public override byte[] GetFileData()
        {
            return ProSrcData;
        }

        public override bool SetData(string ID, string Value)
        {
            // The class byte cannot be changed here, so the layout read by the constructor stays
            // consistent with the bytes.
            if (ID == "Type") return false;

            int i;
            for (i = 0; i < Data.Count; i++)
            {
                if (Data[i].Name.Equals(ID))
                {
                    // Entries past the header have no MetaData and are refused.
                    if (i >= MetaData.Count) return false;

                    Data[i].Value = Value;
                    MetaData[i].aVal = Value;
                    // Writes the number most-significant byte first into the field's bytes. Value
                    // must be a plain integer string, since Utils.SetData parses it with
                    // long.Parse.
                    ProSrcData = Utils.SetData(ProSrcData, MetaData[i].offset, MetaData[i].size, Value);

                    // Setting i to Count + 1 ends the loop, and the loop's increment leaves Count
                    // + 2, which the check below treats as success. With 10 entries a match ends
                    // at 12, while no match ends at 10.
                    i = Data.Count + 1;
                }
            }
            if (i == Data.Count + 2)
            {
                return true;
            }

            return false;
        }

        public override List<FODE_Attribute> GetData()
        {
            return Data;
        }

        public override int GetEnumValue( string iString, string iEnum)
        {
            // Only PROCLASS is known. Class names map to 0-5, the digit strings "0"-"5" pass
            // through as numbers, and anything else, including other enums, gives 0.
            switch (iEnum)
            {
                case "PROCLASS":
                    switch (iString)
                    {
                        case "Items":
                            return 0;
                        case "Critter":
                            return 1;
                        case "Scenery":
                            return 2;
                        case "Wall":
                            return 3;
                        case "Tile":
                            return 4;
                        case "Misc":
                            return 5;
                        case "0":
                        case "1":
                        case "2":
                        case "3":
                        case "4":
                        case "5":
                            return int.Parse(iString);

                    }
                    break;
            }
            return 0;
        }

        public override string[] GetEnum(string ID)
        {
            string[] ret = new string[0];
            switch (ID)
            {
                case "PROCLASS":
                    ret = new string[6] { "Items", "Critter", "Scenery", "Wall", "Tile", "Misc" };
                    break;
            }
            return ret;
        }

        public override string GetRef(string ID)
        {
            switch (ID)
            {
                case "DESC":
                    // The description message file follows the current class value, so "1" selects
                    // pro_crit.msg; an unknown class gives an empty path.
                    switch (this.GetData("Type").Value.ToLower())
                    {
                        case "0":
                            return "text\\english\\game\\pro_item.msg";
                        case "1":
                            return "text\\english\\game\\pro_crit.msg";
                        case "2":
                            return "text\\english\\game\\pro_scen.msg";
                        case "3":
                            return "text\\english\\game\\pro_wall.msg";
                        case "4":
                            return "text\\english\\game\\pro_tile.msg";
                        case "5":
                            return "text\\english\\game\\pro_misc.msg";
                    }
                    return "";
                // The digit after FRM is the byte at offset 8 that the constructor appended to
                // Frame's type.
                case "FRM0":
                    return "art\\items\\items.lst";
                case "FRM1":
                    return "art\\critters\\critters.lst";
                case "FRM2":
                    return "art\\scenery\\scenery.lst";
                case "FRM3":
                    return "art\\walls\\walls.lst";
                case "FRM4":
                    return "art\\tiles\\tiles.lst";
                case "FRM5":
                    return "art\\misc\\misc.lst";
                case "MATERIAL":
                    return "text\\english\\game\\proto.msg";
                case "PROTO":
                    return "text\\english\\game\\proto.msg";
            }
            return "";
        }

        /// <summary>
        /// Exact, case-sensitive name match returning the first hit or null.
        /// </summary>
        public override FODE_Attribute GetData(string ID)
        {
            foreach (FODE_Attribute Dat in Data)
            {
                if (Dat.Name.Equals(ID))
                {
                    return Dat;
                }
            }
            return null;
        }

        static string GetData(byte[] Data, int offset, int Size)
        {
            return Utils.GetData(Data, offset, Size);
        }

        static string GetHex(byte[] Data, int offset, int Size)
        {
            return Utils.GetHex(Data, offset, Size);
        }

        public override FODE_Image[][] GetPicture( string ID )
        {
            return null;
        }

        public override string GetEnumSubType( string ID, string cEnum)
        {
            return null;
        }

        public override string GetDataForExternalEnum( string Value, string x)
        {
            return null;
        }
    }
}
