using System;
using System.Collections.Generic;

namespace Parley.Model
{
    /// <summary>
    /// The pairwise comparisons of a set of comparables and the weights they give. A comparison's
    /// value is how many times better its second comparable is than its first; 0, not answered
    /// yet, counts as equal.
    /// </summary>
    public class Matrix
    {
        private List<Comparable> comparables = new List<Comparable>();
        private List<Comparison> comparisons = new List<Comparison>();
        /// <summary>
        /// ratios[i, j] is how many times comparable i is worth comparable j.
        /// </summary>
        private double[,] ratios;

        public List<Comparison> Comparisons
        {
            get { return comparisons; }
        }

        public void addComparable(Comparable comparable)
        {
            comparables.Add(comparable);
        }

        /// <summary>
        /// One comparison per unordered pair, in the order the comparables were added.
        /// </summary>
        public void initComparisons()
        {
            comparisons = new List<Comparison>();
            ratios = new double[comparables.Count, comparables.Count];
            for (int i = 0; i < comparables.Count; i++)
            {
                for (int j = 0; j < comparables.Count; j++)
                {
                    ratios[i, j] = 1;
                }
                for (int j = i + 1; j < comparables.Count; j++)
                {
                    comparisons.Add(new Comparison(comparables[i], comparables[j], this));
                }
            }
        }

        public void setComparisonValue(Comparable first, Comparable second, double value)
        {
            int i = comparables.IndexOf(first);
            int j = comparables.IndexOf(second);
            double ratio = value == 0 ? 1 : value;
            ratios[j, i] = ratio;
            ratios[i, j] = 1 / ratio;
        }

        /// <summary>
        /// The principal eigenvector of the ratios, found by power iteration and normalized to sum
        /// 1: each comparable's weight.
        /// </summary>
        public Dictionary<Comparable, double> Eigenvector
        {
            get
            {
                int n = comparables.Count;
                double[] weights = new double[n];
                for (int i = 0; i < n; i++)
                {
                    weights[i] = 1.0 / n;
                }
                for (int iteration = 0; iteration < 1000; iteration++)
                {
                    double[] next = new double[n];
                    double sum = 0;
                    for (int i = 0; i < n; i++)
                    {
                        for (int j = 0; j < n; j++)
                        {
                            next[i] += ratios[i, j] * weights[j];
                        }
                        sum += next[i];
                    }
                    double change = 0;
                    for (int i = 0; i < n; i++)
                    {
                        next[i] /= sum;
                        change += Math.Abs(next[i] - weights[i]);
                    }
                    weights = next;
                    if (change < 1e-12)
                    {
                        break;
                    }
                }
                Dictionary<Comparable, double> result = new Dictionary<Comparable, double>();
                for (int i = 0; i < n; i++)
                {
                    result[comparables[i]] = weights[i];
                }
                return result;
            }
        }
    }
}
