/*
 * Wires a loaded negotiation model to the data-entry and analysis views and coordinates analysis
 * runs. loadNegotiation restores the static counters of proposals and comparables from the loaded
 * data, colors the two parties, builds the sub-controllers from the form widgets and connects
 * their events, so a selection or edit in one panel updates others. Whenever the negotiation
 * signals that recalculation is needed, a translucent overlay is rebuilt over the analysis view.
 * Its start button runs startAnalysisButton_Click, which checks the issues and resolutions, gives
 * the efficient packages to the graph, removes the overlay and raises OnReanalysed.
 * loadNegotiation must run before any other member is used, because it sets every field.
 */
using System;
using System.Collections.Generic;
using Parley.Model;
using Parley.View;
using System.Drawing;
using System.Windows.Forms;

namespace Parley.Control
{
    public class NegotiationControl
    {
        Negotiation negotiation;

        IssueControl issueControl;
        public delegate void reanalysed();
        /// <summary>
        /// Raised only at the end of a successful analysis, after the graph has received its
        /// packages; it is skipped when nothing has subscribed.
        /// </summary>
        public reanalysed OnReanalysed;
        PackageDetailsControl packageDetailsControl;
        GraphControl graphControl;
        ResolutionControl resolutionControl;
        ProposalListControl proposalListControl;
        PartyControl partyControl;
        /// <summary>
        /// This field may be null, because it is set to null after each successful analysis and
        /// recreated on the next recalculation-needed change.
        /// </summary>
        [NonSerialized]
        RecalculationOverlay recalculationOverlay;
        AnalysisView analysisView;

        public Negotiation Negotiation
        {
            get { return negotiation; }
        }

        public IssueControl IssueControl
        {
            get { return issueControl; }
        }

        public PackageDetailsControl PackageDetailsControl
        {
            get { return packageDetailsControl; }
        }

        public GraphControl GraphControl
        {
            get { return graphControl; }
        }

        public ResolutionControl ResolutionControl
        {
            get { return resolutionControl; }
        }

        public ProposalListControl ProposalListControl
        {
            get { return proposalListControl; }
        }

        public PartyControl PartyControl
        {
            get { return partyControl; }
            set { partyControl = value; }
        }

        public RecalculationOverlay RecalculationOverlay
        {
            get { return recalculationOverlay; }
            set { recalculationOverlay = value; }
        }

