/*
 * Holds one named attribute as three strings: name, value and type.
 */
namespace FODE
{
    class FODE_Attribute
    {
        public string Name;
        public string Value;
        public string Type;
        public FODE_Attribute(string iName, string iValue, string iType)
        {
            Name = iName;
            Value = iValue;
            Type = iType;
        }
    }
}
