/*
 * A serializable record of a package offered by a party at a given time. Each proposal is
 * identified by a counter taken from a static running total. Equality and hashing use only that
 * counter, and ordering is by date and then counter. Calling setInstances with the loaded maximum
 * keeps new counters distinct from loaded ones.
 */
using System;

namespace Parley.Model
{
    [Serializable]
    public class Proposal :IComparable<Proposal>, IEquatable<Proposal>
    {
        Package package;
        Party party;
        DateTime dateTime;

        static int instances = 0;
        int counter;

        public Package Package
        {
            get { return package; }
            set { package = value; }
        }

        public Party Party
        {
            get { return party; }
            set { party = value; }
        }

        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value;}
        }

        // Constructor
        public Proposal()
        {
            // After a reset to 0, the first new proposal gets counter 1.
            instances++;
            counter = instances;
        }

        public static void setInstances(int value)
        {
            instances = value;
        }

        public int Counter
        {
            get { return counter; }
        }
        public override int GetHashCode()
        {
            return counter;
        }

        /// <summary>
        /// Two proposals with the same counter are equal, whatever their package, party or date.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj.GetHashCode() == this.GetHashCode();
        }

        public bool Equals(Proposal prop)
        {
            return prop.GetHashCode() == this.GetHashCode();
        }

        /// <summary>
        /// A tie on date falls back to the counter. For example, two proposals on the same date
        /// with counters 4 and 9 put counter 4 first.
        /// </summary>
        public int CompareTo(Proposal proposal)
        {
            if (dateTime.CompareTo(proposal.DateTime) != 0)
            {
                return dateTime.CompareTo(proposal.DateTime);
            }
            return counter.CompareTo(proposal.counter);
        }
    }
}
