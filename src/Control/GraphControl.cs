/*
 * Builds a Graph inside the given panel and keeps its series in step with the negotiation's
 * events: each added or removed proposal goes to the series of its party, or to a grey series when
 * it has none. The first two parties set the X and Y axes, and only their renames reach the graph.
 * setEfficientPackages replaces the efficient packages as a whole. A click on a proposal moves the
 * red marker and then raises OnProposalSelected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Parley.Model;
using Parley.View;

namespace Parley.Control
{
    /// <summary>
    /// Keeps the graph in step with the negotiation: the efficient packages in black, the shown
    /// proposal in red, and each party's proposals in the party's colour, joined by a line.
    /// </summary>
    public class GraphControl
    {
        private Graph graph;
        private PackageSeries efficientSeries;
        private PackagePoint selectedPoint;
        /// <summary>
        /// Party has no Equals override, so lookups match by instance: a proposal is drawn in its
        /// party's colour only if its Party is the same object as one in negotiation.Parties at
        /// construction.
        /// </summary>
        private Dictionary<Party, ProposalSeries> partySeries = new Dictionary<Party, ProposalSeries>();
        private ProposalSeries noPartySeries;

        public delegate void proposalSelected(Proposal proposal);
        public proposalSelected OnProposalSelected;

        public Graph Graph
        {
            get { return graph; }
        }

        public GraphControl(NegotiationControl negCon, Panel panel)
        {
            Negotiation negotiation = negCon.Negotiation;

            graph = new Graph();
            // Indexes 0 and 1 need at least two parties; any further party gets its own series but
            // no axis.
            graph.XParty = negotiation.Parties[0];
            graph.YParty = negotiation.Parties[1];
            graph.Dock = DockStyle.Fill;
            panel.Controls.Add(graph);

            efficientSeries = new PackageSeries();
            efficientSeries.Graph = graph;
            efficientSeries.PointPen = new Pen(Color.Black, 2);
            graph.addSeries(efficientSeries);

            foreach (Party party in negotiation.Parties)
            {
                ProposalSeries series = new ProposalSeries();
                series.Graph = graph;
                series.Party = party;
                series.PointPen = new Pen(party.Color, 3);
                series.LinePen = new Pen(party.Color);
                partySeries[party] = series;
                graph.addSeries(series);
            }
            // Proposals with no party get points but no line.
            noPartySeries = new ProposalSeries();
            noPartySeries.Graph = graph;
            noPartySeries.PointPen = new Pen(Color.Gray, 3);
            graph.addSeries(noPartySeries);

            selectedPoint = new PackagePoint();
            selectedPoint.Graph = graph;
            selectedPoint.PointPen = new Pen(Color.Red, 4);
            graph.addSeries(selectedPoint);

            negotiation.OnProposalAdded += new Negotiation.proposalAdded(proposalAdded);
            negotiation.OnProposalRemoved += new Negotiation.proposalRemoved(proposalRemoved);
            // Proposals already present are replayed through the same handler after subscribing,
            // so they are drawn like later ones.
            foreach (Proposal proposal in negotiation.Proposals)
            {
                proposalAdded(proposal);
            }
            negotiation.Parties[0].OnNameChanged += new Party.nameChanged(graph.partyNameChanged);
            negotiation.Parties[1].OnNameChanged += new Party.nameChanged(graph.partyNameChanged);

            graph.OnProposalClick += new Graph.proposalClick(proposalClicked);
        }

        /// <summary>
        /// Removal picks the series the same way, so it reaches the series holding the proposal
        /// only while the proposal's Party is unchanged since it was added.
        /// </summary>
        private ProposalSeries seriesFor(Proposal proposal)
        {
            if (proposal.Party != null && partySeries.ContainsKey(proposal.Party))
            {
                return partySeries[proposal.Party];
            }
            return noPartySeries;
        }

        private void proposalAdded(Proposal proposal)
        {
            seriesFor(proposal).addProposal(proposal);
            graph.Invalidate();
        }

        private void proposalRemoved(Proposal proposal)
        {
            seriesFor(proposal).removeProposal(proposal);
            graph.Invalidate();
        }

        /// <summary>
        /// Scores change with each analysis, so every series is placed again.
        /// </summary>
        public void setEfficientPackages(List<Package> packages)
        {
            efficientSeries.removePackages();
            efficientSeries.addPackages(packages);
            graph.recalculateRectangles();
        }

        public void proposalWasChanged(Proposal proposal)
        {
            selectedPoint.Package = proposal.Package;
        }

        private void proposalClicked(object sender, Proposal proposal)
        {
            // The marker moves before subscribers hear of the click; with no subscriber, only the
            // marker moves.
            proposalWasChanged(proposal);
            if (OnProposalSelected != null)
            {
                OnProposalSelected(proposal);
            }
        }
    }
}
