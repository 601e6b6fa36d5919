using System;

namespace Parley.Model
{
    /// <summary>
    /// One of an issue's options.
    /// </summary>
    [Serializable]
    public abstract class Resolution : Comparable
    {
        private Issue issue;

        public Issue Issue
        {
            get { return issue; }
            set { issue = value; }
        }

        /// <summary>
        /// The normalized value scaled by the issue's normalized value for the party, so both must
        /// have been normalized (Negotiation.initNormalizedValues) first.
        /// </summary>
        public double weightedValue(Party party)
        {
            return normalizedValue(party) * issue.normalizedValue(party);
        }
    }
}
