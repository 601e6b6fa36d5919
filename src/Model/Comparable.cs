/*
 * An abstract base that holds a raw and a normalized value per party, each read as 0 for a party
 * never set, with identity taken from a counter assigned at construction. Only setValue raises an
 * event; normalized values change without notice.
 */
using System;
using System.Collections.Generic;

namespace Parley.Model
{
    /// <summary>
    /// Something that each party values: an issue or a resolution. Identity is a per-process
    /// instance number, as for Proposal, so loadNegotiation resets the counter after loading.
    /// </summary>
    [Serializable]
    public abstract class Comparable
    {
        static int instances = 0;
        /// <summary>
        /// Serialized with the object while the static count is not, so a loaded comparable keeps
        /// its saved number.
        /// </summary>
        int counter;

        private Dictionary<Party, double> values = new Dictionary<Party, double>();
        private Dictionary<Party, double> normalizedValues = new Dictionary<Party, double>();

        public delegate void comparableValueChanged(double oldValue, Party party, Comparable comp, bool updateOther);
        public delegate void comparablePropertiesChanged(Comparable comp);
        public delegate void comparableNameChanged(Comparable comp);

        [NonSerialized]
        public comparableValueChanged OnComparableValueChanged;
        [NonSerialized]
        public comparablePropertiesChanged OnComparablePropertiesChanged;
        [NonSerialized]
        public comparableNameChanged OnComparableNameChanged;

        protected Comparable()
        {
            instances++;
            counter = instances;
        }

        /// <summary>
        /// A value below the highest loaded counter lets a new comparable reuse a number and
        /// compare equal to an old one.
        /// </summary>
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
        /// Two comparables with the same counter, say 5, are equal and share a dictionary slot,
        /// whatever their values.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj.GetHashCode() == this.GetHashCode();
        }

        /// <summary>
        /// The party's value, 0 where none was set.
        /// </summary>
        public double value(Party party)
        {
            double v;
            return values.TryGetValue(party, out v) ? v : 0;
        }

        public void setValue(Party party, double v)
        {
            // Read before the overwrite, so the first setting for a party reports an old value of
            // 0.
            double oldValue = value(party);
            values[party] = v;
            if (OnComparableValueChanged != null)
            {
                OnComparableValueChanged(oldValue, party, this, false);
            }
        }

        internal double normalizedValue(Party party)
        {
            double v;
            return normalizedValues.TryGetValue(party, out v) ? v : 0;
        }

        public void setNormalizedValue(Party party, double v)
        {
            normalizedValues[party] = v;
        }
    }
}
