/*
 * Holds one pairwise comparison between two comparables and keeps its value in step with the
 * owning matrix. The constructor starts the value at zero without touching the matrix. Only the
 * ComparisonValue setter writes the value through to the matrix for the same ordered pair.
 */
using System;

namespace Parley.Model
{
    public class Comparison
    {
        Matrix matrix;
        Comparable firstComparable;
        Comparable secondComparable;
        double comparisonValue;

        // Constructor
        public Comparison(Comparable first, Comparable second, Matrix matrix)
        {
            this.comparisonValue = 0;
            this.firstComparable = first;
            this.secondComparable = second;
            this.matrix = matrix;
        }


        public Matrix Matrix
        {
            get { return matrix; }
            set { matrix=value; }
        }

        public Comparable FirstComparable
        {
            get { return firstComparable; }
            set { firstComparable = value; }
        }
        public Comparable SecondComparable
        {
            get { return secondComparable; }
            set { secondComparable = value; }
        }

        public double ComparisonValue
        {
            get { return comparisonValue; }
            // The matrix is updated on every set, including a set to zero, so both places always
            // hold the same value after a write through this property.
            set { comparisonValue = value; matrix.setComparisonValue(FirstComparable, SecondComparable, value); }
        }

        /// <summary>
        /// Zero marks a comparison with no answer yet, so a value set back to 0 makes the
        /// comparison open again.
        /// </summary>
        public bool isOpen()
        {
            if (comparisonValue == 0)
            {
                return true;
            }
            return false;
        }
    }
}
