using System.Drawing;
using System.Windows.Forms;

namespace Labels
{
    /// <summary>
    /// A label that draws NewText turned by RotateAngle degrees about its centre. X and Y place
    /// the text in the turned frame, measured from the centre: with -90 the text runs upwards,
    /// X moves it along the text and Y across it.
    /// </summary>
    public class RotatingLabel : Label
    {
        private string newText;
        private int rotateAngle;

        public string NewText
        {
            get { return newText; }
            set { newText = value; Invalidate(); }
        }

        public int RotateAngle
        {
            get { return rotateAngle; }
            set { rotateAngle = value; Invalidate(); }
        }

        public float X { get; set; }
        public float Y { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TranslateTransform(Width / 2f, Height / 2f);
            e.Graphics.RotateTransform(rotateAngle);
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(newText ?? "", Font, brush, X, Y);
            }
        }
    }
}
