// Stand-in for the XPTable library (no package registry serves it): the cell editors, each a
// Windows Forms control that the table lays over the cell being edited.
using System.Windows.Forms;

namespace XPTable.Editors
{
    public abstract class CellEditor
    {
        /// <summary>The control laid over the cell while it is edited.</summary>
        public abstract System.Windows.Forms.Control Control { get; }

        /// <summary>The text being edited: the cell's text at the start, its new text at the end.</summary>
        public virtual string Text
        {
            get { return Control.Text; }
            set { Control.Text = value; }
        }
    }

    public class TextCellEditor : CellEditor
    {
        private readonly TextBox textBox = new TextBox();

        public TextBox TextBox
        {
            get { return textBox; }
        }

        public override System.Windows.Forms.Control Control
        {
            get { return textBox; }
        }
    }

    public class ComboBoxCellEditor : CellEditor
    {
        private readonly ComboBox comboBox = new ComboBox();

        public ComboBoxCellEditor()
        {
            comboBox.DropDownStyle = ComboBoxStyle.DropDown;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return comboBox.Items; }
        }

        public override System.Windows.Forms.Control Control
        {
            get { return comboBox; }
        }

        /// <summary>The picked item's text, or what was typed where none is picked.</summary>
        public override string Text
        {
            get { return comboBox.SelectedItem != null ? comboBox.SelectedItem.ToString() : comboBox.Text; }
            set { comboBox.Text = value; }
        }
    }
}
