// Stand-in for the XPTable library (no package registry serves it): the grid control. It draws
// the header and the rows through their renderers, selects a row with a click, edits a cell in
// place and routes the mouse to the renderer of the cell under it.
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Renderers;

namespace XPTable.Models
{
    public class Table : System.Windows.Forms.Control
    {
        private const int HeaderHeight = 22;
        private const int RowHeight = 20;

        private ColumnModel columnModel;
        private TableModel tableModel;
        private string noItemsText = "";
        private readonly VScrollBar scrollBar = new VScrollBar();
        private readonly TextCellRenderer defaultRenderer = new TextCellRenderer();

        private Cell pressedCell;
        private Rectangle pressedRect;

        private Cell editedCell;
        private CellEditor editor;

        public event SelectionEventHandler SelectionChanged;
        public event CellEditEventHandler BeginEditing;
        public event CellEditEventHandler EditingStopped;

        public Table()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            HeaderRenderer = new GradientHeaderRenderer();
            scrollBar.Dock = DockStyle.Right;
            scrollBar.Visible = false;
            scrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(scrollBar);
            TableModel = new TableModel();
            ColumnModel = new ColumnModel();
        }

        public ColumnModel ColumnModel
        {
            get { return columnModel; }
            set
            {
                if (columnModel != null)
                    columnModel.Table = null;
                columnModel = value;
                columnModel.Table = this;
                Invalidate();
            }
        }

        public TableModel TableModel
        {
            get { return tableModel; }
            set
            {
                if (tableModel != null)
                    tableModel.Table = null;
                tableModel = value;
                tableModel.Table = this;
                ModelChanged();
            }
        }

        public GradientHeaderRenderer HeaderRenderer { get; set; }

        /// <summary>Shown while the table has no rows.</summary>
        public string NoItemsText
        {
            get { return noItemsText; }
            set { noItemsText = value; Invalidate(); }
        }

