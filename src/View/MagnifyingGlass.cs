/*
 * A circular control with a red outline that re-centres itself under the mouse pointer whenever
 * the pointer moves over it. After each move it invalidates its parent, so the area it left is
 * repainted.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Parley.View
{
    class MagnifyingGlass : System.Windows.Forms.Control
    {
        private Pen drawingPen;
        Rectangle borderRect;

        public MagnifyingGlass(Size size)
        {
            Size=size;
            drawingPen = new Pen(Color.Red, 2);
            // The region clips the control to an ellipse of its size at construction time.
            GraphicsPath gp = new GraphicsPath();
            borderRect= new Rectangle(0, 0, this.Width, this.Height);
            gp.AddEllipse(0, 0, this.Width, this.Height);

            this.Region = new Region(gp);

            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.MouseMove += new MouseEventHandler(mouseMove);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.DrawEllipse(this.drawingPen, this.borderRect);
            base.OnPaint(e);
        }
        private void mouseMove(object sender,MouseEventArgs e){
            // e.X and e.Y are relative to the control, so shifting by their offset from the centre
            // moves the centre under the pointer. For example, with width 100 and e.X 70, the
            // control moves 20 pixels right.
            this.Top += e.Y - this.Height / 2;
            this.Left += e.X - this.Width / 2;
            this.Parent.Invalidate();
        }
    }
}
