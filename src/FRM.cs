/*
 * Parses a multi-frame paletted image format into six directions of frames, each an 8-bit indexed
 * Bitmap with its own offsets. A constructor hands the bytes to MakeFRM, which reads the header
 * counts, per-direction shifts and frame offsets, picks a palette, then walks each direction's
 * frames through GetFrame, which advances a shared byte offset by ref. Results live in SrcBMP and
 * the Data attribute list, which GetPicture and GetData expose; most other overrides return fixed
 * values. FRMSet reuses the protected fields to fill them from several files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace FODE
{
	class FRM : FODE_Formats
	{
		/// <summary>
		/// Attributes in insertion order: MakeFRM adds a frame count entry first and then the
		/// picture entry naming the "Frame" ID that GetPicture accepts.
		/// </summary>
		protected List<FODE_Attribute> Data = new List<FODE_Attribute>();
		
		/// <summary>
		/// Indexed as [direction][frame]; it stays null until MakeFRM gets past its length checks,
		/// and while null GetPicture returns null.
		/// </summary>
		protected FODE_Image[][] SrcBMP=null;
		/// <summary>
		/// One shift value per direction, six in all; the getters below index these arrays
		/// directly, so an ori outside 0..5 throws.
		/// </summary>
		protected int[] xShift = new int[6];
		protected int[] yShift=new int[6];
		/// <summary>
		/// Frames per direction; every direction array in SrcBMP is created with this length.
		/// </summary>
		protected int FrmCnt;

		public int GetXShift(int ori)
		{
			return xShift[ori];
		}

		public int GetYShift(int ori)
		{
			return yShift[ori];
		}

		public int GetFrmCnt()
		{
			return FrmCnt;
		}

		//Color List
		private Color[] DefaultPallete=new Color[256]{Color.FromArgb(0,0,255),Color.FromArgb(236,236,236),Color.FromArgb(220,220,220),Color.FromArgb(204,204,204),Color.FromArgb(188,188,188),Color.FromArgb(176,176,176),Color.FromArgb(160,160,160),Color.FromArgb(144,144,144),Color.FromArgb(128,128,128),Color.FromArgb(116,116,116),Color.FromArgb(100,100,100),Color.FromArgb(84,84,84),Color.FromArgb(72,72,72),Color.FromArgb(56,56,56),Color.FromArgb(40,40,40),Color.FromArgb(32,32,32),Color.FromArgb(252,236,236),Color.FromArgb(236,216,216),Color.FromArgb(220,196,196),Color.FromArgb(208,176,176),Color.FromArgb(192,160,160),Color.FromArgb(176,144,144),Color.FromArgb(164,128,128),Color.FromArgb(148,112,112),Color.FromArgb(132,96,96),Color.FromArgb(120,84,84),Color.FromArgb(104,68,68),Color.FromArgb(88,56,56),Color.FromArgb(76,44,44),Color.FromArgb(60,36,36),Color.FromArgb(44,24,24),Color.FromArgb(32,16,16),Color.FromArgb(236,236,252),Color.FromArgb(216,216,236),Color.FromArgb(196,196,220),Color.FromArgb(176,176,208),Color.FromArgb(160,160,192),Color.FromArgb(144,144,176),Color.FromArgb(128,128,164),Color.FromArgb(112,112,148),Color.FromArgb(96,96,132),Color.FromArgb(84,84,120),Color.FromArgb(68,68,104),Color.FromArgb(56,56,88),Color.FromArgb(44,44,76),Color.FromArgb(36,36,60),Color.FromArgb(24,24,44),Color.FromArgb(16,16,32),Color.FromArgb(252,176,240),Color.FromArgb(196,96,168),Color.FromArgb(104,36,96),Color.FromArgb(76,20,72),Color.FromArgb(56,12,52),Color.FromArgb(40,16,36),Color.FromArgb(36,4,36),Color.FromArgb(28,12,24),Color.FromArgb(252,252,200),Color.FromArgb(252,252,124),Color.FromArgb(228,216,12),Color.FromArgb(204,184,28),Color.FromArgb(184,156,40),Color.FromArgb(164,136,48),Color.FromArgb(144,120,36),Color.FromArgb(124,104,24),Color.FromArgb(108,88,16),Color.FromArgb(88,72,8),Color.FromArgb(72,56,4),Color.FromArgb(52,40,0),Color.FromArgb(32,24,0),Color.FromArgb(216,252,156),Color.FromArgb(180,216,132),Color.FromArgb(152,184,112),Color.FromArgb(120,152,92),Color.FromArgb(92,120,72),Color.FromArgb(64,88,52),Color.FromArgb(40,56,32),Color.FromArgb(112,96,80),Color.FromArgb(84,72,52),Color.FromArgb(56,48,32),Color.FromArgb(104,120,80),Color.FromArgb(112,120,32),Color.FromArgb(112,104,40),Color.FromArgb(96,96,36),Color.FromArgb(76,68,36),Color.FromArgb(56,48,32),Color.FromArgb(156,172,156),Color.FromArgb(120,148,120),Color.FromArgb(88,124,88),Color.FromArgb(64,104,64),Color.FromArgb(56,88,88),Color.FromArgb(48,76,72),Color.FromArgb(40,68,60),Color.FromArgb(32,60,44),Color.FromArgb(28,48,36),Color.FromArgb(20,40,24),Color.FromArgb(16,32,16),Color.FromArgb(24,48,24),Color.FromArgb(16,36,12),Color.FromArgb(8,28,4),Color.FromArgb(4,20,0),Color.FromArgb(4,12,0),Color.FromArgb(140,156,156),Color.FromArgb(120,148,152),Color.FromArgb(100,136,148),Color.FromArgb(80,124,144),Color.FromArgb(64,108,140),Color.FromArgb(48,88,140),Color.FromArgb(44,76,124),Color.FromArgb(40,68,108),Color.FromArgb(32,56,92),Color.FromArgb(28,48,76),Color.FromArgb(24,40,64),Color.FromArgb(156,164,164),Color.FromArgb(56,72,104),Color.FromArgb(80,88,88),Color.FromArgb(88,104,132),Color.FromArgb(56,64,80),Color.FromArgb(188,188,188),Color.FromArgb(172,164,152),Color.FromArgb(160,144,124),Color.FromArgb(148,124,96),Color.FromArgb(136,104,76),Color.FromArgb(124,88,52),Color.FromArgb(112,72,36),Color.FromArgb(100,60,20),Color.FromArgb(88,48,8),Color.FromArgb(252,204,204),Color.FromArgb(252,176,176),Color.FromArgb(252,152,152),Color.FromArgb(252,124,124),Color.FromArgb(252,100,100),Color.FromArgb(252,72,72),Color.FromArgb(252,48,48),Color.FromArgb(252,0,0),Color.FromArgb(224,0,0),Color.FromArgb(196,0,0),Color.FromArgb(168,0,0),Color.FromArgb(144,0,0),Color.FromArgb(116,0,0),Color.FromArgb(88,0,0),Color.FromArgb(64,0,0),Color.FromArgb(252,224,200),Color.FromArgb(252,196,148),Color.FromArgb(252,184,120),Color.FromArgb(252,172,96),Color.FromArgb(252,156,72),Color.FromArgb(252,148,44),Color.FromArgb(252,136,20),Color.FromArgb(252,124,0),Color.FromArgb(220,108,0),Color.FromArgb(192,96,0),Color.FromArgb(164,80,0),Color.FromArgb(132,68,0),Color.FromArgb(104,52,0),Color.FromArgb(76,36,0),Color.FromArgb(48,24,0),Color.FromArgb(248,212,164),Color.FromArgb(216,176,120),Color.FromArgb(200,160,100),Color.FromArgb(188,144,84),Color.FromArgb(172,128,68),Color.FromArgb(156,116,52),Color.FromArgb(140,100,40),Color.FromArgb(124,88,28),Color.FromArgb(112,76,20),Color.FromArgb(96,64,8),Color.FromArgb(80,52,4),Color.FromArgb(64,40,0),Color.FromArgb(52,32,0),Color.FromArgb(252,228,184),Color.FromArgb(232,200,152),Color.FromArgb(212,172,124),Color.FromArgb(196,144,100),Color.FromArgb(176,116,76),Color.FromArgb(160,92,56),Color.FromArgb(144,76,44),Color.FromArgb(132,60,32),Color.FromArgb(120,44,24),Color.FromArgb(108,32,16),Color.FromArgb(92,20,8),Color.FromArgb(72,12,4),Color.FromArgb(60,4,0),Color.FromArgb(252,232,220),Color.FromArgb(248,212,188),Color.FromArgb(244,192,160),Color.FromArgb(240,176,132),Color.FromArgb(240,160,108),Color.FromArgb(240,148,92),Color.FromArgb(216,128,84),Color.FromArgb(192,112,72),Color.FromArgb(168,96,64),Color.FromArgb(144,80,56),Color.FromArgb(120,64,48),Color.FromArgb(96,48,36),Color.FromArgb(72,36,28),Color.FromArgb(56,24,20),Color.FromArgb(100,228,100),Color.FromArgb(20,152,20),Color.FromArgb(0,164,0),Color.FromArgb(80,80,72),Color.FromArgb(0,108,0),Color.FromArgb(140,140,132),Color.FromArgb(28,28,28),Color.FromArgb(104,80,56),Color.FromArgb(48,40,32),Color.FromArgb(140,112,96),Color.FromArgb(72,56,40),Color.FromArgb(12,12,12),Color.FromArgb(60,60,60),Color.FromArgb(108,116,108),Color.FromArgb(120,132,120),Color.FromArgb(136,148,136),Color.FromArgb(148,164,148),Color.FromArgb(88,104,96),Color.FromArgb(96,112,104),Color.FromArgb(60,248,0),Color.FromArgb(56,212,8),Color.FromArgb(52,180,16),Color.FromArgb(48,148,20),Color.FromArgb(40,116,24),Color.FromArgb(252,252,252),Color.FromArgb(240,236,208),Color.FromArgb(208,184,136),Color.FromArgb(152,124,80),Color.FromArgb(104,88,60),Color.FromArgb(80,64,36),Color.FromArgb(52,40,28),Color.FromArgb(24,16,12),Color.FromArgb(0,0,0),Color.FromArgb(0,108,0),Color.FromArgb(11,115,7),Color.FromArgb(27,123,15),Color.FromArgb(43,131,27),Color.FromArgb(107,107,111),Color.FromArgb(99,103,127),Color.FromArgb(87,107,143),Color.FromArgb(0,147,163),Color.FromArgb(107,187,255),Color.FromArgb(255,0,0),Color.FromArgb(215,0,0),Color.FromArgb(147,43,11),Color.FromArgb(255,119,0),Color.FromArgb(255,59,0),Color.FromArgb(71,0,0),Color.FromArgb(123,0,0),Color.FromArgb(179,0,0),Color.FromArgb(123,0,0),Color.FromArgb(71,0,0),Color.FromArgb(83,63,43),Color.FromArgb(75,59,43),Color.FromArgb(67,55,39),Color.FromArgb(63,51,39),Color.FromArgb(55,47,35),Color.FromArgb(51,43,35),Color.FromArgb(252,0,0),Color.FromArgb(0,255,0)};
		/// <summary>
		/// Uses the given palette as is; null selects the built-in 256-colour table.
		/// </summary>
		public FRM(byte[] FileSrc, ColorPalette SourcePalette)
		{
			MakeFRM(FileSrc,SourcePalette);
		}

		/// <summary>
		/// A null PAL also falls back to the built-in table.
		/// </summary>
		public FRM(byte[] FileSrc, PAL SourcePalette)
		{
			MakeFRM(FileSrc, SourcePalette != null ? SourcePalette.Pal : null);
		}

		public FRM(byte[] FileSrc)
		{
			MakeFRM(FileSrc, null);
		}

		/// <summary>
		/// Header fields come back from Utils.GetData as text and go through int.Parse, so each
		/// must be a decimal integer or a FormatException follows. Null or under-59-byte input
		/// returns before anything is set, leaving Data empty and SrcBMP null.
		/// </summary>
		public void MakeFRM(byte[] FileSrc, ColorPalette SrcPal)
		{
			if (FileSrc == null)
				return;
			if (FileSrc.Length < 59)
				return;
			int i = 0;
			
			// The frame count sits at byte 8, and the same count applies to every direction.
			FrmCnt = int.Parse(Utils.GetData(FileSrc, 8, 2));
			Data.Add(new FODE_Attribute("Frame Count", FrmCnt.ToString(),"int"));
			int[] FrameOffset=new int[6];
			// Header layout for direction i: x shift at 10+2i, y shift at 22+2i, frame offset at
			// 34+4i; for i = 2 that is bytes 14, 26 and 42. The last offset field ends before byte
			// 58.
			while (i < 6)
			{
				xShift[i] = int.Parse(Utils.GetData(FileSrc, 10 + 2 * i, 2));
				yShift[i] = int.Parse(Utils.GetData(FileSrc, 22 + 2 * i, 2));
				FrameOffset[i]=int.Parse(Utils.GetData(FileSrc,34+4*i,4));
				i++;
			}
			
			SrcBMP = new FODE_Image[6][];

			//Set Pal
			Bitmap PalBMP = new Bitmap(1, 1, PixelFormat.Format8bppIndexed);
			// Only the ColorPalette is wanted from the temporary bitmap. Image.Palette returns a
			// copy, so it stays usable after Dispose, and edits to it show up only when it is
			// assigned to each frame below.
			ColorPalette TargetPal = PalBMP.Palette;
			PalBMP.Dispose();
			if(SrcPal == null)
			{
				// Copies all 256 built-in colours into the fresh palette.
				for (int p = 0; p < 256; p++)
					TargetPal.Entries[p] = DefaultPallete[p];
			}
			else
			{
				// The caller's palette is assigned to every frame as given.
				TargetPal = SrcPal;
			}
            
			int CurFrmOffset=0;			
			//For All
			for(int dir=0;dir<6;dir++)
			{
			SrcBMP[dir] = new FODE_Image[FrmCnt];
			// Direction 0 is always read. Any other direction is read only when its offset is
			// non-zero; otherwise its array keeps default entries whose Picture is null, so
			// callers must check before use.
			if(dir==0 || !FrameOffset[dir].Equals(0))
			{
				//Move PtrInFrm
			CurFrmOffset = 62+FrameOffset[dir];
			for(int n=0;n<FrmCnt;n++)
			{
				// GetFrame moves CurFrmOffset past the frame it reads, so the frames of one
				// direction are read back to back.
				SrcBMP[dir][n]=GetFrame(FileSrc, ref CurFrmOffset);
				SrcBMP[dir][n].Picture.Palette = TargetPal;    
			}
			}
			}
			// Added after all frames have loaded; its value "Frame" is the ID GetPicture matches.
			Data.Add(new FODE_Attribute("FRM Image", "Frame","picture"));			
		}

		/// <summary>
		/// Reads one frame at FrmOffset: a 12-byte header holding width, height, frame size, x
		/// offset and y offset, then Width*Height palette indices row by row. Throws
		/// ArgumentException when the header or the pixels would run past the array.
		/// </summary>
		public FODE_Image GetFrame(byte[] FileSrc,ref int FrmOffset)
		{
		//Get Frame  
		    FODE_Image temp = new FODE_Image();
			if (FrmOffset < 0 || (long)FrmOffset + 12 > FileSrc.Length)
				throw new ArgumentException("Frame header lies outside the FRM data.");
			int Width = int.Parse(Utils.GetData(FileSrc,FrmOffset,2));
			int Height = int.Parse(Utils.GetData(FileSrc,FrmOffset+2,2));
			int FrameSize = int.Parse(Utils.GetData(FileSrc,FrmOffset+4,4));
			temp.xOff=int.Parse(Utils.GetData(FileSrc,FrmOffset+8,2));
			temp.yOff=int.Parse(Utils.GetData(FileSrc,FrmOffset+10,2));

			// Computed as long so that a large width times height cannot overflow int before the
			// bounds test.
			long PixelCount = (long)Width * Height;
			// FrameSize may exceed the pixel count, and the extra bytes are skipped by the advance
			// at the end; a FrameSize smaller than the pixel count is rejected.
			if (Width < 0 || Height < 0 || FrameSize < PixelCount || (long)FrmOffset + 12 + PixelCount > FileSrc.Length)
				throw new ArgumentException("Frame size does not match the FRM data.");

			Bitmap FrameImg=new Bitmap(Width,Height,PixelFormat.Format8bppIndexed);

			BitmapData srcData = FrameImg.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadWrite,PixelFormat.Format8bppIndexed);
            
			// GDI+ pads each bitmap row to a multiple of four bytes, so a single block copy works
			// only when there is no padding; a width of 5 gives a stride of 8 and takes the
			// per-row path.
			if (srcData.Width == srcData.Stride)
			{ 
				System.Runtime.InteropServices.Marshal.Copy(FileSrc, FrmOffset+12, srcData.Scan0, srcData.Width*srcData.Height);
			}
			else
			{
				for(int i=0;i<srcData.Height;i++)
				{
					// Source rows are packed at Width bytes each, while destination rows step by
					// Stride.
					System.Runtime.InteropServices.Marshal.Copy(
						FileSrc, FrmOffset+12+srcData.Width*i,new IntPtr(srcData.Scan0.ToInt64()+srcData.Stride*i),srcData.Width);				
				}
			}


			// Must be unlocked before the bitmap is used or its palette is set.
			FrameImg.UnlockBits(srcData);
			// Advances by the header plus FrameSize, not by the pixel count; a frame at byte 62
			// with FrameSize 100 puts the next frame at 174.
			FrmOffset+=(12+FrameSize);
			

			temp.Picture=FrameImg;
		   
			return temp;
		}

		/// <summary>
		/// Linear search by exact name; the first match wins, and a missing name gives null.
		/// </summary>
		public override FODE_Attribute GetData(string ID)
		{
			foreach (FODE_Attribute a in Data)
				if (a.Name.Equals(ID))
				{
					return a;
				}
			return null;
		}

		/// <summary>
		/// Enumeration, reference, write and export calls return fixed values here; SetData reports
		/// success without changing anything.
		/// </summary>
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

		public override string GetDataForExternalEnum(string Value, string x)
		{
			return null;
		}
		/// <summary>
		/// Returns the live list, so changes made by callers alter this object's attributes.
		/// </summary>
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

        /// <summary>
        /// Any ID whose text before the first colon is "Frame", such as "Frame:3", returns the
        /// whole direction-by-frame array; the part after the colon is not used. A null ID throws
        /// once frames exist.
        /// </summary>
        public override FODE_Image[][] GetPicture(string ID)
        {
            

            if (SrcBMP != null)
            {
                if (ID.Split(':')[0].Equals("Frame"))
                {
                    return SrcBMP;
                }
            }
            return null;
        }

		public override string GetEnumSubType(string ID,string cEnum)
		{
			return null;
		}
	}
}
