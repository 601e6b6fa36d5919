// Stand-in for the ReportPrinting library (no package registry serves it): the text styles of a
// report. A style's size is its Size, or Normal's where it has none, plus its SizeDelta.
using System.Drawing;

namespace ReportPrinting
{
    public class TextStyle
    {
        public static TextStyle Normal;
        public static TextStyle Heading1;
        public static TextStyle Heading2;
        public static TextStyle Heading3;
        public static TextStyle TableHeader;
        public static TextStyle TableRow;

        static TextStyle()
        {
            ResetStyles();
        }

        /// <summary>Gives every style its default again.</summary>
        public static void ResetStyles()
        {
            Normal = new TextStyle(0, false);
            Normal.Size = 10;
            Normal.FontFamily = FontFamily.GenericSansSerif;
            Normal.Brush = Brushes.Black;
            Heading1 = new TextStyle(8, true);
            Heading2 = new TextStyle(4, true);
            Heading3 = new TextStyle(2, true);
            TableHeader = new TextStyle(0, true);
            TableRow = new TextStyle(0, false);
        }

        private readonly bool bold;

        private TextStyle(float sizeDelta, bool bold)
        {
            SizeDelta = sizeDelta;
            this.bold = bold;
            MarginBottom = 0.1f;
        }

        /// <summary>Normal's where none is set.</summary>
        public FontFamily FontFamily { get; set; }
        /// <summary>Normal's where none is set.</summary>
        public Brush Brush { get; set; }
        public Brush BackgroundBrush { get; set; }
        /// <summary>In points; Normal's where it is 0.</summary>
        public float Size { get; set; }
        /// <summary>Points added to the size.</summary>
        public float SizeDelta { get; set; }
        /// <summary>In inches.</summary>
        public float MarginTop { get; set; }
        /// <summary>In inches.</summary>
        public float MarginBottom { get; set; }

        internal Font Font
        {
            get
            {
                float size = (Size > 0 ? Size : Normal.Size) + SizeDelta;
                return new Font(FontFamily ?? Normal.FontFamily, size, bold ? FontStyle.Bold : FontStyle.Regular);
            }
        }

        internal Brush TextBrush
        {
            get { return Brush ?? Normal.Brush; }
        }
    }
}
