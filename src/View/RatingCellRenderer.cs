/*
 * Draws a table cell as a bar showing how the row's Comparable rates for one party, and lets the
 * user drag across the cell to set that rating. The row's Tag must be a Model.Comparable. Painting
 * reads value(party), and dragging writes setValue(party, …) clamped to 0..1.
 */
using System;
using System.Drawing;
using XPTable.Models;
using XPTable.Renderers;

namespace Parley.View {
    class RatingCellRenderer: CellRenderer {

        private double dataMax;
        private double mouseMax;
        private Model.Party party;
        public Model.Party Party {
            get { return party; }
            set { party = value; }
        }
        bool isDragging = false;

        public RatingCellRenderer(Model.Party p) {
            dataMax = 1;
            mouseMax = 1;
            this.party = p;
        }

        protected override void OnPaint(XPTable.Events.PaintCellEventArgs e) {
            base.OnPaint(e);

            if (e.Cell == null) return;

            Model.Comparable ratingable = (Model.Comparable)e.Cell.Row.Tag;

            // Bar width and the opacity of the red overlay both scale with value/dataMax; with
            // value 0.5 and dataMax 1, the bar covers half of Width - 2 and the tomato layer has
            // alpha 127 over steel blue.
            Rectangle drawingRect = new Rectangle(base.ClientRectangle.Left, base.ClientRectangle.Top + 1,
                (int)((ClientRectangle.Width - 2) * ratingable.value(party) / dataMax), base.ClientRectangle.Height - 2);

            using (SolidBrush brush = new SolidBrush(Color.SteelBlue)) e.Graphics.FillRectangle(brush, drawingRect);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(255 * (ratingable.value(party) / dataMax)), Color.Tomato.R, Color.Tomato.G, Color.Tomato.B))) e.Graphics.FillRectangle(brush, drawingRect);
        }

        public override void OnMouseDown(XPTable.Events.CellMouseEventArgs e) {
            base.OnMouseDown(e);
            mouseMax = dataMax;
            // Dragging lasts from mouse down to mouse up, and moves in between keep updating the
            // value.
            isDragging = true;
            updateValue(e);
        }

        public override void OnMouseMove(XPTable.Events.CellMouseEventArgs e) {
            base.OnMouseMove(e);
            if (isDragging) updateValue(e);
        }

        private void updateValue(XPTable.Events.CellMouseEventArgs e) {
            int cpos = e.CellRect.Left;
            // Divides the pointer's offset from the cell's left edge by the cell width less 2;
            // e.g. Left 10, X 60, Width 102 and mouseMax 1 give 50 / 100 = 0.5.
            double value = ((double)e.X - cpos) / (mouseMax * e.CellRect.Width - 2);
            if (value>1) value=1;
            else if (value<0) value=0;
            Console.WriteLine("value is {0} because cpos is {1}, e.X is {2} with is {3}", value, cpos, e.X, e.CellRect.Width);

            Model.Comparable ratingable = (Model.Comparable)e.Cell.Row.Tag;
            ratingable.setValue(party, value);
        }

        public override void OnMouseUp(XPTable.Events.CellMouseEventArgs e) {
            base.OnMouseUp(e);
            isDragging = false;
        }

    }
}
