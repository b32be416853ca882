/*
 * Converts byte ranges to decimal or hex strings for the parsers, and writes decimal strings back
 * into bytes, treating multi-byte numbers as most-significant byte first.
 */
namespace FODE
{
    static class Utils
    {
        public static string GetData(byte[] Data, int offset, int Size)
        {
            long Val = 0;
            long X = 1;
            // Bytes 0x01 0x02 give 1*256 + 2 = 258.
            for (int i=Size-1 ; i >= 0; i--)
            {
                Val += Data[i+offset] * X;
                X *= 256;
            }
            return (Val.ToString());
        }
        public static byte[] SetData(byte[] Data, int offset, int Size, string NewVal)
        {
            long Val = long.Parse(NewVal);
            // Fills from the last byte backwards, so digits beyond Size bytes are dropped; the
            // array is changed in place and also returned.
            for (int i=Size-1 ; i >= 0; i--)
            {
                Data[i+offset] = (byte)(Val%256);
                Val /= 256;
            }
            return Data;
        }
        public static string GetLittleData(byte[] Data, int offset, int Size)
        {
            long Val = 0;
            int Adder = 0;
            // The extra slot takes the shifted write when an odd-length range ends at the last
            // byte.
            byte[] code = new byte[Data.Length + 1];
            for (int i=offset; i < offset+Size; i++)
            {
                // Swaps each pair of bytes into code, then reads the result most-significant
                // first, so two bytes A B give B*256 + A.
                code[i - Adder + (1-Adder)] = Data[i];
                Adder = 1-Adder;
            }
            Adder = 1;
            for (int i=Size-1 ; i >= 0; i--)
            {
                Val += code[i+offset] * Adder;
                Adder *= 256;
            }
            return (Val.ToString());
        }
        public static string GetHex(byte[] Data, int offset, int Size)
        {
            string Val = "0x";
            for (int i = 0; i < Size; i++)
            {
                // Two uppercase hex digits per byte, so 0x0A, 0xFF gives "0x0AFF".
                Val += (Data[i + offset].ToString("X2"));
            }
            return Val;
        }
    }
}
