/*
 * Abstract contract each image format implements, so callers can look up attributes by name, query
 * enumerations and references, fetch pictures as direction-by-frame arrays, write values and
 * export file bytes.
 */
using System;
using System.Collections.Generic;

namespace FODE
{
	abstract class FODE_Formats
	{
		public abstract List<FODE_Attribute> GetData();
		
		public abstract string[] GetEnum(string ID);
		public abstract string GetRef(string ID);
		public abstract FODE_Attribute GetData(string ID);
		public abstract FODE_Image[][] GetPicture(string ID);
		public abstract int GetEnumValue(string String,string Enum);
		public abstract string GetEnumSubType(string ID, string Enum);
		public abstract byte[] GetFileData();
		public abstract bool SetData(string ID,string Value);
		public abstract string GetDataForExternalEnum(string Value, string RefEnum);
        
    }
}
