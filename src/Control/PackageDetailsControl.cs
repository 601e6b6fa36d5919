/*
 * Keeps an XPTable package table, a nullable date picker and a party combo box in step with one
 * Proposal, in both directions. Setting Proposal or calling showProposalDetails redraws the
 * controls from it: one row per negotiation issue, with the date and party selected. A user edit
 * to the date, the party or a resolution cell goes through proposalChanged, which builds a new
 * Proposal from the controls, raises OnProposalChange and redraws. The add button passes the
 * current proposal to the negotiation. updateWithCurrentProposal and addRowForIssue read proposal
 * and its Package directly, so a proposal has to be set before they run.
 */
using System;
using System.Collections.Generic;
using Parley.Model;
using XPTable.Editors;
using XPTable.Models;
using XPTable.Renderers;
using XPTable.Events;
using System.Windows.Forms;
using Parley.View;

namespace Parley.Control
{
    public class PackageDetailsControl
    {
        /// <summary>
        /// Supplies the Negotiation whose parties, issues and proposal list this control reads and
        /// changes.
        /// </summary>
        NegotiationControl negotiationControl;
        public delegate void proposalChange(Proposal proposal);
        /// <summary>
        /// Public delegate field invoked with the newly built proposal after each edit; it stays
        /// null until something subscribes.
        /// </summary>
        public proposalChange OnProposalChange;

        XPTable.Models.Table proposalDetailsTable;
        NullableDateTimePicker dateTimePicker;
        ComboBox associatedParty;
        Button addButton;

        private Proposal proposal;
        /// <summary>
        /// True while the controls are being set from the proposal, so their change events do not
        /// rebuild it.
        /// </summary>
        private bool updating;

        public Proposal Proposal
        {
            get { return proposal; }
            // Redraws from the assigned proposal without raising OnProposalChange, unlike an edit
            // made in the controls.
            set
            {
                proposal = value;
                updateWithCurrentProposal();
            }
        }

        public PackageDetailsControl(NegotiationControl negCon, SplitterPanel contractDetailsContainer, XPTable.Models.Table packageTable, ComboBox parties, Button add, NullableDateTimePicker dateTime)
        {
            negotiationControl = negCon;
            proposalDetailsTable = packageTable;
            dateTimePicker = dateTime;
            associatedParty = parties;
            addButton = add;



			// Only the first two parties are watched, matching the two value columns that carry
			// their names; the negotiation has to hold at least two parties.
			negotiationControl.Negotiation.Parties[0].OnNameChanged += new Party.nameChanged(partyNameChanged);
			negotiationControl.Negotiation.Parties[1].OnNameChanged += new Party.nameChanged(partyNameChanged);

            dateTimePicker.ValueChanged += new EventHandler(dateChanged);
            associatedParty.SelectedValueChanged += new EventHandler(partyChanged);
			
			initParties();
			proposalDetailsTable.HeaderRenderer = new GradientHeaderRenderer();
			
			addButton.Click += new EventHandler(addProposalButton_Click);
			
		    negotiationControl.Negotiation.OnIssueRemoved += new Negotiation.issueRemoved(issueRemoved);

            packageTable.BeginEditing += new CellEditEventHandler(proposalDetailsTable_BeginEditing);
            packageTable.EditingStopped += new CellEditEventHandler(proposalDetailsTable_EditingStopped);
        }

        /// <summary>
        /// Clearing and refilling the combo box drops its selection, which partyNameChanged then
        /// restores.
        /// </summary>
        private void initParties()
        {
			associatedParty.Items.Clear();
            foreach (Party party in negotiationControl.Negotiation.Parties)
            {
                associatedParty.Items.Add(party);
            }
			
			proposalDetailsTable.ColumnModel.Columns[2].Text = negotiationControl.Negotiation.Parties[0].ToString();
			proposalDetailsTable.ColumnModel.Columns[3].Text = negotiationControl.Negotiation.Parties[1].ToString();
        }

