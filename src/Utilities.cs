namespace FODE
{
    static class Utils
    {
        public static string GetData(byte[] Data, int offset, int Size)
        {
            long Val = 0;
            long X = 0;
            byte[] code = new byte[Data.Length + 1];
            code = Data;
            X = 1;
            for (int i=Size-1 ; i >= 0; i--)
            {
                Val += (long)code[i+offset] * X;
                X *= 256;
            }
            return (Val.ToString());
        }
        public static byte[] SetData(byte[] Data, int offset, int Size, string NewVal)
        {
            long Val = long.Parse(NewVal);
            byte[] tmp = Data;
            for (int i=Size-1 ; i >= 0; i--)
            {
                tmp[i+offset] = (byte)(Val%((long)256));
                Val /= 256;
            }
            return tmp;
        }
        public static string GetLittleData(byte[] Data, int offset, int Size)
        {
            long Val = 0;
            int Adder = 0;
            byte[] code = new byte[Data.Length + 1];
            for (int i=offset; i < offset+Size; i++)
            {
                code[i - Adder + (1-Adder)] = Data[i];
                Adder = 1-Adder;
            }
            Adder = 1;
            for (int i=Size-1 ; i >= 0; i--)
            {
                Val += (int)code[i+offset] * Adder;
                Adder *= 256;
            }
            return (Val.ToString());
        }
        public static string GetHex(byte[] Data, int offset, int Size)
        {
            string Val = "0x";
            byte[] code = new byte[Data.Length];
            code = Data;
            for (int i = 0; i < Size; i++)
            {
                Val += (code[i + offset].ToString("X2"));
            }
            return (Val.ToString());
        }
    }
}
