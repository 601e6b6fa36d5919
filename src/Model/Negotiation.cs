/*
 * Holds a negotiation's parties, issues and proposals, raises events when they change, and works
 * out the efficient packages. Dirty marks unsaved changes, and NeedsRecalculation marks computed
 * results as stale. efficientPackages normalizes each of the first two parties' issue and
 * resolution values, fills a HardcoreMatrix with one resolution-by-party table of weighted values
 * per issue, and turns each index path it returns into a Package. The class is serializable, but
 * its events are not, so reattachHandlers subscribes the model's own handlers again after loading.
 * The constructor creates two parties, which code here and in the views indexes as 0 and 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Parley.View;

namespace Parley.Model
{
    [Serializable()]
    public class Negotiation
    {
        public delegate void needsRecalculationChanged();
        [field: NonSerialized]
        public event needsRecalculationChanged OnNeedsRecalculationChanged;

        List<Proposal> proposals;
        public delegate void proposalAdded(Proposal proposal);
        [field:NonSerialized]
        public event proposalAdded OnProposalAdded;
        public delegate void proposalRemoved(Proposal proposal);
        [field: NonSerialized]
        public event proposalRemoved OnProposalRemoved;




        private HardcoreMatrix hardcoreMatrix;
        private List<Party> parties;
        private List<Issue> issues;
        public List<Issue> Issues { get { return issues; } }

        public delegate void issueAdded(Issue issue);
        [field:NonSerialized]
        public event issueAdded OnIssueAdded;
        public delegate void issueRemoved(Issue issue);
        [field: NonSerialized]
        public event issueRemoved OnIssueRemoved;
        
        private bool needsRecalculation = true;
        public bool NeedsRecalculation {
            get { return needsRecalculation; }
            set
            {
                // Raises the event only on a change from false to true; since the flag starts
                // true, nothing is raised until it has once been set false.
                if (!needsRecalculation && value != false && OnNeedsRecalculationChanged != null)
                {
                    OnNeedsRecalculationChanged();
                }

                needsRecalculation = value;
            }
        }

        private bool dirty = true;

        /// <summary>
        /// Starts true, and the setter only stores the value without raising any event.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            set
            {
                if (value != dirty)
                {
                    dirty = value;
                }
            }
        }

        public Negotiation()
        {
            // The lists are created before initParties because addParty iterates over issues.
            issues = new List<Issue>();
            parties = new List<Party>();
            proposals = new List<Proposal>();
            initParties();
        }

        private void initParties()
        {
            Party partyA = new Party();
            partyA.Name = "Party A";
            Party partyB = new Party();
            partyB.Name = "Party B";

            this.addParty(partyA);
            this.addParty(partyB);

            parties[0].Color = System.Drawing.Color.Green;
            parties[1].Color = System.Drawing.Color.Blue;


        }

        public List<Proposal> Proposals { get { return proposals; } }

        public void addProposal(Proposal proposal)
        {
            // A proposal List.Contains already finds is skipped with no event and no Dirty change.
            if (proposals.Contains(proposal))
            {
                return;
            }
            proposals.Add(proposal);
            Dirty = true;
            if (OnProposalAdded != null)
            {
                OnProposalAdded(proposal);
            }
        }

        public void removeProposal(Proposal proposal)
        {

            if (!proposals.Contains(proposal))
            {
                return;
            }
           
            // Listeners hear of the removal before Dirty is set.
            proposals.Remove(proposal);

            if (OnProposalRemoved != null)
            {
                OnProposalRemoved(proposal);
            }


            Dirty = true;

        }





        string _name;

        public string name
        {
            get { return _name; }
            set
            {
                // Marks the negotiation dirty even when the same name is assigned again.
                _name = value;
                Dirty = true;
            }
        }

        public List<Party> Parties { get { return this.parties; } }

        public void addParty(Party party)
        {
            parties.Add(party);

            // A new party is added to each existing issue so every issue carries a value for every
            // party.
            foreach (Issue issue in issues)
            {
                issue.addParty(party);
            }

            Dirty = true;
            NeedsRecalculation = true;
        }

        public void removeParty(Party party)
        {
            parties.Remove(party);
            Dirty = true;
            NeedsRecalculation = true;
        }

        public void addIssue(Issue issue)
        {
            // Subscribed so that changing an issue's value marks the efficient packages as stale.
            issue.OnComparableValueChanged += new Comparable.comparableValueChanged(issueValueChanged);
            

            

            issues.Add(issue);

            foreach (Party party in parties)
            {
                // Each existing party starts the new issue at the middle value 0.5.
                issue.setValue(party, .5);
            }

            Dirty = true;
            NeedsRecalculation = true;
            if (OnIssueAdded != null)
            {
                OnIssueAdded(issue);
            }

        }



        public List<Package> efficientPackages(RecalculationOverlay recalc)
        {
            // Returns null rather than an empty list when there are no issues.
            if (issues.Count == 0)
            {
                return null;
            }

            // The matrix is rebuilt on every call from the current values.
            initHardcoreMatrix();

            List<int[]> efficientPaths = hardcoreMatrix.efficientValues(recalc);
            List<Package> efficientPackages = new List<Package>();
            foreach (int[] path in efficientPaths)
            {
                Package package = packageForPath(path);
                package.IsEfficient = true;
                efficientPackages.Add(package);
            }
            return efficientPackages;
        }

        private Package packageForPath(int[] path)
        {
            // path[i] indexes issues[i].Resolutions, so a path needs one entry per issue, in issue
            // order.
            Package package = new Package();
            for (int i = 0; i < issues.Count; i++)
            {
                package.setResolution(issues[i].Resolutions[path[i]]);
            }

            return package;
        }


        private void initNormalizedValues(Party party)
        {
			
			// Scales values so the largest becomes 1, with 0.1 as a floor on the divisor: values
			// 0.2 and 0.5 become 0.4 and 1.0, while a lone 0.05 is divided by 0.1 and becomes 0.5.
			double highest = .1;
			foreach (Issue issue in issues)
            {
				if (issue.value(party) > highest)
				{
	                highest = issue.value(party);
				}
            }
			

            foreach (Issue issue in issues)
            {
				Console.WriteLine("old value was {0}, highest was {2}, setting to {1}", issue.value(party), 1/highest*issue.value(party), highest);
                issue.setNormalizedValue(party, 1/highest*issue.value(party));
				
				// Resolutions are normalized within their own issue the same way, against the
				// highest resolution value for that party.
				double highestInRes = .1;
				foreach (Resolution res in issue.Resolutions)
				{
					if (res.value(party) > highestInRes)
					{
						highestInRes = res.value(party);
					}
				}
				
				foreach (Resolution res in issue.Resolutions)
				{
					 Console.WriteLine("old value was {0}, highestInRes was {2}, setting to {1}", res.value(party), 1/highestInRes*res.value(party), highestInRes);
                    res.setNormalizedValue(party, 1/highestInRes*res.value(party));
				}
            }
        }

        private void initHardcoreMatrix()
        {
            // Only the first two parties are normalized, though the matrix built below has a
            // column for every party.
            initNormalizedValues(parties[0]);
            initNormalizedValues(parties[1]);


            hardcoreMatrix = new HardcoreMatrix(issues.Count);

            for (int issueIndex = 0; issueIndex < issues.Count; issueIndex++)
            {
                // One jagged table per issue: a row per resolution, a column per party, each
                // holding that resolution's weighted value for the party.
                double[][] matrix = new double[issues[issueIndex].Resolutions.Count][];

                for (int issueResultIndex = 0; issueResultIndex < issues[issueIndex].Resolutions.Count; issueResultIndex++)
                {
                    matrix[issueResultIndex] = new double[parties.Count];

                    for (int partyIndex = 0; partyIndex < parties.Count; partyIndex++)
                    {
                        matrix[issueResultIndex][partyIndex] = issues[issueIndex].Resolutions[issueResultIndex].weightedValue(parties[partyIndex]);
                    }
                }

                hardcoreMatrix.addY(matrix, issueIndex);
            }
        }

        public void issueValueChanged(double oldValue, Party party, Comparable comp, bool updateOther)
        {
            // All arguments are ignored; any value change just marks the results stale.
            NeedsRecalculation = true;
        }

        public void removeIssue(Issue issue)
        {
            issues.Remove(issue);
            issue.OnComparableValueChanged -= new Comparable.comparableValueChanged(issueValueChanged);
            // The issue's resolution is taken out of every stored proposal's package before
            // listeners hear of the removal.
            foreach(Proposal proposal in proposals)
            {
                proposal.Package.removeResolutionForIssue(issue);
            }

           
            if (OnIssueRemoved != null)
            {
                OnIssueRemoved(issue);
            }
            Dirty = true;
			NeedsRecalculation = true;
        }

        /// <summary>
        /// The model's own handlers are not serialized either, so they are attached again after
        /// loading, as addIssue and Issue.addResolution attach them.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void reattachHandlers(System.Runtime.Serialization.StreamingContext context)
        {
            foreach (Issue issue in issues)
            {
                issue.OnComparableValueChanged += new Comparable.comparableValueChanged(issueValueChanged);
                foreach (Resolution resolution in issue.Resolutions)
                {
                    // Each resolution's value changes go to its own issue's resolutionValueChanged
                    // handler.
                    resolution.OnComparableValueChanged += new Comparable.comparableValueChanged(issue.resolutionValueChanged);
                }
            }
        }
    }
}
