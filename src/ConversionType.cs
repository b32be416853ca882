/*
 * Five named conversion modes, with no behavior attached to them here.
 */
namespace FODE
{
    internal enum ConversionType
    {
        STANDARD, TMCP, NEW, PALETTE, FAST
    }
}
