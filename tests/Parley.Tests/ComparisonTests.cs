/*
 * Drives the pairwise comparison wizard against a form whose issues were typed in through the data
 * entry view, then checks the sentences the wizard shows and the weights it saves into the
 * negotiation. RunWizard hooks the test's clicks to the wizard's Shown event, so they run while
 * the wizard is open and start has not yet returned. Any exception inside those clicks is caught,
 * the wizard is closed so start can return, and the error is thrown again as the test's failure.
 * Buttons are private fields reached by name through reflection, and Page reads whichever
 * comparison page the wizard holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Parley.Model;
using Parley.View;
using Xunit;

namespace Parley.Tests
{
    public class ComparisonTests
    {
        /// <summary>
        /// Runs the modal wizard as the compare buttons do, driving it from its Shown event.
        /// </summary>
        static void RunWizard(Form1 form, Action<Comparisons> start, Action<Comparisons> drive)
        {
            Comparisons wizard = new Comparisons();
            // The wizard shares the form's NegotiationControl, so saved answers land in the same
            // negotiation the tests inspect afterwards.
            wizard.NegotiationControl = form.NegotiationControl;
            Exception failure = null;
            // Exceptions are stored rather than left to escape the event handler; the wizard is
            // closed so that start returns.
            wizard.Shown += delegate
            {
                try { drive(wizard); }
                catch (Exception e) { failure = e; wizard.Close(); }
            };
            start(wizard);
            // The original exception is kept as the inner exception so the failing assertion or
            // lookup stays visible.
            if (failure != null)
                throw new Exception("The wizard failed", failure);
        }

        static void Click(Comparisons wizard, string button)
        {
            // Field reads a non-public field by name, so a misspelt button name fails here rather
            // than clicking nothing.
            Helpers.Field<Button>(wizard, button).PerformClick();
        }

        static AHPWizardComparison Page(Comparisons wizard)
        {
            // Single throws unless exactly one comparison page is present, which checks that the
            // wizard swaps pages instead of stacking them.
            return wizard.Controls.OfType<AHPWizardComparison>().Single();
        }

        /// <summary>
        /// Each name adds a row and is typed into the cell editor that the add button opens, so the
        /// issues appear in the model in the order given.
        /// </summary>
        static Form1 FormWithIssues(params string[] names)
        {
            Form1 form = Helpers.ShowForm();
            DataEntry entry = Helpers.DataEntry(form);
            foreach (string name in names)
            {
                entry.addIssueButton.PerformClick();
                Helpers.TypeInCell(entry.issuesTable, name);
            }
            return form;
        }

        [Fact]
        public void ComparingIssuesSetsTheChosenPartysWeights()
        {
            using (Form1 form = FormWithIssues("Price", "Delivery", "Warranty"))
            {
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                DataEntry entry = Helpers.DataEntry(form);
                Assert.True(entry.compareIssuesButton.Enabled);
                string intro = null;
                List<string> sentences = new List<string>();
                RunWizard(form, w => w.compareIssues(), wizard =>
                {
                    AHPWizardIntro page = wizard.Controls.OfType<AHPWizardIntro>().Single();
                    // Three issues give three pairs, so each party's radio button reports three
                    // comparisons.
                    intro = page.firstPartyRadioButton.Text + " / " + page.secondPartyRadioButton.Text;
                    // Choosing the second party means the answers are saved as Party B's weights,
                    // while Party A keeps its defaults.
                    page.secondPartyRadioButton.Checked = true;
                    Click(wizard, "nextButton");
                    Page(wizard).comparisonTrackBar.Value = -3;
                    sentences.Add(Page(wizard).comparisonLabel.Text);
                    Click(wizard, "nextButton");
                    // The second comparison is passed over at its starting value.
                    Click(wizard, "nextButton");
                    Page(wizard).comparisonTrackBar.Value = 2;
                    sentences.Add(Page(wizard).comparisonLabel.Text);
                    Click(wizard, "saveButton");
                });

                Assert.Equal("Party A (3 comparisons) / Party B (3 comparisons)", intro);
                Assert.StartsWith("Price is more important than Delivery", sentences[0]);
                Assert.StartsWith("Warranty is weakly more important than Delivery", sentences[1]);
                Party b = negotiation.Parties[1];
                double[] weights = negotiation.Issues.Select(i => i.value(b)).ToArray();
                // The saved weights add up to 1, and the two answers rank Price and Warranty above
                // Delivery.
                Assert.Equal(1, weights.Sum(), 6);
                Assert.True(weights[0] > weights[1]);
                Assert.True(weights[2] > weights[1]);
                Assert.All(negotiation.Issues, i => Assert.Equal(.5, i.value(negotiation.Parties[0])));
                // Column 2 of the issues table shows Party B's importance, so the table picks up
                // the saved weight without any further step.
                Assert.Equal(weights[2], entry.issuesTable.TableModel.Rows[2].Cells[2].Data);
            }
        }

        [Fact]
        public void ComparingResolutionsSetsTheirValues()
        {
            using (Form1 form = FormWithIssues("Price"))
            {
                DataEntry entry = Helpers.DataEntry(form);
                // Selecting the issue's cell picks which issue the resolution buttons work on.
                entry.issuesTable.TableModel.Selections.SelectCell(0, 0);
                entry.addResolutionButton.PerformClick();
                // A single resolution has nothing to compare with, so comparing is only enabled
                // once there is a second one.
                Assert.False(entry.compareResolutionsButton.Enabled);
                entry.addResolutionButton.PerformClick();
                Assert.True(entry.compareResolutionsButton.Enabled);
                Issue issue = form.NegotiationControl.Negotiation.Issues[0];
                string sentence = null;
                RunWizard(form, w => w.compareResolutionsForIssue(issue), wizard =>
                {
                    Click(wizard, "nextButton");
                    Page(wizard).comparisonTrackBar.Value = 3;
                    sentence = Page(wizard).comparisonLabel.Text;
                    Click(wizard, "saveButton");
                });

                Assert.Contains("is better than", sentence);
                Party a = form.NegotiationControl.Negotiation.Parties[0];
                // No party was chosen on the intro page, so the values go to Party A; .2 and .8
                // put the second resolution at four times the first.
                Assert.Equal(.2, issue.Resolutions[0].value(a), 6);
                Assert.Equal(.8, issue.Resolutions[1].value(a), 6);
            }
        }

        [Fact]
        public void PreviousShowsEachAnswerAsItWasGiven()
        {
            using (Form1 form = FormWithIssues("Price", "Delivery", "Warranty"))
            {
                List<int> shown = new List<int>();
                RunWizard(form, w => w.compareIssues(), wizard =>
                {
                    Click(wizard, "nextButton");
                    Page(wizard).comparisonTrackBar.Value = -3;
                    Click(wizard, "nextButton");
                    Page(wizard).comparisonTrackBar.Value = 5;
                    Click(wizard, "nextButton");
                    // Going back twice from the third page should show the answers given on the
                    // second page and then on the first: 5 and then -3.
                    Click(wizard, "previousButton");
                    shown.Add(Page(wizard).comparisonTrackBar.Value);
                    Click(wizard, "previousButton");
                    shown.Add(Page(wizard).comparisonTrackBar.Value);
                    Click(wizard, "nextButton");
                    Click(wizard, "nextButton");
                    Click(wizard, "saveButton");
                });

                Assert.Equal(new[] { 5, -3 }, shown);
                Negotiation negotiation = form.NegotiationControl.Negotiation;
                double[] weights = negotiation.Issues.Select(i => i.value(negotiation.Parties[0])).ToArray();
                Assert.True(weights[0] > weights[1]);
                // Since the earlier answers were kept after moving back and forth, the save ranks
                // Warranty above Price and Price above Delivery for Party A.
                Assert.True(weights[2] > weights[0]);
            }
        }
    }
}
