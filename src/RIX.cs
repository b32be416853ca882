/*
 * Holds a single-frame 8-bit indexed image in a format with a 10-byte header, a 768-byte palette
 * of 6-bit channels and raw pixels from byte 778. One constructor parses such bytes into a Bitmap.
 * The other encodes a Bitmap into those bytes and then runs them through the parsing constructor
 * to get its picture. GetPicture and GetData expose the result; the other overrides return fixed
 * values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace FODE
{
	class RIX : FODE_Formats
	{
		private FODE_Image SrcBMP;
		
		private List<FODE_Attribute> Data = new List<FODE_Attribute>();
		private byte[] ImgSrc = null;

		//Загрузка изображения из Bitmap
		public RIX(Bitmap NewImg)
		{
			// 778 is the 10 header bytes plus 256 three-byte palette entries, and the pixels
			// follow at one byte each. The source must be an 8bpp indexed bitmap with at least 256
			// palette entries.
			ImgSrc=new byte[778+NewImg.Height*NewImg.Width];

			ImgSrc[0]=82;
			ImgSrc[1]=73;
            ImgSrc[2]=88;
			ImgSrc[3]=51;

			// Width and height are stored low byte first, so a width of 300 becomes 44 then 1.
			// Sizes above 65535 lose their high bits.
			ImgSrc[4]=(byte)(NewImg.Width%256);
			ImgSrc[5]=(byte)(NewImg.Width/256);

			ImgSrc[6]=(byte)(NewImg.Height%256);
			ImgSrc[7]=(byte)(NewImg.Height/256);

			ImgSrc[8]=0;
			ImgSrc[9]=0;
            int i=0;
			for(;i<256;i++)
			{
				// Channels are cut to 6 bits, and shifting by 2 and dividing by 4 agree here; 255
				// is stored as 63 and reads back as 252.
				ImgSrc[10+i*3]=(byte)(NewImg.Palette.Entries[i].R>>2);
				ImgSrc[10+i*3+1]=(byte)(NewImg.Palette.Entries[i].G/4);
				ImgSrc[10+i*3+2]=(byte)(NewImg.Palette.Entries[i].B/4);
			}

			BitmapData srcData = NewImg.LockBits(new Rectangle(0, 0, NewImg.Width, NewImg.Height), ImageLockMode.ReadWrite,PixelFormat.Format8bppIndexed);

			//Pixel Map
			int SrcPtr=778;
			// Row padding in the locked bitmap forces the per-row path, and packed rows go into
			// the array at Width bytes each.
			if (srcData.Width == srcData.Stride)
			{ 
				System.Runtime.InteropServices.Marshal.Copy(srcData.Scan0, ImgSrc, SrcPtr, srcData.Width*srcData.Height);
			}
			else
			{
				long src=srcData.Scan0.ToInt64();
				for(int k=0;k<srcData.Height;k++)
				{
					System.Runtime.InteropServices.Marshal.Copy(new IntPtr(src+(long)srcData.Stride*k),
						ImgSrc, SrcPtr + srcData.Width*k,srcData.Width);				
				}
			}
				NewImg.UnlockBits(srcData);

			// Parsing the freshly built bytes yields the picture, so both constructors share one
			// decoding path.
			RIX NewRIX=new RIX(ImgSrc);
			SrcBMP=NewRIX.GetPicture("Image")[0][0];

			Data.Add(new FODE_Attribute("RIX Image", "Image","static"));
		}

		//Загрузка изображения из файла 
		public RIX(byte[] FileSrc)
		{
			Bitmap temp = null;
			int SrcPtr=0;
			ImgSrc = FileSrc;
			int Head=int.Parse(Utils.GetLittleData(FileSrc,0,4));

			int Width=int.Parse(Utils.GetLittleData(FileSrc,4,2));
			Data.Add(new FODE_Attribute("Width",Width.ToString(),"int"));	

			int Height=int.Parse(Utils.GetLittleData(FileSrc,6,2));
			Data.Add(new FODE_Attribute("Height",Height.ToString(),"int"));	


			SrcPtr=10;

			// The check also guarantees at least 778 bytes, which covers the palette read below,
			// since even a zero-sized image needs Length >= 778.
			if (Width < 0 || Height < 0 || (long)Width * Height > (long)FileSrc.Length - 778)
				throw new ArgumentException("Image size does not match the RIX data.");
			
			//Pallete
			temp = new Bitmap(Width, Height, PixelFormat.Format8bppIndexed);
			ColorPalette cp = temp.Palette;
			for (int i = 0; i< 256; i++)
			{
				// Bytes above 63 push a channel over 255, which Color.FromArgb rejects with an
				// exception.
				cp.Entries[i] = Color.FromArgb(FileSrc[SrcPtr]*4,FileSrc[SrcPtr+1]*4,FileSrc[SrcPtr+2]*4);
				SrcPtr+=3;
			}
			// The palette copy must be assigned back for its entries to take effect.
			temp.Palette=cp;
		
			//Pixel Map

			BitmapData srcData = temp.LockBits(new Rectangle(0, 0,Width ,Height), ImageLockMode.ReadWrite,PixelFormat.Format8bppIndexed);

			SrcPtr=778;
			if (srcData.Width == srcData.Stride)
			{ 
				System.Runtime.InteropServices.Marshal.Copy(FileSrc, SrcPtr, srcData.Scan0, srcData.Width*srcData.Height);
			}
			else
			{
				for(int i=0;i<srcData.Height;i++)
				{
					System.Runtime.InteropServices.Marshal.Copy(
						FileSrc, SrcPtr+srcData.Width*i,new IntPtr(srcData.Scan0.ToInt64()+srcData.Stride*i),srcData.Width);				
				}
			}
			temp.UnlockBits(srcData);

			// The decoded image carries no offsets.
			SrcBMP.Picture=temp;
			SrcBMP.xOff=0;
			SrcBMP.yOff=0;
            

			Data.Add(new FODE_Attribute("RIX Image", "Image","static"));
		}

		
		public override FODE_Attribute GetData(string ID)
		{
			foreach (FODE_Attribute a in Data)
				if (a.Name.Equals(ID))
				{
					return a;
				}
			return null;
		}

		public override int GetEnumValue(string String, string Enum)
		{
			return 0;
		}

		public override byte[]  GetFileData()
		{
			return null;
		}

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
			string[] Enums = new string[0];
			return Enums;

		}

		public override string GetRef(string ID)
		{
			return "";
		}

		public override string GetEnumSubType(string ID,string cEnum)
		{
			return null;
		}

		public override string GetDataForExternalEnum(string Value, string x)
		{
			return null;
		}

        /// <summary>
        /// Only the exact ID "Image" returns a one-by-one array; anything else gives null.
        /// </summary>
        public override FODE_Image[][] GetPicture(string ID)
        {
            if (ID.Equals("Image"))
                return new FODE_Image[1][] { new FODE_Image[1] { SrcBMP } };

            return null;
        }
    }
}