        internal void RaiseSelectionChanged()
        {
            Invalidate();
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        internal void ModelChanged()
        {
            if (editedCell != null && editedCell.Row.Model != tableModel)
                StopEditing(true);
            UpdateScrollBar();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }

        private int VisibleRows
        {
            get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); }
        }

        private int TopRow
        {
            get { return scrollBar.Visible ? scrollBar.Value : 0; }
        }

        private void UpdateScrollBar()
        {
            int count = tableModel.Rows.Count;
            scrollBar.Visible = count > VisibleRows;
            if (scrollBar.Visible)
            {
                scrollBar.LargeChange = VisibleRows;
                scrollBar.Maximum = count - 1;
                if (scrollBar.Value > count - VisibleRows)
                    scrollBar.Value = count - VisibleRows;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (scrollBar.Visible)
            {
                int value = scrollBar.Value - Math.Sign(e.Delta) * 3;
                scrollBar.Value = Math.Max(0, Math.Min(value, scrollBar.Maximum - scrollBar.LargeChange + 1));
            }
        }

        private Rectangle CellRect(int row, int column)
        {
            int x = 0;
            for (int i = 0; i < column; i++)
                x += columnModel.Columns[i].Width;
            return new Rectangle(x, HeaderHeight + (row - TopRow) * RowHeight, columnModel.Columns[column].Width, RowHeight);
        }

        private CellRenderer RendererFor(int column)
        {
            return columnModel.Columns[column].Renderer ?? defaultRenderer;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int x = 0;
            foreach (Column column in columnModel.Columns)
            {
                Rectangle header = new Rectangle(x, 0, column.Width, HeaderHeight);
                if (HeaderRenderer != null)
                    HeaderRenderer.Paint(g, column, header);
                else
                    g.DrawString(column.Text, Font, Brushes.Black, header);
                x += column.Width;
            }
            if (tableModel.Rows.Count == 0)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Center;
                    g.DrawString(noItemsText, Font, Brushes.Gray,
                        new RectangleF(0, HeaderHeight + 10, ClientSize.Width, ClientSize.Height), format);
                }
                return;
            }
            int last = Math.Min(tableModel.Rows.Count, TopRow + VisibleRows + 1);
            for (int r = TopRow; r < last; r++)
            {
                Row row = tableModel.Rows[r];
                Rectangle line = new Rectangle(0, HeaderHeight + (r - TopRow) * RowHeight, x, RowHeight);
                if (tableModel.Selections.IsSelected(row))
                    g.FillRectangle(Brushes.LightSteelBlue, line);
                for (int c = 0; c < columnModel.Columns.Count && c < row.Cells.Count; c++)
                    RendererFor(c).Paint(g, row.Cells[c], CellRect(r, c));
                g.DrawLine(Pens.Gainsboro, 0, line.Bottom - 1, x, line.Bottom - 1);
            }
        }

        /// <summary>The row and column at a point, each -1 where there is none.</summary>
        private void HitTest(Point p, out int row, out int column)
        {
            row = -1;
            column = -1;
            if (p.Y < HeaderHeight)
                return;
            int r = TopRow + (p.Y - HeaderHeight) / RowHeight;
            if (r >= tableModel.Rows.Count)
                return;
            row = r;
            int x = 0;
            for (int c = 0; c < columnModel.Columns.Count; c++)
            {
                x += columnModel.Columns[c].Width;
                if (p.X < x)
                {
                    column = c;
                    return;
                }
            }
        }

        private CellMouseEventArgs MouseArgs(Cell cell, Rectangle rect, MouseEventArgs e)
        {
            return new CellMouseEventArgs(cell, rect, e.X, e.Y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            StopEditing(false);
            Focus();
            // A header click here only ends editing and takes focus; XPTable sorts by a sortable
            // column when its header is clicked.
            if (e.Y < HeaderHeight)
                return;
            int row, column;
            HitTest(e.Location, out row, out column);
            if (row < 0)
            {
                tableModel.Selections.Clear();
                return;
            }
            Row clicked = tableModel.Rows[row];
            tableModel.Selections.Select(clicked);
            if (column >= 0 && column < clicked.Cells.Count && e.Button == MouseButtons.Left)
            {
                pressedCell = clicked.Cells[column];
                pressedRect = CellRect(row, column);
                Capture = true;
                RendererFor(column).OnMouseDown(MouseArgs(pressedCell, pressedRect, e));
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (pressedCell != null)
            {
                RendererFor(pressedCell.Row.Cells.IndexOf(pressedCell)).OnMouseMove(MouseArgs(pressedCell, pressedRect, e));
                Invalidate();
                return;
            }
            int row, column;
            HitTest(e.Location, out row, out column);
            if (column >= 0 && column < tableModel.Rows[row].Cells.Count)
                RendererFor(column).OnMouseMove(MouseArgs(tableModel.Rows[row].Cells[column], CellRect(row, column), e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (pressedCell == null)
                return;
            Cell cell = pressedCell;
            pressedCell = null;
            Capture = false;
            RendererFor(cell.Row.Cells.IndexOf(cell)).OnMouseUp(MouseArgs(cell, pressedRect, e));
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, column;
            HitTest(e.Location, out row, out column);
            if (column >= 0)
                EditCell(row, column);
        }

        /// <summary>
        /// Lays the column's editor over the cell, when column and cell are editable and
        /// BeginEditing does not cancel.
        /// </summary>
        public void EditCell(int row, int column)
        {
            StopEditing(false);
            if (row < 0 || row >= tableModel.Rows.Count || column >= columnModel.Columns.Count)
                return;
            Column col = columnModel.Columns[column];
            Row r = tableModel.Rows[row];
            if (col.Editor == null || !col.Editable || column >= r.Cells.Count || !r.Cells[column].Editable)
                return;
            Cell cell = r.Cells[column];
            CellEditEventArgs args = new CellEditEventArgs(cell, col.Editor, row);
            if (BeginEditing != null)
                BeginEditing(cell, args);
            if (args.Cancel)
                return;
            editor = col.Editor;
            editedCell = cell;
            System.Windows.Forms.Control control = editor.Control;
            editor.Text = cell.Text;
            control.Bounds = CellRect(row, column);
            control.KeyDown += EditorKeyDown;
            control.Leave += EditorLeave;
            ComboBox comboBox = control as ComboBox;
            if (comboBox != null)
                comboBox.SelectionChangeCommitted += EditorLeave;
            Controls.Add(control);
            control.BringToFront();
            control.Focus();
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                StopEditing(e.KeyCode == Keys.Escape);
            }
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            StopEditing(false);
        }

        private void StopEditing(bool cancel)
        {
            if (editedCell == null)
                return;
            Cell cell = editedCell;
            CellEditor stopped = editor;
            editedCell = null;
            editor = null;
            System.Windows.Forms.Control control = stopped.Control;
            control.KeyDown -= EditorKeyDown;
            control.Leave -= EditorLeave;
            ComboBox comboBox = control as ComboBox;
            if (comboBox != null)
                comboBox.SelectionChangeCommitted -= EditorLeave;
            CellEditEventArgs args = new CellEditEventArgs(cell, stopped, cell.Row.Index);
            args.Cancel = cancel;
            if (EditingStopped != null)
                EditingStopped(cell, args);
            if (!args.Cancel)
                cell.Text = stopped.Text;
            Controls.Remove(control);
            Invalidate();
        }
    }
}
