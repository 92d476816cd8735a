/*
 * Draws an image over whatever lies beneath it. The background is left unpainted and the window is
 * marked transparent, so areas the image doesn't cover still show what is behind. Setting Image
 * requests a repaint.
 */
namespace SolsaTor
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    internal class TransPictureBox : Control
    {
        private System.Drawing.Image _image = null;
        public System.Drawing.Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                this.Invalidate();
            }
        }

        public TransPictureBox(): base()
        {
        }

        /// <summary>
        /// Left empty so the background is never erased; otherwise a solid fill would hide what
        /// lies beneath.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // With no image nothing is drawn. An image is drawn at its own size from the top-left,
            // not scaled to the control.
            if(Image != null)
                pe.Graphics.DrawImage(Image, 0, 0, Image.Width, Image.Height);
        }


        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 extended style WS_EX_TRANSPARENT.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
    }
}
