using System.Drawing;
using System.Windows.Forms;

namespace SolsaTor
{
    /// <summary>
    /// Borderless form whose face is a bitmap: the base of the splash screen and of the background
    /// forms that frame the program's windows.
    /// </summary>
    public class TransparentForm : Form
    {
        private Bitmap faceBitmap;

        public TransparentForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            // The window is made now, before the window it frames is shown, so it stacks below
            // that window.
            this.CreateHandle();
        }

        /// <summary>
        /// Shows the bitmap as the form's face at the given opacity (0 clear, 255 solid) and sizes
        /// the form to it.
        /// </summary>
        public void SetBitmap(Bitmap bitmap, byte opacity)
        {
            faceBitmap = bitmap;
            this.ClientSize = bitmap.Size;
            this.BackgroundImage = bitmap;
            this.Opacity = opacity / 255.0;
        }

        /// <summary>
        /// The face bitmap is released with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && faceBitmap != null) faceBitmap.Dispose();
        }

        /// <summary>
        /// Shows (true) or hides (false) the bitmap face.
        /// </summary>
        public void Flash(bool show)
        {
            this.BackgroundImage = show ? faceBitmap : null;
            this.Invalidate();
        }
    }
}
