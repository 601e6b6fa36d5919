/*
 * Exercises the data entry view the way a user would, through its buttons, the text boxes that the
 * tables lay over cells, and raw mouse events raised by reflection. Each test then checks both the
 * model and the other views bound to it, such as the table headers, the analysis view and the
 * graph legend. The tests cover renaming a party, adding, renaming and deleting issues and
 * resolutions, setting an issue's importance by dragging, and a save followed by a reopen. The
 * save test also resets a static package counter before reopening the file, so the load starts
 * numbering packages from 0 as a new process would.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Parley.Model;
using Parley.View;
using Xunit;

namespace Parley.Tests
{
    public class DataEntryTests
    {
        [Fact]
        public void RenamingAPartyRenamesEveryHeaderLegendAndChoice()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                DataEntry entry = Helpers.DataEntry(form);
                bool issuesRedrawn = false;
                // The Invalidated handler is hooked before the rename, so the flag shows that the
                // rename itself made the issues table repaint.
                entry.issuesTable.Invalidated += delegate { issuesRedrawn = true; };
                // Setting Text alone, with no key press or focus change, is enough to spread the
                // new name to every view checked below.
                entry.namePartyATextBox.Text = "Buyer";

                Assert.True(issuesRedrawn);
                AnalysisView analysis = Helpers.Find<AnalysisView>(form);
                // Column 1 of both data entry tables belongs to Party A, which is the party
                // renamed here.
                Assert.Equal("Importance to Buyer", entry.issuesTable.ColumnModel.Columns[1].Text);
                Assert.Equal("Value for Buyer", entry.resolutionsTable.ColumnModel.Columns[1].Text);
                Assert.Equal("Buyer", analysis.proposalDetailsTable.ColumnModel.Columns[2].Text);
                Assert.Equal("Buyer", analysis.proposalsTable.ColumnModel.Columns[0].Text);
                Assert.Equal("Buyer", analysis.partiesComboBox.Items[0].ToString());
                Assert.Contains(Helpers.All<Label>(Helpers.Find<GraphLegend>(form)), label => label.Text == "Buyer");
            }
        }

        [Fact]
        public void IssuesAreAddedRenamedInPlaceAndDeleted()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                DataEntry entry = Helpers.DataEntry(form);
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                entry.addIssueButton.PerformClick();
                Helpers.TypeInCell(entry.issuesTable, "Price");
                entry.addIssueButton.PerformClick();
                Helpers.TypeInCell(entry.issuesTable, "Delivery");

                Assert.Equal(new[] { "Price", "Delivery" }, negotiation.Issues.Select(i => i.Name));
                Assert.Equal("Delivery", entry.issuesTable.TableModel.Rows[1].Cells[0].Text);
                Assert.True(entry.compareIssuesButton.Enabled);

                // Dirty is cleared first, so the later assertion shows that the delete itself
                // marked the negotiation as changed.
                negotiation.Dirty = false;
                entry.issuesTable.TableModel.Selections.SelectCell(0, 0);
                entry.deleteIssueButton.PerformClick();

                Assert.Equal(new[] { "Delivery" }, negotiation.Issues.Select(i => i.Name));
                Assert.Equal(1, entry.issuesTable.TableModel.Rows.Count);
                Assert.True(negotiation.Dirty);
                // Once the selected row is removed nothing is selected, so the delete button turns
                // off.
                Assert.False(entry.deleteIssueButton.Enabled);
            }
        }

        [Fact]
        public void ResolutionsOfTheSelectedIssueAreAddedRenamedAndDeleted()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                DataEntry entry = Helpers.DataEntry(form);
                entry.addIssueButton.PerformClick();
                Helpers.TypeInCell(entry.issuesTable, "Price");
                // Resolutions belong to the selected issue, so the add button stays disabled until
                // an issue cell is selected.
                Assert.False(entry.addResolutionButton.Enabled);
                entry.issuesTable.TableModel.Selections.SelectCell(0, 0);

                entry.addResolutionButton.PerformClick();
                entry.addResolutionButton.PerformClick();
                Assert.Equal("New Resolution", entry.resolutionsTable.TableModel.Rows[1].Cells[0].Text);
                // The second resolution is renamed by opening its editor explicitly, because
                // TypeInCell expects exactly one text box editor on the table.
                entry.resolutionsTable.EditCell(1, 0);
                Helpers.TypeInCell(entry.resolutionsTable, "High");

                Issue issue = form.NegotiationControl.Negotiation.Issues[0];
                Assert.Equal(new[] { "New Resolution", "High" }, issue.Resolutions.Select(r => r.ToString()));
                Assert.True(entry.compareResolutionsButton.Enabled);

                entry.resolutionsTable.TableModel.Selections.SelectCell(0, 0);
                entry.deleteResolutionButton.PerformClick();
                Assert.Equal(new[] { "High" }, issue.Resolutions.Select(r => r.ToString()));
                Assert.Equal(1, entry.resolutionsTable.TableModel.Rows.Count);
                // Only one resolution is left, and with nothing to compare it against, comparing
                // is disabled again.
                Assert.False(entry.compareResolutionsButton.Enabled);
            }
        }

        [Fact]
        public void DraggingInAPartysColumnSetsTheIssuesImportance()
        {
            using (Form1 form = Helpers.ShowForm())
            {
                DataEntry entry = Helpers.DataEntry(form);
                entry.addIssueButton.PerformClick();
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                Issue issue = negotiation.Issues[0];
                // X positions are measured from the left edge of column 1, Party A's column, which
                // starts after the name column; y stays fixed, so only x moves the value.
                int left = entry.issuesTable.ColumnModel.Columns[0].Width;
                int width = entry.issuesTable.ColumnModel.Columns[1].Width;
                int y = 30;

                // The button goes down at +10, the pointer drags to +40 and the button is released
                // there; the move to +100 after release must not change the value.
                Helpers.Mouse(entry.issuesTable, "OnMouseDown", left + 10, y);
                Helpers.Mouse(entry.issuesTable, "OnMouseMove", left + 40, y);
                Helpers.Mouse(entry.issuesTable, "OnMouseUp", left + 40, y);
                Helpers.Mouse(entry.issuesTable, "OnMouseMove", left + 100, y);

                // The value is the pointer's offset divided by the column width minus 2, so for a
                // 102 pixel column the drag gives 40 / 100 = 0.4.
                Assert.Equal(40.0 / (width - 2), issue.value(negotiation.Parties[0]), 6);
                // Only the dragged party's importance changes; Party B keeps its default of .5.
                Assert.Equal(0.5, issue.value(negotiation.Parties[1]));
                Assert.Equal(issue.value(negotiation.Parties[0]), entry.issuesTable.TableModel.Rows[0].Cells[1].Data);
            }
        }

        [Fact]
        public void ANegotiationSavedAndOpenedAgainIsTheSameAndStillAnalysable()
        {
            // A unique temporary path keeps runs apart, and the finally block deletes it even when
            // an assertion fails.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".parley");
            try
            {
                using (Form1 form = Helpers.ShowForm())
                {
                    // Fill adds Price and Delivery, each with three resolutions valued by both
                    // parties.
                    Negotiation negotiation = Helpers.Fill(form.NegotiationControl.Negotiation);
                    negotiation.Parties[1].Name = "Seller";
                    negotiation.Issues[1].setValue(negotiation.Parties[0], .25);
                    Proposal proposal = new Proposal();
                    proposal.Party = negotiation.Parties[1];
                    proposal.DateTime = new DateTime(2026, 3, 4);
                    proposal.Package = new Package();
                    proposal.Package.setResolution(negotiation.Issues[0].Resolutions[2]);
                    negotiation.addProposal(proposal);
                    form.saveNegotiation(file);
                    // Saving clears Dirty, so the reopened negotiation can be compared in the same
                    // clean state.
                    Assert.False(negotiation.Dirty);
                }

                // A fresh process numbers its packages from 0 again.
                typeof(Package).GetField("instances", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
                // The file is opened through the constructor that takes a path, the same way the
                // application starts with a file.
                using (Form1 form = Helpers.ShowForm(new Form1(file)))
                {
                    Negotiation negotiation = form.NegotiationControl.Negotiation;
                    Assert.Contains(Path.GetFileName(file), form.Text);
                    Assert.False(negotiation.Dirty);
                    Assert.Equal("Seller", Helpers.DataEntry(form).namePartyBTextBox.Text);
                    Assert.Equal(new[] { "Price", "Delivery" }, negotiation.Issues.Select(i => i.Name));
                    Assert.Equal(.25, negotiation.Issues[1].value(negotiation.Parties[0]));
                    // The .8 is the value Fill gave Price 2 for the second party, so resolution
                    // values come back from the file unchanged.
                    Assert.Equal(.8, negotiation.Issues[0].Resolutions[2].value(negotiation.Parties[1]));
                    Proposal proposal = negotiation.Proposals.Single();
                    Assert.Same(negotiation.Parties[1], proposal.Party);
                    // The proposal's package finds its resolution by looking up the loaded Issue
                    // object, which shows that the references were rebuilt when the file was read.
                    Assert.Equal("Price 2", proposal.Package.Resolutions[negotiation.Issues[0]].ToString());
                    // Because the counter was reset, the loaded package took its number first, and
                    // a package created afterwards hashes above it.
                    Assert.True(new Package().GetHashCode() > proposal.Package.GetHashCode());
                    Assert.Equal(1, Helpers.Find<AnalysisView>(form).proposalsTable.TableModel.Rows.Count);

                    Helpers.ShowAnalysis(form);
                    form.NegotiationControl.RecalculationOverlay.startAnalysisButton.PerformClick();
                    // Starting the analysis removes the overlay; changing a resolution value
                    // afterwards sets NeedsRecalculation and brings the overlay back.
                    Assert.Null(form.NegotiationControl.RecalculationOverlay);
                    negotiation.Issues[0].Resolutions[0].setValue(negotiation.Parties[0], .3);
                    Assert.True(negotiation.NeedsRecalculation);
                    Assert.NotNull(form.NegotiationControl.RecalculationOverlay);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
