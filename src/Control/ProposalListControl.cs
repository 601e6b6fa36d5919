/*
 * Keeps an XPTable grid in step with a negotiation's proposals, one row per proposal showing each
 * party's score, the proposing party and the date. Rows are added and removed only in answer to
 * the negotiation's proposal events, so deleting goes through the negotiation rather than the
 * table. Each row's Tag holds its Proposal, which is how removal, selection and rescoring get from
 * a row back to the model. Party renames retitle the two score columns, and reanalysis rewrites
 * every score cell in place.
 */
using System;
using System.Collections.Generic;
using Parley.Model;
using System.Windows.Forms;
using Parley.View;
using XPTable.Models;
using XPTable.Renderers;

namespace Parley.Control {
    public class ProposalListControl {

        private XPTable.Models.Table proposalsTable;
        private NegotiationControl negotiationControl;
        private Button deleteProposalButton;

        private Proposal selectedProposal;
        public delegate void proposalSelected(Proposal proposal);
        public proposalSelected OnProposalSelected;

        public ProposalListControl(NegotiationControl negCon,
                                   XPTable.Models.Table proposalsTable,
                                   Button proposalDeleteButton) {

            // add delegates
            this.negotiationControl = negCon;
            // Subscribed before the existing proposals are loaded at the end of the constructor,
            // so both proposals that already exist and ones added later get a row.
            this.negotiationControl.Negotiation.OnProposalAdded += proposalWasAdded;
            this.negotiationControl.Negotiation.OnProposalRemoved += proposalWasRemoved;

            this.proposalsTable = proposalsTable;
            this.proposalsTable.HeaderRenderer = new GradientHeaderRenderer();
            // Columns 0 and 1 hold the scores for Parties[0] and Parties[1], and their headers
            // show those parties' names.
            proposalsTable.ColumnModel.Columns[0].Text = negotiationControl.Negotiation.Parties[0].ToString();
            proposalsTable.ColumnModel.Columns[1].Text = negotiationControl.Negotiation.Parties[1].ToString();

            negotiationControl.Negotiation.Parties[0].OnNameChanged += partyNameChanged;
            negotiationControl.Negotiation.Parties[1].OnNameChanged += partyNameChanged;

            // set dateTime column type
            proposalsTable.ColumnModel.Columns[3].Format = XPTable.Models.DateTimeColumn.ShortDateFormat;

            this.deleteProposalButton = proposalDeleteButton;

            // add event listeners
            this.proposalsTable.SelectionChanged += proposalWasSelected;
            this.deleteProposalButton.Click += proposalDeleteButton_Click;
            this.negotiationControl.OnReanalysed += valuesChanged;

            foreach (Proposal proposal in this.negotiationControl.Negotiation.Proposals) {
                proposalWasAdded(proposal);
            }
        }

        public void partyNameChanged(Party party) {
            proposalsTable.ColumnModel.Columns[0].Text = negotiationControl.Negotiation.Parties[0].ToString();
            proposalsTable.ColumnModel.Columns[1].Text = negotiationControl.Negotiation.Parties[1].ToString();
        }

        private void proposalDeleteButton_Click(Object sender, EventArgs e) {
            // Does nothing without a selection; the row itself disappears only when the
            // negotiation raises OnProposalRemoved.
            if (this.selectedProposal!=null) negotiationControl.Negotiation.removeProposal(this.selectedProposal);
        }

        private void proposalWasRemoved(Proposal proposal) {
            foreach (Row row in proposalsTable.TableModel.Rows) {
                // Rows are matched by reference to the Proposal in their Tag. The method returns
                // straight after removing, so the loop does not continue over the changed row
                // collection. A proposal with no row is ignored.
                if (row.Tag == proposal) {
                    proposalsTable.TableModel.Rows.Remove(row);
                    return;
                }
            }
        }

        private void proposalWasSelected(Object sender, EventArgs e) {
            // Exactly one selected row enables deletion and raises OnProposalSelected; no
            // selection or several rows disable the button and clear the selection.
            if (proposalsTable.TableModel.Selections.SelectedItems.Length == 1) {

                this.selectedProposal = (Proposal)(proposalsTable.TableModel.Selections.SelectedItems[0].Tag);
                this.deleteProposalButton.Enabled = true;

                if (this.OnProposalSelected != null) {
                    this.OnProposalSelected(this.selectedProposal);
                }

            } else {
                this.deleteProposalButton.Enabled = false;
                this.selectedProposal = null;
            }
        }


        public void valuesChanged() {
            foreach (Row row in proposalsTable.TableModel.Rows) {
                Proposal proposal = (Proposal)row.Tag;
                // Scores are scaled to whole percentages by truncation, e.g. 0.756 becomes 75.
                row.Cells[0].Data = (int)(proposal.Package.scoreForDisplay(negotiationControl.Negotiation.Parties[0]) * 100);
                row.Cells[1].Data = (int)(proposal.Package.scoreForDisplay(negotiationControl.Negotiation.Parties[1]) * 100);
            }
        }

        private void proposalWasAdded(Proposal proposal) {
            Row row = new Row();
            row.Tag = proposal;
            Cell scoreCellOne = new Cell((int)(proposal.Package.scoreForDisplay(negotiationControl.Negotiation.Parties[0]) * 100));
            Cell scoreCellTwo = new Cell((int)(proposal.Package.scoreForDisplay(negotiationControl.Negotiation.Parties[1]) * 100));

            Cell nameCell;
            Cell dateCell;

            if (proposal.Party != null) {
                nameCell = new Cell(proposal.Party.ToString());
                nameCell.Tag = proposal.Party;

            } else {
                nameCell = new Cell("");
            }

            // If parsing fails, TryParse leaves DateTime.MinValue in noDateTime; proposals dated
            // at or before this threshold get an empty date cell.
            DateTime noDateTime;
            DateTime.TryParse("1612-4-3", out noDateTime);

            if (proposal.DateTime > noDateTime) {

                dateCell = new Cell(proposal.DateTime);

            } else {

                dateCell = new Cell("");
            }


            // Cell order must match the column layout: two scores, the party name, then the date
            // column formatted as a short date.
            row.Cells.Add(scoreCellOne);
            row.Cells.Add(scoreCellTwo);
            row.Cells.Add(nameCell);
            row.Cells.Add(dateCell);

            proposalsTable.TableModel.Rows.Add(row);
        }
    }
}
