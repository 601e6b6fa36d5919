/*
 * A package series for proposals that also joins them with a line. Proposals sit in a
 * SortedDictionary, so the line runs through the rectangles' top-left corners in Proposal's own
 * sort order. Each add and each remove rebuilds every rectangle and then the line's points, which
 * keeps the point array the same length and order as the proposals. Drawing and the nearest-point
 * search read only this proposal map, not the inherited package map.
 */
using System.Collections.Generic;
using System.Drawing;
using Parley.Model;
namespace Parley.View
{
    class ProposalSeries : PackageSeries
    {
        private Party party;
        public Party Party
        {
            get { return this.party; }
            set { this.party = value; }
        }

        private Pen linePen;
        public Pen LinePen
        {
            get { return this.linePen; }
            set { this.linePen = value; }
        }

        private Point[] line;
        /// <summary>
        /// Sorted by Proposal's comparison, which fixes the order in which the line visits the
        /// points.
        /// </summary>
        private SortedDictionary<Proposal, Rectangle> proposals;

        public ProposalSeries()
        {
            this.proposals = new SortedDictionary<Proposal, Rectangle>();
        }

        protected override void drawItems(System.Windows.Forms.PaintEventArgs e)
        {
            foreach (Rectangle r in this.proposals.Values)
            {
                e.Graphics.DrawRectangle(this.pointPen, r);
            }
            // DrawLines needs at least two points, and linePen is optional, so the line is skipped
            // for a single proposal or when no pen is set.
            if (this.proposals.Count > 1 && this.linePen != null)
            {
                e.Graphics.DrawLines(this.linePen, this.line);
            }
        }

        public void addProposals(List<Proposal> proposalList)
        {
            foreach (Proposal p in proposalList)
            {
                this.addProposal(p);
            }
        }

        public void removeProposal(Proposal proposal)
        {
            if (this.proposals.ContainsKey(proposal))
            {
                this.proposals.Remove(proposal);
            }
            // The rectangles and the line are rebuilt even when the proposal was not present.
            this.recalculateRectangles();
        }

        public void addProposal(Proposal proposal)
        {
            if (!this.proposals.ContainsKey(proposal))
            {
                if (proposal.Package.score(this.graph.XParty) > this.graph.HighestValue)
                { this.graph.HighestValue = proposal.Package.score(this.graph.XParty); }
                if (proposal.Package.score(this.graph.YParty) > this.graph.HighestValue)
                { this.graph.HighestValue = proposal.Package.score(this.graph.YParty); }
                this.proposals.Add(proposal, this.rectForPackage(proposal.Package));
                // All rectangles are recalculated, not just the new one, and the line is rebuilt
                // with them.
                this.recalculateRectangles();
            }
        }

        ///<summary>
        ///Calculate the distance to the closest Package or Proposal
        ///</summary>
        public override float distanceToClosestPackage(Point p)
        {
            if (this.proposals.Count == 0)
            { return 9999f; }
            // The nearest proposal is a key of the same map, so its rectangle is read directly;
            // 9999 again means empty.
            return distance(p, this.proposals[this.findClosestProposal(p)].Location);
        }

        public override void recalculateRectangles()
        {
            SortedDictionary<Proposal, Rectangle> results = new SortedDictionary<Proposal, Rectangle>();
            foreach (Proposal p in this.proposals.Keys)
            {
                results[p] = this.rectForPackage(p.Package);
            }
            this.proposals = results;
            this.recalculateLines();
        }

        private void recalculateLines()
        {
            // One point per proposal, filled in the dictionary's sorted order.
            this.line = new Point[this.proposals.Count];
            int i = 0;
            foreach (Proposal p in this.proposals.Keys)
            {
                this.line[i] = this.proposals[p].Location;
                i++;
            }
        }

        public override Proposal findClosestProposal(Point p)
        {
            if (this.proposals.Count == 0)
            { return null; }

            float distance = 9999f;
            Proposal closest = null;

            // The same strict less-than scan as in PackageSeries, but the proposal is returned as
            // it is rather than wrapped.
            foreach (Proposal proposal in this.proposals.Keys)
            {
                if (this.distance(p, this.proposals[proposal].Location) < distance)
                {
                    closest = proposal;
                    distance = this.distance(p, this.proposals[proposal].Location);
                }
            }
            return closest;
        }
    }
}
