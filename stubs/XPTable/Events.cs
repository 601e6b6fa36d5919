// Stand-in for the XPTable library (no package registry serves it): the event types that
// Parley's tables raise, written from Parley's own calls.
using System;
using System.Drawing;
using XPTable.Editors;
using XPTable.Models;

namespace XPTable.Events
{
    /// <summary>sender is the Cell being edited.</summary>
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public delegate void SelectionEventHandler(object sender, EventArgs e);

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(Cell cell, CellEditor editor, int row)
        {
            Cell = cell;
            Editor = editor;
            Row = row;
        }

        public Cell Cell { get; private set; }
        public CellEditor Editor { get; private set; }
        /// <summary>The index of the edited cell's row.</summary>
        public int Row { get; private set; }
        public bool Cancel { get; set; }
    }

    public class PaintCellEventArgs : EventArgs
    {
        public PaintCellEventArgs(Graphics graphics, Cell cell)
        {
            Graphics = graphics;
            Cell = cell;
        }

        public Graphics Graphics { get; private set; }
        public Cell Cell { get; private set; }
    }

    public class CellMouseEventArgs : EventArgs
    {
        public CellMouseEventArgs(Cell cell, Rectangle cellRect, int x, int y)
        {
            Cell = cell;
            CellRect = cellRect;
            X = x;
            Y = y;
        }

        public Cell Cell { get; private set; }
        /// <summary>The cell's bounds, in the table's client coordinates like X and Y.</summary>
        public Rectangle CellRect { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
    }
}
