// Stand-in for the ReportPrinting library (no package registry serves it): the sections of a
// report. Each prints itself from y down inside the page's content bounds, and answers false when
// what is left of it must go to the next page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace ReportPrinting
{
    public abstract class ReportSection
    {
        /// <summary>Inches to the hundredths of an inch that pages are laid out in.</summary>
        internal static float Units(float inches)
        {
            return inches * 100;
        }

        internal abstract bool Print(Graphics g, RectangleF bounds, ref float y);
    }

    /// <summary>Text wrapped at the page width.</summary>
    public class SectionText : ReportSection
    {
        private readonly string text;
        private readonly TextStyle style;

        public SectionText(string text, TextStyle style)
        {
            this.text = text;
            this.style = style;
        }

        internal override bool Print(Graphics g, RectangleF bounds, ref float y)
        {
            using (Font font = style.Font)
            {
                float height = g.MeasureString(text, font, (int)bounds.Width).Height;
                float total = Units(style.MarginTop) + height + Units(style.MarginBottom);
                if (y + total > bounds.Bottom && y > bounds.Top)
                    return false;
                RectangleF r = new RectangleF(bounds.Left, y + Units(style.MarginTop), bounds.Width, height);
                if (style.BackgroundBrush != null)
                    g.FillRectangle(style.BackgroundBrush, r);
                g.DrawString(text, font, style.TextBrush, r);
                y += total;
            }
            return true;
        }
    }

    /// <summary>Ends the page.</summary>
    public class SectionBreak : ReportSection
    {
        internal override bool Print(Graphics g, RectangleF bounds, ref float y)
        {
            y = bounds.Bottom;
            return true;
        }
    }

    /// <summary>A picture scaled to the page width, keeping its proportions.</summary>
    public class SectionImage : ReportSection
    {
        private readonly Bitmap image;

        public SectionImage(Bitmap image)
        {
            this.image = image;
        }

        internal override bool Print(Graphics g, RectangleF bounds, ref float y)
        {
            float width = bounds.Width;
            float height = width * image.Height / image.Width;
            if (height > bounds.Height)
            {
                width = width * bounds.Height / height;
                height = bounds.Height;
            }
            if (y + height > bounds.Bottom && y > bounds.Top)
                return false;
            g.DrawImage(image, bounds.Left, y, width, height);
            y += height;
            return true;
        }
    }

    /// <summary>
    /// A DataView's rows under a header row, in columns of given widths. It breaks between rows
    /// onto the next page, repeating the header there.
    /// </summary>
    public class SectionTable : ReportSection
    {
        private class TableColumn
        {
            public string Field;
            public string Header;
            public float Width;
            public HorizontalAlignment Alignment;
        }

        private readonly DataView view;
        private readonly bool showHeader;
        private readonly Pen pen;
        private readonly List<TableColumn> columns = new List<TableColumn>();
        private int nextRow;

        public SectionTable(DataView view, bool showHeader, Pen pen)
        {
            this.view = view;
            this.showHeader = showHeader;
            this.pen = pen;
        }

        /// <summary>The pen of the table's outer border.</summary>
        public Pen OuterPens { get; set; }

        internal void AddColumn(string field, string header, float widthInches, HorizontalAlignment alignment)
        {
            columns.Add(new TableColumn { Field = field, Header = header, Width = Units(widthInches), Alignment = alignment });
        }

        /// <summary>The columns' widths added up.</summary>
        private float Width
        {
            get
            {
                float width = 0;
                foreach (TableColumn column in columns)
                    width += column.Width;
                return width;
            }
        }

        private float Height(Graphics g, string[] texts, Font font, TextStyle style)
        {
            float height = 0;
            for (int i = 0; i < columns.Count; i++)
                height = Math.Max(height, g.MeasureString(texts[i], font, (int)columns[i].Width - 4).Height);
            return height + Units(style.MarginTop) + Units(style.MarginBottom);
        }

        private void DrawRow(Graphics g, string[] texts, Font font, TextStyle style, float left, float y, float height)
        {
            float x = left;
            float width = Width;
            if (style.BackgroundBrush != null)
                g.FillRectangle(style.BackgroundBrush, left, y, width, height);
            for (int i = 0; i < columns.Count; i++)
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = columns[i].Alignment == HorizontalAlignment.Center ? StringAlignment.Center
                        : columns[i].Alignment == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                    RectangleF cell = new RectangleF(x + 2, y + Units(style.MarginTop), columns[i].Width - 4, height);
                    g.DrawString(texts[i], font, style.TextBrush, cell, format);
                }
                if (pen != null && i > 0)
                    g.DrawLine(pen, x, y, x, y + height);
                x += columns[i].Width;
            }
            if (pen != null)
                g.DrawLine(pen, left, y + height, left + width, y + height);
        }

        internal override bool Print(Graphics g, RectangleF bounds, ref float y)
        {
            string[] headers = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
                headers[i] = columns[i].Header;
            using (Font headerFont = TextStyle.TableHeader.Font)
            using (Font rowFont = TextStyle.TableRow.Font)
            {
                float headerHeight = showHeader ? Height(g, headers, headerFont, TextStyle.TableHeader) : 0;
                float start = y;
                float first = nextRow < view.Count ? Height(g, Texts(nextRow), rowFont, TextStyle.TableRow) : 0;
                if (y + headerHeight + first > bounds.Bottom && y > bounds.Top)
                    return false;
                if (showHeader)
                {
                    DrawRow(g, headers, headerFont, TextStyle.TableHeader, bounds.Left, y, headerHeight);
                    y += headerHeight;
                }
                bool printed = false;
                while (nextRow < view.Count)
                {
                    string[] texts = Texts(nextRow);
                    float height = Height(g, texts, rowFont, TextStyle.TableRow);
                    if (y + height > bounds.Bottom && printed)
                        break;
                    DrawRow(g, texts, rowFont, TextStyle.TableRow, bounds.Left, y, height);
                    y += height;
                    nextRow++;
                    printed = true;
                }
                if (OuterPens != null)
                    g.DrawRectangle(OuterPens, bounds.Left, start, Width, y - start);
                return nextRow >= view.Count;
            }
        }

        private string[] Texts(int row)
        {
            string[] texts = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
                texts[i] = Convert.ToString(view[row][columns[i].Field]);
            return texts;
        }
    }
}
