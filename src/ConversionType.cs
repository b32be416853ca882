using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace FODE
{
    internal enum ConversionType
    {
        STANDARD, TMCP, NEW, PALETTE, FAST
    }
}
