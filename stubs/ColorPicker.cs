// Stand-in for LaMarvin.Windows.Forms.ColorPicker, a third-party control that no registry serves.
// It paints its colour and lets the user choose another through Windows Forms' ColorDialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaMarvin.Windows.Forms
{
    public class ColorPicker : Control
    {
        private Color color = Color.Black;

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Color = dialog.Color;
                }
            }
        }
    }
}
