using System;
using System.Windows.Forms;

namespace Parley.View
{
    /// <summary>
    /// A DateTimePicker whose Value may be null, shown as an empty box. Unticking its box, or
    /// Delete, clears it; ticking it or picking a date sets it again. ValueChanged is raised when Value changes,
    /// and only then.
    /// </summary>
    public class NullableDateTimePicker : DateTimePicker
    {
        private DateTime? value;
        private bool showing;

        public new event EventHandler ValueChanged;

        public NullableDateTimePicker()
        {
            this.ShowCheckBox = true;
            this.Format = DateTimePickerFormat.Custom;
            show();
        }

        public new DateTime? Value
        {
            get { return value; }
            set
            {
                if (Nullable.Equals(this.value, value))
                {
                    return;
                }
                this.value = value;
                show();
                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        private void show()
        {
            showing = true;
            if (value == null)
            {
                this.Checked = false;
                this.CustomFormat = " ";
            }
            else
            {
                base.Value = value.Value;
                this.Checked = true;
                this.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
            showing = false;
        }

        /// <summary>
        /// Takes what the box shows: its date when ticked, null when not.
        /// </summary>
        private void takeShown()
        {
            if (!showing)
            {
                this.Value = this.Checked ? base.Value : (DateTime?)null;
            }
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            takeShown();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            takeShown();
        }

        /// <summary>
        /// A date picked from the calendar is taken even where the box was not ticked.
        /// </summary>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            base.OnCloseUp(eventargs);
            this.Value = base.Value;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                this.Value = null;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
