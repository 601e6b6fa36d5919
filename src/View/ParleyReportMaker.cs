/*
 * Builds a printable report with the ReportPrinting library for the negotiation shown in the main
 * form. The report has a table of issues and resolutions with both parties' values, a snapshot of
 * the graph, and one section per proposal with each party's score and a table of its resolutions.
 * MakeDocument lays these out through a ReportBuilder. It takes its tables from GetIssuesDataView
 * and GetProposalsDataView, which read parties 0 and 1 and turn values into whole numbers with
 * rescaleValue.
 */
using ReportPrinting;
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using Parley.Model;
using Parley.Control;

namespace Parley.View
{
    class ParleyReportMaker : IReportMaker
    {
        Form1 parentForm;

        #region IReportMaker Members
        public ParleyReportMaker(Form1 form)
        {
            parentForm = form;
        }
        /// <summary>
        /// Styles are set on the static TextStyle presets after ResetStyles, so the changes apply
        /// to every piece of text that uses those presets.
        /// </summary>
        public void MakeDocument(ReportDocument reportDocument)
        {
            // This method is called when reportDocument.Load is called.
            // You can use ReportBuilder to construct the report here.
            Party firstParty=parentForm.NegotiationControl.Negotiation.Parties[0];
            Party secondParty = parentForm.NegotiationControl.Negotiation.Parties[1];
            string firstPartyName = firstParty.Name;
            string secondPartyName = secondParty.Name;
            /* Here we set up the text styles used in the report. Each section of
             * text (e.g., a paragraph or a cell in a table) can have it's own style.
             */
            TextStyle.ResetStyles();
            TextStyle.Heading1.FontFamily = new FontFamily("Arial");
            TextStyle.Heading1.Brush = Brushes.DarkBlue;
            TextStyle.Heading1.SizeDelta = 5;

            TextStyle.TableHeader.Brush = Brushes.Black;
            TextStyle.TableHeader.BackgroundBrush = Brushes.White;
            TextStyle.TableRow.BackgroundBrush = Brushes.White;
            // Normal text has a standard margin on the bottom, so let's reduce it.
            TextStyle.Normal.Size = 12.0f;
            TextStyle.Normal.MarginBottom = 0.1f;
            TextStyle.TableHeader.MarginBottom = 0.05f;
            TextStyle.TableHeader.MarginTop = 0.05f;
            // Table rows also have a standard margin on the bottom, reduce that too.
            TextStyle.TableRow.MarginBottom = 0.05f;
            TextStyle.TableRow.MarginTop = 0.05f;
            DataView issueDataView = GetIssuesDataView();
            /* Here we use ReportBuilder's fluent interface to do a lot of complex
             * work in a single fluent expression. There's nothing magical about
             * fluent interfaces, it just makes code more readable.
             */
            ReportBuilder builder = new ReportBuilder(reportDocument);
            builder.AddPageHeader("Parley Report", string.Empty, "page %p");
            builder.AddPageFooter(string.Empty, DateTime.Now.ToLongDateString(), string.Empty);
            builder.StartLinearLayout(Direction.Vertical);
            builder.DefaultTablePen = reportDocument.ThinPen;

            builder.AddText("Issues", TextStyle.Heading1);
            // The first argument to each AddColumn must match a DataTable column name from
            // GetIssuesDataView. The second argument is the heading, so the party columns show the
            // parties' names.
            builder.AddTable(issueDataView, true);
            builder.Table.OuterPens = reportDocument.ThinPen;

            builder.AddColumn("Description", "Issue", 2.5f, false, false);
            builder.AddColumn("Resolution", "Resolution", 2f, false, false);
            builder.AddColumn("party1", firstPartyName, .8f, false, false, HorizontalAlignment.Center);
            builder.AddColumn("party2", secondPartyName, .8f, false, false, HorizontalAlignment.Center);

            builder.AddPageBreak();
            builder.AddText("Graph", TextStyle.Heading1);
            
            Graph graph = parentForm.NegotiationControl.GraphControl.Graph;
            // The graph is drawn into a bitmap at its current on-screen size with its background
            // turned off. The background is then turned back on, so the live view is unchanged.
            graph.DrawBackground = false;
            Bitmap bitmap = new Bitmap(graph.Width, graph.Height);
            graph.DrawToBitmap(bitmap, new Rectangle(0, 0, graph.Width, graph.Height));
            graph.DrawBackground = true;
            SectionImage image = new SectionImage(bitmap);

            builder.AddSection(image);
            builder.AddText("Proposals", TextStyle.Heading1);
            List<Proposal> proposals = parentForm.NegotiationControl.Negotiation.Proposals;
            foreach (Proposal prop in proposals)
            {
                DataView dataView = GetProposalsDataView(prop);

                // A proposal with no party gets no date and party heading, only the score line.
                if (prop.Party != null)
                {
                    builder.AddText(" Date: " + prop.DateTime.ToShortDateString() + " Party: " + prop.Party.Name + " : ", TextStyle.Heading2);
                }
                // Each score goes through scoreForDisplay and then rescaleValue, so 0.456 prints
                // as 46.
                builder.AddText("Score " + firstPartyName + ": " + rescaleValue(prop.Package.scoreForDisplay(firstParty)) +
                    " Score " + secondPartyName+ ": " + rescaleValue(prop.Package.scoreForDisplay(secondParty)),TextStyle.Heading3);

                builder.AddTable(dataView, true);
                builder.Table.OuterPens = reportDocument.ThinPen;

                builder.AddColumn("Issue", "Issue", 2.5f, false, false);
                builder.AddColumn("Resolution", "Resolution", 2f, false, false);
                builder.AddColumn("party1", firstPartyName, .8f, false, false, HorizontalAlignment.Center);
                builder.AddColumn("party2", secondPartyName, .8f, false, false, HorizontalAlignment.Center);
                builder.AddText("\n\n\n");
            } // end foreach
            /* We always have to put a call to FinishLinearLayout at the end of a linear
             * layout.
             */
            builder.FinishLinearLayout();

        }
        /// <summary>
        /// Each issue row holds the issue name and the issue's value for each party. Every
        /// resolution of that issue follows as its own row with an empty description, so the
        /// resolutions read as grouped under their issue.
        /// </summary>
        public DataView GetIssuesDataView()
        {
            DataTable table = new DataTable("Issues");

            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Resolution", typeof(string));
            table.Columns.Add("party1", typeof(double));
            table.Columns.Add("party2", typeof(double));

            Party firstParty = parentForm.NegotiationControl.Negotiation.Parties[0];
            Party secondParty = parentForm.NegotiationControl.Negotiation.Parties[1];

            foreach (Issue iss in parentForm.NegotiationControl.Negotiation.Issues)
            {
                table.Rows.Add(iss.Name, "", rescaleValue(iss.value(firstParty)), rescaleValue(iss.value(secondParty)));

                foreach (Resolution res in iss.Resolutions)
                {
                    table.Rows.Add("", res.ToString(), rescaleValue(res.value(firstParty)), rescaleValue(res.value(secondParty)));
                }
            }
            return table.DefaultView;
        }

