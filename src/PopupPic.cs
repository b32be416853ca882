/*
 * Shows a picture at full size in a tool window that only hides when the user closes it, so the
 * same window can be shown again; callers swap its image or palette as the source changes.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FODE
{
    class PopupPic : Form
    {
        private PictureBox FullPic = new PictureBox();

        public PopupPic()
        {
            FullPic.SizeMode = PictureBoxSizeMode.AutoSize;
            Controls.Add(FullPic);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Text = "FODE III";
        }

        public void LoadImage(FODE_Image SrcImg)
        {
            FullPic.Image = SrcImg.Picture;
            // Only LoadImage sizes the window to the picture; ReLoadImage swaps frames and keeps
            // the size.
            ClientSize = SrcImg.Picture.Size;
        }

        public void ReLoadImage(FODE_Image SrcImg)
        {
            FullPic.Image = SrcImg.Picture;
        }

        public void ChangePalette(ColorPalette NewPalette)
        {
            FullPic.Image.Palette = NewPalette;
            FullPic.Refresh();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