        private void partyChanged(object sender, EventArgs e)
        {
            proposalChanged();
        }
		
		/// <summary>
		/// Matches by display text, so the first resolution with equal text wins, and text such as
		/// an empty cell's that matches none gives null.
		/// </summary>
		private Resolution resolutionForString(Issue issue, string text)
		{
			foreach (Resolution res in issue.Resolutions)
			{
				if (res.ToString() == text)
				{
					return res;
				}
			}
			return null;
		}

        /// <summary>
        /// Rebuilds the proposal from what the controls show: each row's Tag is its Issue and cell
        /// 1 holds the chosen resolution's text.
        /// </summary>
        private void proposalChanged()
        {
            // Redrawing sets the picker and combo box, whose change events lead back here; the
            // flag stops that loop.
            if (updating) return;
            Package package = new Package();
            foreach (Row row in proposalDetailsTable.TableModel.Rows)
            {
                Resolution resolution = resolutionForString((Issue)row.Tag, row.Cells[1].Text);
     
                // Rows whose text matches no resolution are left out of the package rather than
                // stored as null.
                if(resolution != null)
                {
                    package.setResolution(resolution);
                }
            }

            // A new object is made on each edit, so a proposal already handed to listeners or to
            // the negotiation keeps its old contents.
            Proposal prop = new Proposal();
            
            // With no date picked, DateTime is left at its default, DateTime.MinValue, which
            // updateWithCurrentProposal shows as an empty picker.
            if (dateTimePicker.Value != null)
            {
                prop.DateTime = (DateTime)dateTimePicker.Value;
            }

            if (associatedParty.SelectedItem != null)
            {
                prop.Party = (Party)(associatedParty.SelectedItem);
            }

            prop.Package = package;


            proposal = prop;

            if (OnProposalChange != null)
            {
                OnProposalChange(proposal);
            }


            // Redraws so the two value columns reflect the resolutions just chosen.
            updateWithCurrentProposal();
        }

        private void dateChanged(object sender, EventArgs e)
        {
            proposalChanged();
        }
		
		void partyNameChanged(Party party)
		{
			initParties();
			// The refilled combo box has no selection, so the shown proposal's party is chosen again.
			if (proposal != null)
			{
				updateWithCurrentProposal();
			}
		}

        void proposalDetailsTable_BeginEditing(object sender, CellEditEventArgs e)
        {
            // The editor's items are cleared and refilled on each edit so the list holds only the
            // resolutions of the issue in the row being edited.
            if (e.Editor is ComboBoxCellEditor)
            {
                Issue issue = (Issue)proposalDetailsTable.TableModel.Rows[e.Row].Tag;
				
                string[] resStrings = new string[issue.Resolutions.Count];
                
                for(int i = 0; i < issue.Resolutions.Count; i++)
                {
                    resStrings[i] = issue.Resolutions[i].ToString();

                }

                ((ComboBoxCellEditor)e.Editor).Items.Clear();
                
				((ComboBoxCellEditor)e.Editor).Items.AddRange(resStrings);


            }
        }

        void proposalDetailsTable_EditingStopped(object sender, CellEditEventArgs e)
        {
            if (e.Editor is ComboBoxCellEditor)
            {
                ComboBoxCellEditor editor = (ComboBoxCellEditor)e.Editor;
                // Copies the chosen text into the cell before proposalChanged reads cell 1;
                // otherwise the rebuild would see the old text.
                e.Cell.Text = editor.Text;
                proposalChanged();
            }
        }



