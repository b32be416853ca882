/*
 * Wraps the native zlib compress and uncompress functions from zlib1.dll. Each managed overload
 * allocates a buffer of the caller's size, passes its length in, and copies out only the bytes
 * zlib reports written.
 */
using System.Runtime.InteropServices;

namespace FODE
{
    class zlib
    {
        [DllImport("zlib1.dll", EntryPoint = "uncompress")]
        public static extern int uncompress(byte[] dest, ref long destLen, byte[] src, long srcLen);

        public static byte[] uncompress(byte[] src, int desSize)
        {
            byte[] tmp = new byte[desSize];
            long actsize = tmp.Length;
            int ret = uncompress(tmp, ref actsize, src, src.Length);
            // Any non-zero zlib status, such as a buffer smaller than the output, yields null.
            if (ret != 0)
                return null;

            byte[] dest = new byte[actsize];
            for (int i = 0; i < actsize; i++)
                dest[i] = tmp[i];
            return dest;
        }
        
        [DllImport("zlib1.dll", EntryPoint = "compress")]
        public static extern int compress(byte[] dest, ref long destLen, byte[] src, long srcLen);

        public static byte[] compress(byte[] src, int desSize)
        {
            byte[] tmp = new byte[desSize];
            long actsize = tmp.Length;
            int ret = compress(tmp, ref actsize, src, src.Length);
            if (ret != 0)
                return null;

            // Trims to actsize, so 40 bytes written into a 100-byte buffer gives a 40-byte result.
            byte[] dest = new byte[actsize];
            for (int i = 0; i < actsize; i++)
                dest[i] = tmp[i];
            return dest;
        }
    }
}
