/*
 * A named, coloured side of the negotiation; only renaming raises an event, and its listeners are
 * not saved with the party.
 */
using System;
using System.Drawing;

namespace Parley.Model
{
    [Serializable]
    public class Party
    {
        private string name;
        private Color color;

        public delegate void nameChanged(Party party);
        [NonSerialized]
        public nameChanged OnNameChanged;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                if (OnNameChanged != null)
                {
                    // Fires on every set, even when the name is unchanged.
                    OnNameChanged(this);
                }
            }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public override string ToString()
        {
            return name;
        }
    }
}
