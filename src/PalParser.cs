/*
 * Builds an indexed color palette and a color-to-index lookup from a 33,536-byte palette file. The
 * constructor reads 229 RGB triples from the start of the file and fills the last 27 entries from
 * a fixed table. It then reads a 32x32x32 table that maps colors with 5 bits per channel to
 * palette indices, storing it in two lookups. It records one Palette attribute, which GetData
 * returns; the other overrides return fixed values.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing;

namespace FODE
{
    class PAL : FODE_Formats
    {
        /// <summary>
        /// Attributes exposed by GetData; it holds one entry after a successful parse and none
        /// otherwise.
        /// </summary>
        protected List<FODE_Attribute> Data = new List<FODE_Attribute>();
        public ColorPalette Pal = null;
        /// <summary>
        /// Lookup entries indexed by r*1024+g*32+b, each pairing a color built from the raw 0-31
        /// channel values with its palette color.
        /// </summary>
        protected ColorMap[] nConvert = new ColorMap[32768];
        /// <summary>
        /// The same lookup as palette indices, addressed by the three 5-bit channels.
        /// </summary>
        protected int[, ,] Convert = new int[32, 32, 32];
        /// <summary>
        /// Fixed colors for palette entries 229 to 255; 229 plus these 27 fills all 256 slots.
        /// </summary>
        private Color[] AnimPallete = new Color[27]{
                                        Color.FromArgb(  0, 108,   0),
                                        Color.FromArgb( 11, 115,   7),
                                        Color.FromArgb( 27, 123,  15),
                                        Color.FromArgb( 43, 131,  27),
                                        Color.FromArgb(107, 107, 111),
                                        Color.FromArgb( 99, 103, 127),
                                        Color.FromArgb( 87, 107, 143),
                                        Color.FromArgb(  0, 147, 163),
                                        Color.FromArgb(107, 187, 255),
                                        Color.FromArgb(255,   0,   0),
                                        Color.FromArgb(215,   0,   0),
                                        Color.FromArgb(147,  43,  11),
                                        Color.FromArgb(255, 119,   0),
                                        Color.FromArgb(255,  59,   0),
                                        Color.FromArgb( 71,   0,   0),
                                        Color.FromArgb(123,   0,   0),
                                        Color.FromArgb(179,   0,   0),
                                        Color.FromArgb(123,   0,   0),
                                        Color.FromArgb( 71,   0,   0),
                                        Color.FromArgb( 83,  63,  43),
                                        Color.FromArgb( 75,  59,  43),
                                        Color.FromArgb( 67,  55,  39),
                                        Color.FromArgb( 63,  51,  39),
                                        Color.FromArgb( 55,  47,  35),
                                        Color.FromArgb( 51,  43,  35),
                                        Color.FromArgb(252,   0,   0),
                                        Color.FromArgb(  0, 255,   0),
                                    };
        public PAL()
        {

        }
        public PAL( byte[] FileSrc )
        {
            // Only a 768-byte palette block followed by the 32768-byte lookup is accepted; any
            // other length leaves Pal null and Data empty.
            if (FileSrc.Length != 32768 + 768) return;

            // ColorPalette has no public constructor, so a 1x1 indexed bitmap supplies a 256-entry
            // palette object.
            Pal = new Bitmap (1, 1, PixelFormat.Format8bppIndexed).Palette;   // 8-bit format contains a palette

            for (int i=0; i<229; i++)    // Palette
            {
                // Entry 0 gets alpha 0 so it draws transparent; the rest are opaque.
                if (i == 0) Pal.Entries[i] = Color.FromArgb(  0, FileSrc[i*3  ], FileSrc[i*3+1], FileSrc[i*3+2]);
                else        Pal.Entries[i] = Color.FromArgb(255, FileSrc[i*3  ], FileSrc[i*3+1], FileSrc[i*3+2]);
            }
            for (int i = 0; i < 27; i++)    // animated palette
            {
                Pal.Entries[229 + i] = AnimPallete[i];
            }

            for (int r=0; r<32; r++)
            for (int g=0; g<32; g++)
            for (int b=0; b<32; b++)
            {
                ColorMap Pix = new ColorMap ();
                Pix.OldColor = Color.FromArgb( r, g, b );
                // Example: r=1, g=2, b=3 reads byte 768+3+64+1024 = 1859 and stores it at
                // nConvert[1091] and Convert[1,2,3].
                Pix.NewColor = Pal.Entries[FileSrc[768 + b + g*32 + r*32*32]];

                nConvert[r*32*32 + g*32 + b] = Pix;
                Convert[r,g,b] = FileSrc[768 + b + g*32 + r*32*32];
            }

            Data.Add(new FODE_Attribute("Palette", "Palette", "pal"));
        }

        public override FODE_Attribute GetData(string ID)
        {
            // Linear search for the first attribute whose Name matches ID exactly and
            // case-sensitively; returns null if none matches.
            foreach (FODE_Attribute Dat in Data)
            {
                if (Dat.Name.Equals(ID))
                {
                    return Dat;
                }
            }
            return null;
        }
        public override int GetEnumValue(string String, string Enum)
        {
            return 0;
        }
        public override byte[] GetFileData()
        {
            return null;
        }
        /// <summary>
        /// Leaves the attributes unchanged and reports true for any input.
        /// </summary>
        public override bool SetData(string ID, string Value)
        {
            return true;
        }
        public override List<FODE_Attribute> GetData()
        {
            return Data;
        }
        public override string[] GetEnum(string ID)
        {
            string[] ret = new string[0];
            return ret;
        }

        public override string GetRef(string ID)
        {
            return "";
        }
        public override FODE_Image[][] GetPicture(string ID)
        {
            return null;
        }
        public override string GetEnumSubType(string ID, string cEnum)
        {
            return null;
        }
        public override string GetDataForExternalEnum(string Value, string x)
        {
            return null;
        }
    }
}
