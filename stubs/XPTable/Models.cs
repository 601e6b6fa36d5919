// Stand-in for the XPTable library (no package registry serves it): the column, row and cell
// models behind a Table, written from Parley's own calls.
using System;
using System.Collections;
using System.Collections.Generic;
using XPTable.Editors;
using XPTable.Renderers;

namespace XPTable.Models
{
    public class ColumnModel
    {
        private readonly ColumnCollection columns;

        public ColumnModel()
        {
            columns = new ColumnCollection(this);
        }

        internal Table Table { get; set; }

        public ColumnCollection Columns
        {
            get { return columns; }
        }
    }

    /// <summary>The indexer, Count and enumeration that the table's collections share.</summary>
    public abstract class ItemCollection<T> : IEnumerable<T>
    {
        protected readonly List<T> items = new List<T>();

        public T this[int index]
        {
            get { return items[index]; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        internal int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ColumnCollection : ItemCollection<Column>
    {
        private readonly ColumnModel model;

        internal ColumnCollection(ColumnModel model)
        {
            this.model = model;
        }

        public void Add(Column column)
        {
            column.Model = model;
            items.Add(column);
        }
    }

    public abstract class Column
    {
        private string text = "";
        private int width = 75;
        private bool editable = true;

        internal ColumnModel Model { get; set; }

        /// <summary>The header's text; setting it repaints the column's table.</summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Model != null && Model.Table != null)
                    Model.Table.Invalidate();
            }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        /// <summary>Draws the column's cells; a TextCellRenderer where none is set.</summary>
        public CellRenderer Renderer { get; set; }

        /// <summary>Edits the column's cells; none means they are not edited.</summary>
        public CellEditor Editor { get; set; }

        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }

        /// <summary>A format string for dates.</summary>
        public string Format { get; set; }
    }

    public class TextColumn : Column
    {
        public TextColumn()
        {
            Editor = new TextCellEditor();
        }
    }

    public class ComboBoxColumn : Column
    {
        public ComboBoxColumn()
        {
            Editor = new ComboBoxCellEditor();
        }
    }

    /// <summary>
    /// No Editor is set here, so date columns cannot be edited in this stub, unlike XPTable, whose
    /// DateTimeColumn edits its cells with a DateTimeCellEditor.
    /// </summary>
    public class DateTimeColumn : Column
    {
        public const string ShortDateFormat = "d";
    }

    public class TableModel
    {
        private readonly RowCollection rows;
        private readonly Selection selections;

        public TableModel()
        {
            rows = new RowCollection(this);
            selections = new Selection(this);
        }

        internal Table Table { get; set; }

        public RowCollection Rows
        {
            get { return rows; }
        }

        public Selection Selections
        {
            get { return selections; }
        }

        internal void Changed()
        {
            if (Table != null)
                Table.ModelChanged();
        }
    }

    public class RowCollection : ItemCollection<Row>
    {
        private readonly TableModel model;

        internal RowCollection(TableModel model)
        {
            this.model = model;
        }

        public void Add(Row row)
        {
            row.Model = model;
            items.Add(row);
            model.Changed();
        }

        public void Remove(Row row)
        {
            if (!items.Remove(row))
                return;
            row.Model = null;
            model.Selections.Deselect(row);
            model.Changed();
        }

        public void Clear()
        {
            foreach (Row row in items)
                row.Model = null;
            items.Clear();
            model.Selections.Clear();
            model.Changed();
        }
    }

    public class Selection
    {
        private readonly TableModel model;
        private readonly List<Row> selected = new List<Row>();

        internal Selection(TableModel model)
        {
            this.model = model;
        }

        public Row[] SelectedItems
        {
            get { return selected.ToArray(); }
        }

        internal bool IsSelected(Row row)
        {
            return selected.Contains(row);
        }

        /// <summary>Selects that cell's row alone.</summary>
        public void SelectCell(int row, int column)
        {
            Select(model.Rows[row]);
        }

        internal void Select(Row row)
        {
            selected.Clear();
            selected.Add(row);
            Raise();
        }

        internal void Deselect(Row row)
        {
            if (selected.Remove(row))
                Raise();
        }

        internal void Clear()
        {
            if (selected.Count == 0)
                return;
            selected.Clear();
            Raise();
        }

        private void Raise()
        {
            if (model.Table != null)
                model.Table.RaiseSelectionChanged();
        }
    }

    public class Row
    {
        private readonly CellCollection cells;

        public Row()
        {
            cells = new CellCollection(this);
        }

        internal TableModel Model { get; set; }

        public object Tag { get; set; }

        public CellCollection Cells
        {
            get { return cells; }
        }

        /// <summary>The row's place in its table model, or -1.</summary>
        public int Index
        {
            get { return Model == null ? -1 : Model.Rows.IndexOf(this); }
        }
    }

    public class CellCollection : ItemCollection<Cell>
    {
        private readonly Row row;

        internal CellCollection(Row row)
        {
            this.row = row;
        }

        public void Add(Cell cell)
        {
            cell.Row = row;
            items.Add(cell);
        }
    }

    public class Cell
    {
        private object data;
        private bool editable = true;

        public Cell()
        {
        }

        public Cell(object data)
        {
            this.data = data;
        }

        public Row Row { get; internal set; }

        public object Tag { get; set; }

        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }

        /// <summary>Setting it repaints the cell's table.</summary>
        public object Data
        {
            get { return data; }
            set
            {
                data = value;
                if (Row != null && Row.Model != null)
                    Row.Model.Changed();
            }
        }

        /// <summary>The data as text; setting it sets the data to that text.</summary>
        public string Text
        {
            // In this stub, a cell's text is drawn from Data and setting Text replaces Data,
            // unlike XPTable, where a Cell keeps its text and its data as two separate values.
            get { return data == null ? "" : data.ToString(); }
            set { Data = value; }
        }

        /// <summary>The column the cell stands in, or null when it is in no table.</summary>
        internal Column Column
        {
            get
            {
                if (Row == null || Row.Model == null || Row.Model.Table == null)
                    return null;
                ColumnCollection columns = Row.Model.Table.ColumnModel.Columns;
                int index = Row.Cells.IndexOf(this);
                return index < columns.Count ? columns[index] : null;
            }
        }
    }
}
