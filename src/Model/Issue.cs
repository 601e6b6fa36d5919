/*
 * Keeps a negotiation's list of resolutions for one issue and tells listeners and the negotiation
 * about each change. The boundary, continuity, precision and automatic-generation setters rebuild
 * the list through generateResolutions, raise OnComparablePropertiesChanged and mark the
 * negotiation dirty. Renaming raises OnComparableNameChanged instead. Adding or removing a
 * resolution flags the negotiation for recalculation, as does any value change on a resolution.
 * The negotiation must be set before any of these setters or methods run, because each one
 * dereferences it.
 */
using System;
using System.Collections.Generic;

namespace Parley.Model {
    [Serializable]
    public class Issue : Comparable {
        private string name;
        private Negotiation negotiation;
        /// <summary>
        /// Nullable, so a boundary can be unset; generation is skipped while either boundary is
        /// null.
        /// </summary>
        private double? lowBoundary;
        private double? highBoundary;
        private bool isContinuous;
        /// <summary>
        /// Number of options generated, with both boundaries counted among them.
        /// </summary>
        private int precision = 4;
        /// <summary>
        /// Not serialized, so subscribers are not saved with the issue; after deserialization the
        /// field is null, which is why each raise checks it first.
        /// </summary>
        [NonSerialized] public resolutionRemoved OnResolutionRemoved;
        private List<Resolution> resolutions;
        
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
                negotiation.Dirty = true;
                if (OnComparableNameChanged != null) {
                    OnComparableNameChanged(this);
                }
            }
        }

        public Negotiation Negotiation {
            get {
                return negotiation;
            }
            set {
                negotiation = value;
            }
        }

        public double? LowBoundary {
            get {
                return lowBoundary;
            }

            set {
                lowBoundary = value;
                // Regeneration runs before listeners are told, so handlers already see the rebuilt
                // resolution list.
                generateResolutions();
                if (OnComparablePropertiesChanged != null) {
                    OnComparablePropertiesChanged(this);
                }
                negotiation.Dirty = true;
            }
        }

        public double? HighBoundary {

            get {
                return highBoundary;
            }

            set {
                highBoundary = value;
                generateResolutions();
                if (OnComparablePropertiesChanged != null) {
                    OnComparablePropertiesChanged(this);
                }
                negotiation.Dirty = true;
            }
        }

        public override string ToString() {
            return name;
        }

        public bool IsContinuous {
            set {
                isContinuous = value;
                generateResolutions();
                if (OnComparablePropertiesChanged != null) {
                    OnComparablePropertiesChanged(this);
                }
                negotiation.Dirty = true;
            }
            get {
                return isContinuous;
            }
        }

        public List<Resolution> Resolutions {
            get {
                return resolutions;
            }
        }

        /// <summary>
        /// Links the resolution back to this issue and seeds every party currently in the
        /// negotiation with a value of 0.5 for it. The list is not checked for the same resolution
        /// already being present.
        /// </summary>
        public void addResolution(Resolution resolution) {
            resolution.Issue = this;
            resolutions.Add(resolution);
            resolution.OnComparableValueChanged += new Comparable.comparableValueChanged(this.resolutionValueChanged);
            
            foreach (Party party in negotiation.Parties) {
                resolution.setValue(party, 0.5);
            }
            if (OnResolutionAdded != null) {
                OnResolutionAdded(resolution);
            }
            negotiation.Dirty = true;
            negotiation.NeedsRecalculation = true;
        }

        public void removeResolution(Resolution resolution) {                
            // If the resolution is not in the list, Remove just returns false; the event still
            // fires and the flags are still set.
            resolutions.Remove(resolution);
            if (OnResolutionRemoved != null) {
                OnResolutionRemoved(resolution);
            }
            negotiation.Dirty = true;
            negotiation.NeedsRecalculation = true;
        }

        public int Precision {
            get { return precision; }
            set {
                precision = value;
                generateResolutions();
                if (OnComparablePropertiesChanged != null) {
                    OnComparablePropertiesChanged(this);
                }
                negotiation.Dirty = true;
            }
        }

        private bool generateResolutionsAutomatically;

        public bool GenerateResolutionsAutomatically {
            get { return generateResolutionsAutomatically; }
            set { 
                generateResolutionsAutomatically = value;
                generateResolutions();
                if (OnComparablePropertiesChanged != null) {
                    OnComparablePropertiesChanged(this);
                }
                negotiation.Dirty = true;
            }
        }

        /// <summary>
        /// generateResolutionsAutomatically starts false, so a new issue has no generated
        /// resolutions until it is turned on.
        /// </summary>
        public Issue(Negotiation neg) {
            this.negotiation = neg;
            resolutions = new List<Resolution>();

            foreach (Party party in neg.Parties) {
                addParty(party);
            }
            negotiation.Dirty = true;
            negotiation.NeedsRecalculation = true;
        }

        /// <summary>
        /// Only marks the negotiation dirty; unlike addResolution, it sets no value for the new
        /// party.
        /// </summary>
        public void addParty(Party party) {
            negotiation.Dirty = true;
        }

        public void removeParty(Party party) {
            negotiation.Dirty = true;
        }

        /// <summary>
        /// Does nothing unless both boundaries are set, automatic generation is on and precision is
        /// positive. For example, 0 to 10 with precision 4 uses a step of 3 and gives 0, 3, 6 and
        /// 10. With precision 1, the only option is the high boundary.
        /// </summary>
        protected void generateResolutions() {
            if (lowBoundary != null
                && highBoundary != null
                && generateResolutionsAutomatically
                && precision > 0) {
                // The last option is the high boundary, so precision - 1 steps span the range.
                double increment = (highBoundary.Value - lowBoundary.Value) / (precision - 1);

                // if the low and high boundaries are integral, and the increment is a non-integer make it an integer
                if (lowBoundary % 1 == 0 && highBoundary % 1 == 0 && Math.Abs(increment) >= 1) {
                    // Rounds towards zero, so no option passes the high boundary. For example, 0
                    // to 10 with precision 4 gives 3.33, which becomes 3. A step under 1 stays as
                    // it is, as a whole step of 0 would repeat the same option.
                    increment = (int)increment;
                }

                List<Resolution> newResolutions = new List<Resolution>();

                // now create the resolutions
                for (int i = 0; i < precision; i++) {
                    bool found = false;
                    double x;
                    // The last option is set to the high boundary itself. The step may have been
                    // rounded down, so low + i * increment could fall short of it.
                    if (i + 1 == precision) {
                        x = highBoundary.Value;
                    }
                    else {
                        x = lowBoundary.Value + i * increment;
                    }
                    // Reuse needs exact double equality with an existing Number; the first match
                    // ends the search.
                    foreach (NumericResolution resolution in resolutions) {
                        if (resolution.Number == x) {
                            newResolutions.Add(resolution);
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        NumericResolution nr = new NumericResolution();
                        nr.Issue = this;
                        nr.Number = x;
                        // addResolution appends to the old list too, so the new option also gets
                        // its party values, its event subscription and the add notification.
                        addResolution(nr);
                        newResolutions.Add(nr);
                    }
                }
                // Iterates over a copy, because removeResolution changes the list it removes from.
                foreach (Resolution resolution in resolutions.ToArray()) {
                    if (!newResolutions.Contains(resolution)) {
                        removeResolution(resolution);
                    }
                }
                // Swapping in the new list leaves the resolutions ordered from low to high, with
                // any that were dropped no longer present.
                resolutions = newResolutions;

                negotiation.Dirty = true;
            }
        }

        public delegate void resolutionRemoved(Resolution resolution);
        public delegate void resolutionAdded(Resolution resolution);

        [NonSerialized]
        public resolutionAdded OnResolutionAdded;

        /// <summary>
        /// Subscribed to each resolution in addResolution; it ignores its arguments and only flags
        /// the negotiation for recalculation.
        /// </summary>
        public void resolutionValueChanged(double oldValue, Party party, Comparable comp, bool updateOther) {
            negotiation.NeedsRecalculation = true;
        }
    }
}
