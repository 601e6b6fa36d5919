/*
 * Shows one proposal as an editable form: a date picker, a party chooser and an Add Resolution
 * button on top, then one row per issue with a combo box of that issue's resolutions. Setting
 * Negotiation builds these controls and must come before setting Proposal, which only fills them
 * from the proposal's package, date and party. Choosing a resolution does not edit the shown
 * proposal; instead it builds a new Proposal from every current selection and passes it out
 * through OnProposalChange. Date and party choices are written straight onto the current proposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Parley.Model;
using System.Drawing;

namespace Parley.View {
    public class PackageDetailsView: UserControl {

        public PackageDetailsView() {
            // The layout panel starts at the control's size and, anchored on all sides, grows with
            // it; new controls go into new rows of two columns.
            this.tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.AutoScroll = true;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Height = this.Height;
            tableLayoutPanel.Width = this.Width;
            tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom);
            this.Controls.Add(tableLayoutPanel);
        }


        private void updateWithCurrentPackage() {
            // Only resolutionChange checks this flag, so filling the issue boxes here does not
            // build and announce a new proposal for each box that is set; the date and party
            // handlers still run.
            suspendDelegates();
            // Issues the package has no resolution for are shown with none.
            foreach (ComboBox comboBox in this.comboBoxesForIssues.Values) {
                comboBox.SelectedItem = null;
            }
            // Each resolution is looked up by its issue, which must have a combo box from
            // setNegotiation, or the dictionary lookup throws.
            foreach (Resolution resolution in this.Proposal.Package.Resolutions.Values) {
                this.comboBoxesForIssues[resolution.Issue].SelectedItem = resolution;
            }

            // DateTime.MinValue means the proposal has no date, and it is shown as an empty
            // picker.
            if (this.proposal.DateTime != DateTime.MinValue) {
                this.datePicker.Value = this.proposal.DateTime;
            } else {
                this.datePicker.Value = null;
            }

            if (this.proposal.Party != null) {
                this.partiesComboBox.SelectedItem = this.proposal.Party;
            } else {
                this.partiesComboBox.SelectedItem = null;
            }

            resumeDelegates();
        }

        private TableLayoutPanel tableLayoutPanel;
        private Proposal proposal;
        private Negotiation negotiation;
        Dictionary<Issue, ComboBox> comboBoxesForIssues;
        ComboBox partiesComboBox;
        NullableDateTimePicker datePicker;

        public Proposal Proposal {
            get { return proposal; }
            set {
                proposal = value;
                updateWithCurrentPackage();
            }
        }

        public Negotiation Negotiation {
            get { return negotiation; }
            set { setNegotiation(value); }
        }

        private void setNegotiation(Negotiation negotiation) {
            this.negotiation = negotiation;
            // Everything built for an earlier negotiation is discarded and rebuilt, including the
            // map from issue to combo box.
            tableLayoutPanel.Controls.Clear();
            negotiation.Parties[0].OnNameChanged += partyNameChanged;
            negotiation.Parties[1].OnNameChanged += partyNameChanged;

            comboBoxesForIssues = new Dictionary<Issue, ComboBox>();

            Panel panel = new Panel();
            panel.Anchor = AnchorStyles.Right;
            panel.AutoSize = true;

            Label label = new Label();
            label.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Bold);
            label.Location = new Point(0, 5);
            label.Text = "Date";
            label.AutoSize = true;
            panel.Controls.Add(label);

            datePicker = new NullableDateTimePicker();
            // Each control is placed 4 pixels right of the previous one and slightly higher than
            // its label so the text lines up.
            datePicker.Location = new System.Drawing.Point(4 + label.Right, label.Location.Y - 1);
            datePicker.ValueChanged += dateChanged;
            panel.Controls.Add(datePicker);

            tableLayoutPanel.Controls.Add(panel);
            //panels to which AnchorStyles.Right is attached are set like this, because for anchor right to work the panels needs to be docked in place
            // and that only works inside table layout panel if the other option, the datePicker in this case, is in a different panel

            label = new Label();
            label.Location = new System.Drawing.Point(4 + datePicker.Right, 5);
            label.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Bold);
            label.Text = "Associated with Party";
            label.AutoSize = true;
            panel.Controls.Add(label);
            

            partiesComboBox = new ComboBox();
            partiesComboBox.Location = new System.Drawing.Point(4 + label.Right, label.Location.Y - 1);
            partiesComboBox.SelectedValueChanged += partyChanged;
            foreach (Party party in negotiation.Parties) {
                partiesComboBox.Items.Add(party);
            }
            panel.Controls.Add(partiesComboBox);

            // The button is added to the layout panel and then to the panel, which makes the panel
            // its parent, since a control has only one parent.
            Button button = new Button();
            button.Text="Add Resolution";
            tableLayoutPanel.Controls.Add(button);
            button.Click+=addProposalButton_Click;
            panel.Controls.Add(button);
            
            tableLayoutPanel.Controls.Add(panel);
            // The header panel spans both columns of the layout.
            tableLayoutPanel.SetColumnSpan(panel, 2);

            // Each issue gets its own right-anchored panel holding a fixed-width, right-aligned
            // label trimmed with an ellipsis and a combo box tagged with the issue.
            foreach (Issue issue in negotiation.Issues) {
                issue.OnResolutionRemoved += resolutionRemoved;

                panel = new Panel();
                panel.Anchor = AnchorStyles.Right;
                panel.AutoSize = true;

                label = new Label();
                label.AutoEllipsis = true;
                label.Width = 180;
                label.TextAlign = ContentAlignment.TopRight;
                label.Tag = issue;
                label.Font = new System.Drawing.Font(FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Bold);
                label.Location = new System.Drawing.Point(0, 3);
                label.Text = issue.ToString();

                panel.Controls.Add(label);

                ComboBox comboBox = new ComboBox();
                comboBox.Location = new System.Drawing.Point(4 + label.Right, label.Location.Y - 3);
                comboBox.Tag = issue;
                comboBox.SelectedValueChanged += resolutionChange;

                foreach (Resolution resolution in issue.Resolutions) {
                    comboBox.Items.Add(resolution);
                }

                panel.Controls.Add(comboBox);
                // This map from issue to combo box is what updateWithCurrentPackage,
                // resolutionRemoved and resolutionChange use to find an issue's box.
                comboBoxesForIssues[issue] = comboBox;

                tableLayoutPanel.Controls.Add(panel);

            }
            this.Invalidate();
        }

        public delegate void addProposalButtonClicked(Object sender, EventArgs e);
        public addProposalButtonClicked OnAddProposalButtonClicked;
        public delegate void proposalChange(Proposal newProposal);
        public proposalChange OnProposalChange;

        public void addProposalButton_Click(Object sender, EventArgs e) {
            if(this.OnAddProposalButtonClicked!=null) OnAddProposalButtonClicked(sender, e);
        }

        private void partyNameChanged(Party party) {
            // The list is refilled so the entries show the renamed party, and the shown proposal's
            // party is chosen again.
            partiesComboBox.Items.Clear();
            foreach (Party p in negotiation.Parties) {
                partiesComboBox.Items.Add(p);
            }
            if (proposal != null) partiesComboBox.SelectedItem = proposal.Party;
        }

        private void partyChanged(Object sender, EventArgs e) {
            ComboBox comboBox = (ComboBox)sender;
            // A cleared box sets the proposal's party to null.
            proposal.Party = (Party)comboBox.SelectedItem;
        }

        private void dateChanged(Object sender, EventArgs e) {
            NullableDateTimePicker picker = (NullableDateTimePicker)sender;
            // An emptied picker leaves the proposal's previous date in place.
            if (picker.Value != null) proposal.DateTime = (DateTime)picker.Value;
        }

        private void resolutionRemoved(Resolution resolution) {
            // Resolutions of issues that have no box here are ignored.
            if (comboBoxesForIssues.ContainsKey(resolution.Issue)) {
                comboBoxesForIssues[resolution.Issue].Items.Remove(resolution );
            }
        }

        private bool delegatesSuspended = false;
        private void suspendDelegates() {
            delegatesSuspended = true;
        }

        private void resumeDelegates() {
            delegatesSuspended = false;
        }

        private void resolutionChange(Object sender, EventArgs e) {
            if (delegatesSuspended) return;

            Package package = new Package();

            // Issues whose box has no selection are left out of the new package.
            foreach (ComboBox comboBox in comboBoxesForIssues.Values) {
                if (comboBox.SelectedItem != null)
                    package.setResolution((Resolution)comboBox.SelectedItem);
            }

            // The new proposal takes the picker's date and the chosen party where set, otherwise
            // the Proposal defaults. It replaces the shown proposal without going through
            // updateWithCurrentPackage.
            Proposal newProposal = new Proposal();

            if (datePicker.Value!=null)
                newProposal.DateTime=(DateTime)datePicker.Value;

            if(partiesComboBox.SelectedItem != null)
                newProposal.Party=(Party)partiesComboBox.SelectedItem;
            
            newProposal.Package = package;
            proposal = newProposal;

            if (this.OnProposalChange != null)
                this.OnProposalChange(this.proposal);

        }

    }
}
