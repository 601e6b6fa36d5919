using System;

namespace Parley.Model
{
    /// <summary>
    /// A resolution that is a number of a range; Issue.generateResolutions makes these.
    /// </summary>
    [Serializable]
    public class NumericResolution : Resolution
    {
        private double number;

        public double Number
        {
            get { return number; }
            set { number = value; }
        }

        public override string ToString()
        {
            return number.ToString();
        }
    }
}
