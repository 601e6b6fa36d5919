/*
 * Subclass of XPTable's TextCellRenderer that adds nothing but an empty constructor.
 */
using XPTable.Renderers;
using XPTable.Models;

namespace Parley.View
{
    class CustomTextCellRenderer : TextCellRenderer
    {
        public CustomTextCellRenderer()
        {
        }
    }
}
