/*
 * Tests for the analysis workflow: the check before analysis starts, which packages count as
 * efficient, picking a package by clicking the graph, changing its resolutions in the details
 * table, adding, reselecting and deleting proposals, and the printed report. Most tests fill a
 * form's negotiation through Helpers, open the analysis view and press the overlay's start button.
 * They then act on the graph or the view's tables and read the result back from the same tables.
 * The assertions treat the filled negotiation as Price and Delivery issues whose resolutions are
 * named "Price 0" to "Price 2" and "Delivery 0" to "Delivery 2".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Parley.Control;
using Parley.Model;
using Parley.View;
using ReportPrinting;
using Xunit;

namespace Parley.Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// Fills the negotiation before the analysis starts: the first test shows that starting on
        /// an empty negotiation stops with "Nothing to analyse yet".
        /// </summary>
        static Form1 AnalysedForm(out AnalysisView analysis)
        {
            Form1 form = Helpers.ShowForm();
            Helpers.Fill(form.NegotiationControl.Negotiation);
            analysis = Helpers.ShowAnalysis(form);
            form.NegotiationControl.RecalculationOverlay.startAnalysisButton.PerformClick();
            return form;
        }

        /// <summary>Clicks the graph where it plots a package with these scores.</summary>
        static void ClickGraph(Form1 form, Package package)
        {
            Graph graph = form.NegotiationControl.GraphControl.Graph;
            // Screen x grows with the X party's score, measured from the graph origin.
            int x = (int)(graph.GraphOrigin.X + package.score(graph.XParty) * graph.ResizeFactorX);
            // Screen y grows downward, so y starts from the graph height and a higher score gives
            // a smaller y: with height 300, ResizeFactorY 200 and score 0.5, y = 300 + 6 - 100 =
            // 206.
            int y = graph.GraphSize.Height + 6 - (int)(package.score(graph.YParty) * graph.ResizeFactorY);
            Helpers.Raise(graph, "OnMouseClick", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, x, y, 0));
        }

        static string[] Shown(AnalysisView analysis)
        {
            // Cell 1 of each details row holds the resolution name, so the result is one name per
            // issue, in row order.
            return analysis.proposalDetailsTable.TableModel.Rows.Select(r => r.Cells[1].Text).ToArray();
        }

        static Package PackageOf(Negotiation negotiation, int first, int second)
        {
            // first picks from Issues[0] (Price) and second from Issues[1] (Delivery), so
            // PackageOf(n, 2, 0) is "Price 2" with "Delivery 0".
            Package package = new Package();
            package.setResolution(negotiation.Issues[0].Resolutions[first]);
            package.setResolution(negotiation.Issues[1].Resolutions[second]);
            return package;
        }

        [Fact]
        public void AnalysisPlotsTheEfficientPackagesOrSaysWhyNot()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                NegotiationControl control = form.NegotiationControl;
                Helpers.ShowAnalysis(form);
                control.RecalculationOverlay.startAnalysisButton.PerformClick();
                Assert.StartsWith("Nothing to analyse yet", control.RecalculationOverlay.statusLabel.Text);
                Assert.False(control.RecalculationOverlay.startAnalysisButton.Enabled);

                Issue issue = new Issue(control.Negotiation);
                control.Negotiation.addIssue(issue);
                control.RecalculationOverlay.startAnalysisButton.PerformClick();
                Assert.Contains("without resolutions", control.RecalculationOverlay.statusLabel.Text);
            }

            AnalysisView analysis;
            using (Form1 form = AnalysedForm(out analysis))
            {
                // After a finished analysis the overlay is gone and no recalculation is pending,
                // so the graph can take the click below.
                Assert.Null(form.NegotiationControl.RecalculationOverlay);
                Assert.False(form.NegotiationControl.Negotiation.NeedsRecalculation);
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                ClickGraph(form, PackageOf(negotiation, 2, 0));
                Assert.Equal(new[] { "Price 2", "Delivery 0" }, Shown(analysis));
            }
        }

        [Fact]
        public void OnlyPackagesThatNoOtherBeatsForBothPartiesAreEfficient()
        {
            Negotiation negotiation = Helpers.Fill(new Negotiation());
            List<Package> efficient = negotiation.efficientPackages(new RecalculationOverlay(new NegotiationControl()));

            // Each package becomes its resolution names joined by commas, in the order of
            // Resolutions.Values, such as "Price 0,Delivery 2".
            List<string> names = efficient.Select(p => string.Join(",", p.Resolutions.Values.Select(r => r.ToString()))).ToList();
            // Two issues of three resolutions give 3 × 3 = 9 packages; 8 means exactly one is
            // dominated, the one excluded on the next line.
            Assert.Equal(8, names.Count);
            Assert.DoesNotContain("Price 0,Delivery 2", names);
            // Each of these pairs is better for one party only, so both stay.
            Assert.Contains("Price 0,Delivery 1", names);
            Assert.Contains("Price 1,Delivery 0", names);
            Assert.Contains("Price 1,Delivery 1", names);
            Assert.Contains("Price 2,Delivery 0", names);
        }

        [Fact]
        public void AGraphClickShowsThePackageAndAnotherResolutionMovesIt()
        {
            AnalysisView analysis;
            using (Form1 form = AnalysedForm(out analysis))
            {
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                ClickGraph(form, PackageOf(negotiation, 2, 0));
                Assert.Equal(new[] { "Price 2", "Delivery 0" }, Shown(analysis));
                // Cell 3 of the first details row holds a number for the package; it is checked
                // again after the resolution changes.
                Assert.Equal(100, analysis.proposalDetailsTable.TableModel.Rows[0].Cells[3].Data);

                // Row 0, column 1 is the Price resolution; the view is expected to give that
                // column a combo box editor.
                analysis.proposalDetailsTable.EditCell(0, 1);
                // While editing, the table holds the editor control among its own Controls, so
                // exactly one ComboBox is expected there.
                System.Windows.Forms.ComboBox combo = analysis.proposalDetailsTable.Controls.OfType<System.Windows.Forms.ComboBox>().Single();
                Assert.Equal(new[] { "Price 0", "Price 1", "Price 2" }, combo.Items.Cast<string>());
                combo.SelectedIndex = 0;
                // Enter ends the edit without cancelling, so the combo's text goes into the cell
                // and the view is expected to move the shown package to "Price 0".
                Helpers.Key(combo, System.Windows.Forms.Keys.Enter);

                Assert.Equal(new[] { "Price 0", "Delivery 0" }, Shown(analysis));
                Assert.Equal(12, analysis.proposalDetailsTable.TableModel.Rows[0].Cells[3].Data);
            }
        }

        [Fact]
        public void AProposalIsAddedSelectedAndDeleted()
        {
            AnalysisView analysis;
            using (Form1 form = AnalysedForm(out analysis))
            {
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                // The package picked on the graph becomes the proposal added below, made by the
                // second party and dated through the picker.
                ClickGraph(form, PackageOf(negotiation, 1, 1));
                analysis.nullableDateTimePicker.Value = new DateTime(2026, 5, 6);
                analysis.partiesComboBox.SelectedItem = negotiation.Parties[1];
                analysis.addButton.PerformClick();

                Proposal proposal = negotiation.Proposals.Single();
                Assert.Same(negotiation.Parties[1], proposal.Party);
                XPTable.Models.Row row = analysis.proposalsTable.TableModel.Rows[0];
                // Cell 0 holds the first party's display score times 100, truncated by the int
                // cast: 0.655 gives 65.
                Assert.Equal((int)(proposal.Package.scoreForDisplay(negotiation.Parties[0]) * 100), row.Cells[0].Data);
                Assert.Equal("Party B", row.Cells[2].Text);
                Assert.Equal(new DateTime(2026, 5, 6), row.Cells[3].Data);

                // A different package is shown first, so the details checked after SelectCell can
                // only have come from selecting the proposal's row.
                ClickGraph(form, PackageOf(negotiation, 2, 0));
                analysis.proposalsTable.TableModel.Selections.SelectCell(0, 0);
                Assert.Equal(new[] { "Price 1", "Delivery 1" }, Shown(analysis));
                // The listed proposal itself is shown, with its party, so Add Proposal adds no copy.
                Assert.Same(proposal, form.NegotiationControl.PackageDetailsControl.Proposal);
                Assert.Same(negotiation.Parties[1], analysis.partiesComboBox.SelectedItem);
                // With the listed proposal shown, Add Proposal must leave the count at one.
                analysis.addButton.PerformClick();
                Assert.Single(negotiation.Proposals);
                Assert.True(analysis.deleteProposalButton.Enabled);

                // Deleting removes the proposal from both the negotiation and the proposals table.
                analysis.deleteProposalButton.PerformClick();
                Assert.Empty(negotiation.Proposals);
                Assert.Equal(0, analysis.proposalsTable.TableModel.Rows.Count);
            }
        }

        [Fact]
        public void TheDetailsViewKeepsTheShownProposalsPartyAndClearsIssuesItLacks()
        {
            Negotiation negotiation = Helpers.Fill(new Negotiation());
            PackageDetailsView view = new PackageDetailsView();
            view.Negotiation = negotiation;
            // The party is compared with Assert.Same, so the renames made before and after setting
            // the proposal must not change which object the combo selects.
            negotiation.Parties[0].Name = "Buyer";

            Proposal first = new Proposal();
            first.Party = negotiation.Parties[1];
            first.Package = PackageOf(negotiation, 1, 1);
            view.Proposal = first;
            negotiation.Parties[1].Name = "Seller";
            Assert.Same(negotiation.Parties[1], Helpers.Field<System.Windows.Forms.ComboBox>(view, "partiesComboBox").SelectedItem);

            Proposal second = new Proposal();
            // This package resolves only Price, so the Delivery resolution of the previous
            // proposal must not carry over into it.
            second.Package = new Package();
            second.Package.setResolution(negotiation.Issues[0].Resolutions[2]);
            view.Proposal = second;
            Proposal changed = null;
            view.OnProposalChange += p => changed = p;
            // The per-issue combo boxes are private, so the test reaches them through
            // Helpers.Field by name.
            Dictionary<Issue, System.Windows.Forms.ComboBox> boxes = Helpers.Field<Dictionary<Issue, System.Windows.Forms.ComboBox>>(view, "comboBoxesForIssues");
            boxes[negotiation.Issues[0]].SelectedIndex = 0;
            // Exactly one resolution is expected: Delivery stays unset although the previous
            // proposal had one.
            Assert.Equal(new[] { "Price 0" }, changed.Package.Resolutions.Values.Select(r => r.ToString()));
        }

        [Fact]
        public void TheReportHoldsTheIssuesAndProposalsOnAtLeastTwoPages()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                Negotiation negotiation = Helpers.Fill(form.NegotiationControl.Negotiation);
                Proposal proposal = new Proposal();
                proposal.Party = negotiation.Parties[0];
                proposal.Package = PackageOf(negotiation, 1, 1);
                negotiation.addProposal(proposal);
                ParleyReportMaker maker = new ParleyReportMaker(form);

                DataView issues = maker.GetIssuesDataView();
                // Rows 0 and 1 show an issue's row followed by its resolutions; two issues of
                // three resolutions give 2 × (1 + 3) = 8 rows.
                Assert.Equal(8, issues.Count);
                Assert.Equal("Price", issues[0]["Description"]);
                Assert.Equal("Price 0", issues[1]["Resolution"]);
                // Column party1 holds that resolution's score for the first party as a double.
                Assert.Equal(90.0, issues[1]["party1"]);
                // One row for each issue the proposal's package resolves, here two.
                Assert.Equal(2, maker.GetProposalsDataView(proposal).Count);

                ReportDocument document = new ReportDocument();
                document.ReportMaker = maker;
                // PreviewPrintController renders the pages as images instead of sending them to a
                // printer, and GetPreviewPageInfo gives one entry per page.
                PreviewPrintController controller = new PreviewPrintController();
                document.PrintController = controller;
                document.Print();
                Assert.True(controller.GetPreviewPageInfo().Length >= 2);
            }
        }
    }
}
