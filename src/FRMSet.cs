/*
 * Assembles one six-direction image from six separate files, each parsed as its own FRM, and takes
 * direction 0 of file i as direction i. The base constructor receives null, so it reads nothing,
 * and MakeFRMSet fills the inherited fields.
 */
using System;
using System.Drawing.Imaging;

namespace FODE
{
    class FRMSet : FRM
    {
        public FRMSet(string FileName, Form1 CurForm, PAL curPal)
            : base(null)
        {
            MakeFRMSet(FileName, CurForm, curPal);
        }

        public FRMSet(string FileName, Form1 CurForm)
            : base(null)
        {
            MakeFRMSet(FileName, CurForm, null);
        }

        public void MakeFRMSet(string FileName, Form1 CurForm, PAL curPal)
        {
            if (FileName == string.Empty)
                return;
            // Cuts the name at its last dot, so "a.fr0" becomes "a", and the loop then fetches
            // "a.fr0" through "a.fr5" via the form.
            FileName = FileName.Substring(0, FileName.LastIndexOf('.'));

            //Load
            FrmCnt = 0;

            SrcBMP = new FODE_Image[6][];
            for (int i = 0; i < 6; i++)
            {   
                byte[] TempFileSrc=CurForm.GetLocationFileData(FileName + ".fr" + i.ToString());

                FRM temp = new FRM(TempFileSrc,curPal);
                
                // File i contributes its own i-th shift entry.
                xShift[i] = temp.GetXShift(i);
                yShift[i] = temp.GetYShift(i);

                // FrmCnt ends as the largest count, so shorter directions hold fewer frames than
                // it.
                if (FrmCnt < temp.GetFrmCnt()) FrmCnt = temp.GetFrmCnt();
                SrcBMP[i]=temp.GetPicture("Frame")[0] ;
            }

            Data.Add(new FODE_Attribute("FRM Image", "Frame","picture"));
        }
    
    }
}
