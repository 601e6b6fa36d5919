// Stand-in for the ReportPrinting library (no package registry serves it): builds a report's
// sections into a ReportDocument, one below the other.
using System.Data;
using System.Drawing;

namespace ReportPrinting
{
    public class ReportBuilder
    {
        private readonly ReportDocument document;

        public ReportBuilder(ReportDocument document)
        {
            this.document = document;
        }

        /// <summary>The pen of the inner lines of tables added from now on.</summary>
        public Pen DefaultTablePen { get; set; }

        /// <summary>The last table added.</summary>
        public SectionTable Table { get; private set; }

        public void AddPageHeader(string left, string centre, string right)
        {
            document.PageHeader = new[] { left, centre, right };
        }

        public void AddPageFooter(string left, string centre, string right)
        {
            document.PageFooter = new[] { left, centre, right };
        }

        /// <summary>Sections are stacked down the page; a vertical layout is the one laid out.</summary>
        public void StartLinearLayout(Direction direction)
        {
        }

        public void FinishLinearLayout()
        {
        }

        public void AddText(string text, TextStyle style)
        {
            AddSection(new SectionText(text, style));
        }

        public void AddText(string text)
        {
            AddText(text, TextStyle.Normal);
        }

        public void AddTable(DataView view, bool showHeader)
        {
            Table = new SectionTable(view, showHeader, DefaultTablePen);
            AddSection(Table);
        }

        /// <summary>The column keeps the width given; the two flags ask for no sizing to text.</summary>
        public void AddColumn(string field, string header, float widthInches, bool sizeToHeader, bool sizeToContents)
        {
            AddColumn(field, header, widthInches, sizeToHeader, sizeToContents, HorizontalAlignment.Left);
        }

        public void AddColumn(string field, string header, float widthInches, bool sizeToHeader, bool sizeToContents, HorizontalAlignment alignment)
        {
            Table.AddColumn(field, header, widthInches, alignment);
        }

        public void AddPageBreak()
        {
            AddSection(new SectionBreak());
        }

        public void AddSection(ReportSection section)
        {
            document.Add(section);
        }
    }
}
