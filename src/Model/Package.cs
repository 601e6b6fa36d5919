/*
 * A negotiation package that holds at most one resolution per issue and scores for a party as the
 * sum of its resolutions' weighted values. Each package takes a number from a shared static
 * counter. That number alone is its hash code and its identity for Equals, so packages act as
 * dictionary keys by number rather than by content.
 */
using System;
using System.Collections.Generic;

namespace Parley.Model
{
    [Serializable]
    public class Package
    {
        protected static int instances = 0;
        private int counter;

        public Package()
        {
            Package.instances++;
            // The number is taken after the increment, so the first package is 1.
            this.counter = Package.instances;
            this.resolutions = new Dictionary<Issue,Resolution>();
        }

        /// <summary>
        /// A package read from a file keeps its number, so the packages made after it count on from
        /// there.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void countOnFromLoaded(System.Runtime.Serialization.StreamingContext context)
        {
            // For example, a counter at 3 and a loaded package numbered 7 leave the counter at 7,
            // so the next new package gets 8.
            Package.instances = Math.Max(Package.instances, this.counter);
        }

        public override int GetHashCode()
        {
            return this.counter;
        }

        public override bool Equals(object obj)
        {
            return obj.GetHashCode() == this.GetHashCode();
        }

        private bool isEfficient;
        public bool IsEfficient
        {
            get { return this.isEfficient; }
            set { this.isEfficient = value; }
        }

        public Package Copy()
        {
            // The copy gets a new number, so it is not Equal to this package, but it holds the
            // same Resolution objects under the same issues.
            Package toReturn = new Package();
            foreach (Resolution res in this.resolutions.Values)
            {
                toReturn.setResolution(res);
            }
            return toReturn;
        }

        private Dictionary<Issue, Resolution> resolutions;
        public Dictionary<Issue, Resolution> Resolutions
        {
            get { return this.resolutions; }
            set { this.resolutions = value;  }
        }

        public void setResolution(Resolution resolution) 
        {
            // Removing first keeps one resolution per issue, so setting a second resolution for
            // the same issue drops the first one.
            if (this.resolutions.ContainsKey(resolution.Issue))
            { this.resolutions.Remove(resolution.Issue);}
            this.resolutions.Add(resolution.Issue,resolution); 
        }

        public double score(Party party)
        {
            // Sums weightedValue over the resolutions for the given party; an empty package scores
            // 0.
            double total = 0;
            foreach (Resolution resolution in this.resolutions.Values)
            {
                total+= resolution.weightedValue(party);
            }
            return total;
        }

        public double scoreForDisplay(Party party)
        { return Math.Round(this.score(party), 2); }

        internal void removeResolutionForIssue(Issue issue)
        {
            if (this.resolutions.ContainsKey(issue))
            { this.resolutions.Remove(issue); }
        }
    }
}
