/*
 * Pairs a frame bitmap with the x and y offsets read beside it.
 */
using System.Drawing;

namespace FODE
{
	struct FODE_Image
	{
		public FODE_Image(Bitmap newBMP,int newX,int newY)
		{
			Picture = newBMP;
			xOff = newX;
			yOff = newY;
		}
		public Bitmap Picture;
		public int xOff;
		public int yOff;
	}
}
