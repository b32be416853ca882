/*
 * Mutable value-type record grouping a name with size, offset and compression fields.
 */
using System;

namespace FODE
{
    struct DAT_FILE
    {
        public int NameSize;
        public String FileName;
        public Boolean Compressed;
        public int RealSize;
        public int PackSize;
        public int Offset;
    }
}
