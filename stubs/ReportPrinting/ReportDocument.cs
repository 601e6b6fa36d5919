// Stand-in for the ReportPrinting library (no package registry serves it): a PrintDocument that
// asks its IReportMaker for the report's sections when printing begins, and lays them out down
// the pages, each page starting where the last one stopped.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace ReportPrinting
{
    public interface IReportMaker
    {
        void MakeDocument(ReportDocument reportDocument);
    }

    public enum Direction { Vertical, Horizontal }

    public enum HorizontalAlignment { Left, Center, Right }

    public class ReportDocument : PrintDocument
    {
        private readonly List<ReportSection> sections = new List<ReportSection>();
        private int next;
        private int page;
        private readonly Pen thinPen = new Pen(Color.Black, 1);

        internal string[] PageHeader { get; set; }
        internal string[] PageFooter { get; set; }

        public Pen ThinPen
        {
            get { return thinPen; }
        }

        public IReportMaker ReportMaker { get; set; }

        internal void Add(ReportSection section)
        {
            sections.Add(section);
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            sections.Clear();
            PageHeader = null;
            PageFooter = null;
            next = 0;
            page = 0;
            if (ReportMaker != null)
                ReportMaker.MakeDocument(this);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            page++;
            // The page is laid out on a bitmap, in hundredths of an inch as the bounds are, and
            // drawn whole: Mono's printer graphics place text and lines on different scales.
            Rectangle paper = e.PageBounds;
            using (Bitmap image = new Bitmap(paper.Width * 2, paper.Height * 2))
            {
                image.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(2, 2);
                    RectangleF bounds = e.MarginBounds;
                    float top = bounds.Top + DrawPageLine(g, PageHeader, bounds, false);
                    float bottom = bounds.Bottom - DrawPageLine(g, PageFooter, bounds, true);
                    RectangleF content = new RectangleF(bounds.Left, top, bounds.Width, bottom - top);
                    float y = top;
                    while (next < sections.Count && sections[next].Print(g, content, ref y))
                        next++;
                }
                e.Graphics.DrawImage(image, paper);
            }
            e.HasMorePages = next < sections.Count;
        }

        /// <summary>
        /// Draws the header above the content, or the footer below it, with %p as the page
        /// number, and gives the height it takes.
        /// </summary>
        private float DrawPageLine(Graphics g, string[] texts, RectangleF bounds, bool footer)
        {
            if (texts == null)
                return 0;
            float height;
            RectangleF line;
            using (Font font = TextStyle.Normal.Font)
            {
                height = font.GetHeight(g);
                line = new RectangleF(bounds.Left, footer ? bounds.Bottom - height : bounds.Top, bounds.Width, height);
                StringAlignment[] alignments = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
                for (int i = 0; i < texts.Length && i < alignments.Length; i++)
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = alignments[i];
                        g.DrawString(texts[i].Replace("%p", page.ToString()), font, Brushes.Black, line, format);
                    }
                }
            }
            float rule = footer ? line.Top - 5 : line.Bottom + 5;
            g.DrawLine(thinPen, bounds.Left, rule, bounds.Right, rule);
            return height + 10;
        }
    }
}
