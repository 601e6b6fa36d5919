// Stand-in for the XPTable library (no package registry serves it): the renderers that draw a
// table's header and cells, and receive the mouse for the cell they draw.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using XPTable.Events;
using XPTable.Models;

namespace XPTable.Renderers
{
    public class CellRenderer
    {
        private Rectangle clientRectangle;

        /// <summary>The bounds of the cell being painted.</summary>
        public Rectangle ClientRectangle
        {
            get { return clientRectangle; }
        }

        internal void Paint(Graphics graphics, Cell cell, Rectangle bounds)
        {
            clientRectangle = bounds;
            OnPaint(new PaintCellEventArgs(graphics, cell));
        }

        protected virtual void OnPaint(PaintCellEventArgs e)
        {
        }

        public virtual void OnMouseDown(CellMouseEventArgs e)
        {
        }

        public virtual void OnMouseMove(CellMouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(CellMouseEventArgs e)
        {
        }
    }

    /// <summary>Draws the cell's text; a DateTime in its column's Format.</summary>
    public class TextCellRenderer : CellRenderer
    {
        public TextCellRenderer()
        {
        }

        protected override void OnPaint(PaintCellEventArgs e)
        {
            base.OnPaint(e);
            if (e.Cell == null || e.Cell.Data == null)
                return;
            string text = e.Cell.Text;
            Column column = e.Cell.Column;
            if (e.Cell.Data is DateTime && column != null && column.Format != null)
                text = ((DateTime)e.Cell.Data).ToString(column.Format);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                Rectangle r = ClientRectangle;
                r.Inflate(-2, 0);
                // Always black text in the system default font in this stub; XPTable's renderers
                // take the cell's own fore colour and font.
                e.Graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, r, format);
            }
        }
    }

    /// <summary>Draws a header cell: a vertical gradient with the column's Text.</summary>
    public class GradientHeaderRenderer
    {
        public void Paint(Graphics graphics, Column column, Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(bounds, Color.White, Color.Gainsboro, LinearGradientMode.Vertical))
                graphics.FillRectangle(brush, bounds);
            graphics.DrawRectangle(Pens.DarkGray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                Rectangle r = bounds;
                r.Inflate(-3, 0);
                graphics.DrawString(column.Text, SystemFonts.DefaultFont, Brushes.Black, r, format);
            }
        }
    }
}