        /// <summary>
        /// Each counter is restored to the highest value in the loaded data, so objects created
        /// afterwards get new numbers. For example, proposals with counters 3, 7 and 5 make the
        /// next new Proposal get 8. Issues and resolutions share one counter through Comparable, so
        /// both are scanned into a single maximum.
        /// </summary>
        public void loadNegotiation(Negotiation neg, DataEntry dataEntry, AnalysisView analysis)
        {
            // set up increments after deserialization
            int maxVal=0;
            negotiation = neg;
            foreach(Proposal p in neg.Proposals){
                if (p.Counter > maxVal)
                    maxVal = p.Counter;
            }
            Proposal.setInstances(maxVal);
            maxVal=0;
            foreach(Issue i in neg.Issues){
                if(i.Counter>maxVal)
                    maxVal=i.Counter;
                foreach(Resolution res in i.Resolutions){
                    if(res.Counter>maxVal)
                        maxVal=res.Counter;
                }
            }
            Comparable.setInstances(maxVal);



            // Parties at indexes 0 and 1 must exist, or the indexer throws.
            negotiation.Parties[0].Color = Color.Green;
            negotiation.Parties[1].Color = Color.Blue;

            analysisView = analysis;
            

            issueControl = new IssueControl(this, dataEntry.issuesTable,dataEntry.addIssueButton, dataEntry.deleteIssueButton, dataEntry.compareIssuesButton);
            partyControl = new PartyControl(this, dataEntry.namePartyATextBox, dataEntry.namePartyBTextBox);
            graphControl= new GraphControl(this,analysis.splitContainer2.Panel1);
            packageDetailsControl = new PackageDetailsControl(this,analysis.splitContainer2.Panel2,analysis.proposalDetailsTable, analysis.partiesComboBox, analysis.addButton,analysis.nullableDateTimePicker);
            proposalListControl = new ProposalListControl(this, analysis.proposalsTable, analysis.deleteProposalButton);

            // A proposal picked in the graph or in the list is shown in the details panel. A pick
            // in the list also refreshes the graph, and edits in the details panel feed back into
            // the graph.
            graphControl.OnProposalSelected += new GraphControl.proposalSelected(packageDetailsControl.showProposalDetails);

            resolutionControl = new ResolutionControl(this,dataEntry.resolutionsTable,
                dataEntry.addResolutionButton, dataEntry.deleteResolutionButton, dataEntry.compareResolutionsButton);
            issueControl.OnIssueSelected += new IssueControl.issueSelected(resolutionControl.issueWasSelected);

            packageDetailsControl.OnProposalChange += new PackageDetailsControl.proposalChange(graphControl.proposalWasChanged);

            negotiation.OnNeedsRecalculationChanged += new Negotiation.needsRecalculationChanged(recalculationNeededChanged);

            proposalListControl.OnProposalSelected += new ProposalListControl.proposalSelected(packageDetailsControl.showProposalDetails);

            proposalListControl.OnProposalSelected += new ProposalListControl.proposalSelected(graphControl.proposalWasChanged);

            // Called once directly, so the overlay covers the analysis view before any analysis
            // has run.
            recalculationNeededChanged();
        }
        /// <summary>
        /// Replaces the overlay rather than reusing it. Any existing overlay is removed from its
        /// parent and disposed. A new one is then placed at the view's origin with the view's size
        /// and anchored on all sides, so it resizes with the view. An alpha of 30 keeps it mostly
        /// transparent.
        /// </summary>
        public void recalculationNeededChanged()
        {
            if (recalculationOverlay != null)
            {
                recalculationOverlay.Parent.Controls.Remove(recalculationOverlay);
                recalculationOverlay.Dispose();
            }
            recalculationOverlay = new RecalculationOverlay(this);
            recalculationOverlay.BackColor = Color.FromArgb(30,255, 255, 255);
            recalculationOverlay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            recalculationOverlay.Size = analysisView.Size;
            recalculationOverlay.Location = new Point(0, 0);
            analysisView.Controls.Add(recalculationOverlay);
            recalculationOverlay.BringToFront();
        }

        /// <summary>
        /// Stops with a status message in two cases: there are no issues, or some issue has zero
        /// resolutions. Both cases disable the button and clear NeedsRecalculation without running
        /// analysis. Otherwise the overlay is passed to efficientPackages, and the graph gets the
        /// result only when it is non-null.
        /// </summary>
        public void startAnalysisButton_Click(object sender, EventArgs e)
        {
            if (negotiation.Issues.Count == 0)
            {
                RecalculationOverlay.startAnalysisButton.Enabled = false;
                RecalculationOverlay.statusLabel.Text = "Nothing to analyse yet. Please enter issues and resolutions first.";
                Negotiation.NeedsRecalculation = false;
            }
            else
            {
                foreach (Issue issue in negotiation.Issues)
                    if (issue.Resolutions.Count == 0)
                    {
                        RecalculationOverlay.startAnalysisButton.Enabled = false;
                        RecalculationOverlay.statusLabel.Text = "There is at least one issue without resolutions. Please make sure every issue has at least one resolution.";
                        Negotiation.NeedsRecalculation = false;
                        return;
                    }
                RecalculationOverlay.startAnalysisButton.Enabled = false;
                List<Package> packages = Negotiation.efficientPackages(recalculationOverlay);
                if (packages != null)
                {
                    graphControl.setEfficientPackages(packages);
                }
                // The overlay is detached but not disposed. Because the field becomes null, the
                // next recalculationNeededChanged skips its removal step.
                recalculationOverlay.Parent.Controls.Remove(recalculationOverlay);
                recalculationOverlay = null;
                Negotiation.NeedsRecalculation = false;

                if (OnReanalysed != null)
                {
                    OnReanalysed();
                }
            }
        }
    }
}