        private void updateWithCurrentProposal()
        {
            updating = true;
            // All rows are dropped and rebuilt in the negotiation's issue order, which also picks
            // up added or renamed issues.
            proposalDetailsTable.TableModel.Rows.Clear();
           
			
            foreach (Issue issue in negotiationControl.Negotiation.Issues)
            {
                addRowForIssue(issue);
            }

            // DateTime.MinValue marks a proposal without a date, shown as a cleared picker.
            if (proposal.DateTime != DateTime.MinValue)
            {
                dateTimePicker.Value = proposal.DateTime;
            }
            else
            {
                dateTimePicker.Value = null;
            }


            if (proposal.Party != null)
            {
                associatedParty.SelectedItem = proposal.Party;
            }
            else
            {
                associatedParty.SelectedItem = null;
            }
            updating = false;

			

            
        }




        /// <summary>
        /// Rows are rebuilt on every refresh, so each row's handlers are taken off the issue before
        /// they are added, and an issue keeps one subscription of each.
        /// </summary>
        public void addRowForIssue(Issue issue)
        {
            // Removing a delegate built from the same method and target drops an earlier
            // subscription, so repeated redraws never stack handlers.
            issue.OnResolutionRemoved -= new Issue.resolutionRemoved(resolutionWasRemoved);
            issue.OnResolutionRemoved += new Issue.resolutionRemoved(resolutionWasRemoved);
            issue.OnResolutionAdded -= new Issue.resolutionAdded(resolutionWasAdded);
            issue.OnResolutionAdded += new Issue.resolutionAdded(resolutionWasAdded);
            issue.OnComparableNameChanged -= new Comparable.comparableNameChanged(comparableNameChanged);
            issue.OnComparableNameChanged += new Comparable.comparableNameChanged(comparableNameChanged);

            // Cell order matters: proposalChanged reads index 1, and indexes 2 and 3 sit under the
            // headers set from parties 0 and 1.
            Row row = new Row();
            row.Tag = issue;
  
            Cell issueCell = new Cell(issue.ToString());
            issueCell.Editable = false;
  
            Cell resolutionCell;
            Cell issueValueA;
            Cell issueValueB;




            if (proposal.Package.Resolutions.ContainsKey(issue))
            {
                resolutionCell = new Cell(proposal.Package.Resolutions[issue].ToString());
                // Weighted values are shown as whole percentages truncated by the int cast, so
                // 0.456 shows as 45.
                issueValueA = new Cell((int)(proposal.Package.Resolutions[issue].weightedValue(negotiationControl.Negotiation.Parties[0]) * 100));
                issueValueB = new Cell((int)(proposal.Package.Resolutions[issue].weightedValue(negotiationControl.Negotiation.Parties[1]) * 100));
            }
            else
            {
                resolutionCell = new Cell();
                issueValueA = new Cell(0);
                issueValueB = new Cell(0);
            }
            // Only the resolution cell stays editable; the issue name and both value columns are
            // read-only.
            issueValueA.Editable = false;
            issueValueB.Editable = false;
            
            row.Cells.Add(issueCell);
            row.Cells.Add(resolutionCell);
            row.Cells.Add(issueValueA);
            row.Cells.Add(issueValueB);
           
            proposalDetailsTable.TableModel.Rows.Add(row);
        }

        public void comparableNameChanged(Comparable comp)
        {

        }

        public void issueRemoved(Issue issue)
        {

        }

        public void resolutionWasRemoved(Resolution resolution)
        {

        }

        public void resolutionWasAdded(Resolution resolution)
        {

        }

        public void addProposalButton_Click(object sender, EventArgs e)
        {
            // addProposal skips a proposal its list already contains, and since each edit creates
            // a new object, clicking after every edit adds a separate entry.
            negotiationControl.Negotiation.addProposal(proposal);
        }

  

        public void showProposalDetails(Proposal proposal)
        {
            this.proposal = proposal;
            updateWithCurrentProposal();
            
           
        }

        public void proposalWasChanged(Proposal proposal)
        {
            // Forwards the given proposal to listeners without storing it or redrawing.
            if (OnProposalChange != null)
            {
                OnProposalChange(proposal);
            }
        }

        
    }
}