        /// <summary>
        /// Multiplies by 100 and rounds to the nearest integer. Math.Round rounds exact halves to
        /// even, so 0.125 becomes 12.
        /// </summary>
        private int rescaleValue(double v){
            return (int)Math.Round(v*100);
        }
        /// <summary>
        /// Adds one row per resolution in the package's Resolutions dictionary, in that
        /// dictionary's enumeration order. The party columns use weightedValue rather than the
        /// value used in the issues table.
        /// </summary>
        public DataView GetProposalsDataView(Proposal prop){
            Party firstParty = parentForm.NegotiationControl.Negotiation.Parties[0];
            Party secondParty = parentForm.NegotiationControl.Negotiation.Parties[1];

            DataTable table = new DataTable("Proposal");

            table.Columns.Add("Issue", typeof(string));
            table.Columns.Add("Resolution", typeof(string));
            table.Columns.Add("party1", typeof(double));
            table.Columns.Add("party2", typeof(double));

            foreach (Resolution res in prop.Package.Resolutions.Values)
            {
                  table.Rows.Add(res.Issue.Name, res.ToString(), rescaleValue(res.weightedValue(firstParty)), rescaleValue(res.weightedValue(secondParty)));
            }
            return table.DefaultView;
        }
        #endregion
    }
}
