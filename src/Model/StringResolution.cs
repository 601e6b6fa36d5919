/*
 * A resolution described by free text: setting Description marks the issue's negotiation dirty
 * when an issue is attached, then notifies any OnComparableNameChanged subscriber with this
 * resolution.
 */
using System;

namespace Parley.Model
{
    [Serializable]
    public class StringResolution : Resolution
    {
        private string description;

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                // Both checks guard nulls, so a resolution with no issue or no listener can still
                // be renamed.
                if (Issue != null)
                {
                    Issue.Negotiation.Dirty = true;
                }
                if (OnComparableNameChanged != null)
                {
                    OnComparableNameChanged(this);
                }
            }
        }

        public override string ToString()
        {
            return description;
        }
    }
}
