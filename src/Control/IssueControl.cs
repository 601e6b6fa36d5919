/*
 * Keeps an XPTable table in step with a negotiation's issues: one row per issue, tagged with that
 * Issue, holding a name cell and one value cell per party, each value cell tagged with its Party.
 * Negotiation events add and remove rows, and issue value events rewrite the matching party cell.
 * In the other direction, table edits rename the issue and selection changes set selectedIssue and
 * fire OnIssueSelected. The constructor reads Parties[0], Parties[1] and table columns 0 to 2, and
 * subscribes to negotiation events before replaying issues that already exist. The compare button
 * is enabled once more than one issue exists and disabled when fewer than two remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XPTable.Models;
using Parley.Model;
using Parley.View;
using XPTable.Renderers;
using XPTable.Editors;
using XPTable.Events;

namespace Parley.Control
{
    /**
     * Manages the table of Issues together with the buttons to add, delete
     * and compare Issues.
     */
    public class IssueControl
    {
        /// <summary>
        /// Supplies the Negotiation whose two parties and issue list this table mirrors.
        /// </summary>
        private NegotiationControl negotiationControl;
        /// <summary>
        /// Issue of the single selected row, or null when no row or several rows are selected; the
        /// delete button removes this issue.
        /// </summary>
        private Issue selectedIssue;
        /* controls */
        private Button addIssueButton, deleteIssueButton, compareIssuesButton;
        private Table issueTable;

        /**
         * Delegator: Issue
         * 
         * Is called from the IssueControl whenever the selected Issue changes.
         */
        public delegate void issueSelected(Issue issue);
        /// <summary>
        /// Listeners also receive null whenever the selection is not exactly one row.
        /// </summary>
        public issueSelected OnIssueSelected;
        public XPTable.Models.Table IssueTable
        {
            get { return issueTable; }
            set { issueTable = value; }
        }
        /**
         * Sets up the issue table with its renderers and editor, wires the add,
         * delete and compare buttons, and registers with the negotiation and
         * its parties for changes.
         * 
         * @param table the table showing the Issues.
         */
        public IssueControl(NegotiationControl negCon, Table issueTable, Button addIssueButton, Button deleteIssueButton, Button compareIssuesButton)
        {
            negotiationControl = negCon;
            this.issueTable = issueTable;
            issueTable.HeaderRenderer = new GradientHeaderRenderer();
            this.compareIssuesButton = compareIssuesButton;
            this.compareIssuesButton.Enabled = false;
            this.compareIssuesButton.Click += new EventHandler(compareIssuesButton_Click);

            this.addIssueButton = addIssueButton;
            this.deleteIssueButton = deleteIssueButton;
            deleteIssueButton.Enabled = false;
            addIssueButton.Click += new EventHandler(addIssueButton_Click);
            deleteIssueButton.Click += new EventHandler(deleteIssueButton_Click);
            this.setOptionsEnabled(false);

            // Column 1 belongs to the first party and column 2 to the second; issueWasAdded adds
            // the cells in the same order.
            RatingCellRenderer partyOnePriorityRenderer = new RatingCellRenderer(negotiationControl.Negotiation.Parties[0]);
            RatingCellRenderer partyTwoPriorityRenderer = new RatingCellRenderer(negotiationControl.Negotiation.Parties[1]);

            issueTable.ColumnModel.Columns[1].Renderer = partyOnePriorityRenderer;
            issueTable.ColumnModel.Columns[2].Renderer = partyTwoPriorityRenderer;

            this.IssueTable.ColumnModel.Columns[0].Editor = new TextCellEditor();
            // tableWasEdited reads the text box of a TextCellEditor, which is the editor given to
            // the name column.
            this.IssueTable.EditingStopped += new CellEditEventHandler(this.tableWasEdited);

            // Headers use each party's ToString; partyNameChanged rebuilds both when a name
            // changes.
            issueTable.ColumnModel.Columns[1].Text = "Importance to " + negotiationControl.Negotiation.Parties[0];
            issueTable.ColumnModel.Columns[2].Text = "Importance to " + negotiationControl.Negotiation.Parties[1];

            issueTable.SelectionChanged += new SelectionEventHandler(issueWasSelected);

            // Register to the negotiation for notification of issues being added and removed.
            negotiationControl.Negotiation.OnIssueAdded += new Negotiation.issueAdded(issueWasAdded);
            negotiationControl.Negotiation.OnIssueRemoved += new Negotiation.issueRemoved(issueWasRemoved);
            // Issues added before this instance becomes available to listen to issue additions.
            foreach (Issue issue in negotiationControl.Negotiation.Issues)
            {
                // Replayed issues take the same path as new ones, so each also gets a value-change
                // subscription and an EditCell call on its name cell.
                issueWasAdded(issue);
            }
            if (issueTable.TableModel.Rows.Count > 0)
            {
                // Preselects the first row's name cell; on an empty negotiation nothing is
                // selected.
                issueTable.TableModel.Selections.SelectCell(0, 0);
            }

            // Register with the parties for notifications when they change names.
            this.negotiationControl.Negotiation.Parties[0].OnNameChanged += new Party.nameChanged(partyNameChanged);
            // Both parties share one handler, which rebuilds both headers, so it does not matter
            // which party fired.
            this.negotiationControl.Negotiation.Parties[1].OnNameChanged += new Party.nameChanged(partyNameChanged);
        }

        private void tableWasEdited(object sender, CellEditEventArgs e)
        {
            // The sender is the edited cell; its Row.Tag holds the Issue stored by issueWasAdded.
            XPTable.Models.Cell textCell = (Cell)sender;
            XPTable.Editors.TextCellEditor editor = e.Editor as XPTable.Editors.TextCellEditor;

            // A cancelled edit leaves the issue's name unchanged.
            if (!e.Cancel)
            {
                Issue issue = (Issue)textCell.Row.Tag;
                issue.Name = editor.TextBox.Text;
            }
        }

        /// <summary>
        /// Ignores the party argument and rebuilds both headers from the current names.
        /// </summary>
        public void partyNameChanged(Party party)
        {
            issueTable.ColumnModel.Columns[1].Text = "Importance to " + negotiationControl.Negotiation.Parties[0].ToString();
            issueTable.ColumnModel.Columns[2].Text = "Importance to " + negotiationControl.Negotiation.Parties[1].ToString();
        }

        private void setOptionsEnabled(bool enable)
        {
        }

        public void addIssueButton_Click(object sender, EventArgs e)
        {
            // Only adds the issue to the model; the row is created by issueWasAdded through
            // OnIssueAdded, which also opens the placeholder name for editing.
            Issue newIssue = new Issue(negotiationControl.Negotiation);
            newIssue.Name = "new Issue";
            negotiationControl.Negotiation.addIssue(newIssue);
        }

        public void compareIssuesButton_Click(object sender, EventArgs e)
        {
            // The view gets the negotiation control before compareIssues runs.
            Comparisons c = new Comparisons();
            c.NegotiationControl = this.negotiationControl;
            c.compareIssues();
        }

        public void deleteIssueButton_Click(object sender, EventArgs e)
        {
            // The row is removed by issueWasRemoved through OnIssueRemoved, not here.
            this.negotiationControl.Negotiation.removeIssue(selectedIssue);
        }

        private void issueWasSelected(object sender, EventArgs e)
        {
            // For example, with two rows selected the delete button is disabled and listeners
            // receive null.
            if (issueTable.TableModel.Selections.SelectedItems.Length == 1)
            {
                selectedIssue = (Issue)issueTable.TableModel.Selections.SelectedItems[0].Tag;
                deleteIssueButton.Enabled = true;
                this.updateForNewSelectedIssue();
            }
            else
            {
                deleteIssueButton.Enabled = false;
                selectedIssue = null;
                this.updateForNewSelectedIssue();
            }
        }

        private void updateForNewSelectedIssue()
        {
            // Check for Null issue.
            if (selectedIssue != null)
            {
                // Register with the issue for property changes, so we can update the priority column accordingly.
                selectedIssue.OnComparablePropertiesChanged -= new Comparable.comparablePropertiesChanged(this.issuePropertiesWereChanged);
                // Removing the handler before adding it keeps one subscription on an issue that is
                // selected again. Issues selected earlier keep their subscriptions.
                selectedIssue.OnComparablePropertiesChanged += new Comparable.comparablePropertiesChanged(this.issuePropertiesWereChanged);
            }

            // OnIssueSelected is null until a listener registers.
            if (OnIssueSelected != null) // Notify listeners.
            {
                OnIssueSelected(selectedIssue);
            }
        }

        private void generateResolutionsCheckStateChanged(object sender, EventArgs e)
        {
        }

        private void lowerLimitTextChanged(object sender, EventArgs e)
        {
        }

        private void upperLimitTextChanged(object sender, EventArgs e)
        {
        }

        /**
         * Adds a row for the issue to the issue table and starts editing its name.
         */
        private void issueWasAdded(Issue issue)
        {
            Row issueTableRow = new Row();
            issueTableRow.Tag = issue;
            // Value changes on this issue update its party cells through issueValueWasChanged.
            issue.OnComparableValueChanged += new Comparable.comparableValueChanged(this.issueValueWasChanged);

            Cell issueNameCell = new Cell(issue.ToString());
            // Tagging each value cell with its Party lets issueValueWasChanged find the cell by
            // party rather than by column index.
            Cell priority1Cell = new Cell(issue.value(negotiationControl.Negotiation.Parties[0]));
            priority1Cell.Tag = negotiationControl.Negotiation.Parties[0];
            Cell priority2Cell = new Cell(issue.value(negotiationControl.Negotiation.Parties[1]));
            priority2Cell.Tag = negotiationControl.Negotiation.Parties[1];

            issueTableRow.Cells.Add(issueNameCell);
            issueTableRow.Cells.Add(priority1Cell);
            issueTableRow.Cells.Add(priority2Cell);

            this.issueTable.TableModel.Rows.Add(issueTableRow);
            // Opens the new name cell for in-place editing; finishing the edit triggers
            // tableWasEdited.
            issueTable.EditCell(issueTableRow.Index, 0);

            // Adding the second issue makes the count 2 and enables comparing.
            if (negotiationControl.Negotiation.Issues.Count > 1)
            {
                this.compareIssuesButton.Enabled = true;
            }
        }

        private void issueWasRemoved(Issue issue)
        {
            // The count is read when the event fires. For example, going from 2 issues to 1
            // disables comparing.
            if (this.negotiationControl.Negotiation.Issues.Count < 2)
            {
                compareIssuesButton.Enabled = false;
            }
            foreach (Row issueRow in issueTable.TableModel.Rows)
            {
                if (issueRow.Tag == issue)
                {
                    // Only the first row whose Tag is this issue is removed.
                    issueTable.TableModel.Rows.Remove(issueRow);
                    // Returning right after Remove stops the foreach from continuing over the
                    // changed row collection.
                    return;
                }
            }
        }

        /**
         * Update the priority cells of the issueTable when all Comparable values of the issues are changed, in bulk.
         */
        public void issueValuesWereChanged()
        {
            // Passes oldValue 1 and updateOther false, which issueValueWasChanged does not read.
            // Every party and issue pair is re-read from issue.value, with one table refresh per
            // updated cell.
            foreach (Party party in negotiationControl.Negotiation.Parties)
            {
                foreach (Issue issue in negotiationControl.Negotiation.Issues)
                {
                    this.issueValueWasChanged(1, party, issue, false);
                }
            }
        }

        private void issuePropertiesWereChanged(Comparable issue)
        {
            // Re-notifies listeners with the currently selected issue, whichever issue raised the
            // change.
            this.updateForNewSelectedIssue();
        }

        /**
         * Called to update the priority cells of the issueTable for a specific issue/party combination when the issue value changes.
         */
        private void issueValueWasChanged(double oldValue, Party party, Comparable issue, bool updateOther)
        {
            // Finds the row by its Issue tag, then the cell by its Party tag. The untagged name
            // cell and other issues' rows are skipped, and the method stops after the first match.
            foreach (Row issueRow in issueTable.TableModel.Rows)
            {
                if (issueRow.Tag == issue)
                {
                    foreach (Cell cell in issueRow.Cells)
                    {
                        if (cell.Tag == party)
                        {
                            cell.Data = issue.value(party);
                            issueTable.Refresh();
                            return;
                        }
                    }
                }
            }
        }
    }
}
