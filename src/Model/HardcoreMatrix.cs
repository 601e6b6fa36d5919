using System;
using System.Collections.Generic;
using Parley.Model;
using Parley.View;

namespace Parley.Model
{
	/**
	 * This class contains a matrix in which every dimension is a different State for one issue
	 * Each element in a matrix is an array, containing the PackageScore data for every union of
	 * both parties, when each of them is in the state of the issue for this dimension
	 * When declaring the matrix, pass in the amount of issues
	 * Then use addY() to add state information of the issues
	 * Then use efficientValues() to get the paths of all efficient packages
	 **/
    [Serializable]
    public class HardcoreMatrix
    {
        private double[][][] matrix;
        public delegate void statusChanged(int overall, int done);
        [NonSerialized]
        public statusChanged OnStatusChanged;
        private int doneCount = 0;
        private int overallCount = 1;
        private List<double[]> bestValues;
        private List<int[]> bestPaths;

        /// <summary>
        /// x is the number of issues. Every index must be filled with addY before efficientValues
        /// is called.
        /// </summary>
        public HardcoreMatrix(int x)
        {
            matrix = new double[x][][];
        }

        public void addY(double[][] y, int xIndex)
        {
            matrix[xIndex] = y;
        }

        private void initPossibleValues()
        {
            foreach (double[][] states in matrix)
            {
                // overallCount is the product of the state counts. For example, issues with 3, 4
                // and 5 states give 60 combinations.
                overallCount *= states.Length;
            }
            bestValues = new List<double[]>();
            bestPaths = new List<int[]>();
            int[] path = new int[matrix.Length];
            if (OnStatusChanged != null)
                OnStatusChanged(overallCount, 0);
            addEfficientValues(path, 0);
        }

        /// <summary>
        /// Walks every combination depth-first. path is shared across calls, so it is cloned before
        /// being stored.
        /// </summary>
        private void addEfficientValues(int[] path, int x)
        {
            for (int i = 0; i < matrix[x].Length; i++)
            {
                path[x] = i;
                if (x + 1 < matrix.Length)
                    addEfficientValues(path, x + 1);
                else
                {
                    addIfEfficient((int[])path.Clone());
                    doneCount++;
                    // Progress is reported every 1000 combinations, which keeps UI updates rare.
                    if ((doneCount % 1000 == 0) && OnStatusChanged != null)
                        OnStatusChanged(overallCount, doneCount);
                }
            }
        }

        public List<int[]> efficientValues(RecalculationOverlay recalc)
        {
            // recalc must not be null. Its UpdateStatus is called synchronously during the search.
            OnStatusChanged += recalc.UpdateStatus;
            initPossibleValues();
            return bestPaths;
        }
        private double[] valuesForPath(int[] p)
        {
            // The result length comes from the first state of the first issue, so every state must
            // have the same length. Each entry sums one column over the chosen state of every
            // issue.
            double[] result = new double[matrix[0][0].Length];
            for (int r = 0; r < result.Length; r++)
            {
                for (int c = 0; c < matrix.Length; c++)
                {
                    result[r] += matrix[c][p[c]][r];
                }
            }
            return result;
        }

        /// <summary>
        /// v is discarded when it is strictly below some kept vector in every entry. Kept vectors
        /// that v is greater than or equal to in every entry are dropped, and an exact duplicate
        /// counts. The lists are only replaced when v is kept.
        /// </summary>
        private void addIfEfficient(int[] p)
        {
            double[] v = valuesForPath(p);

            List<double[]> newBestValues = new List<double[]>();
            List<int[]> newBestPaths = new List<int[]>();
            for (int i = 0; i < bestValues.Count; i++)
            {
                int comp = compareValues(v, bestValues[i]);
                if (comp == 0)
                {
                    newBestPaths.Add(bestPaths[i]);
                    newBestValues.Add(bestValues[i]);
                }
                else if (comp == -1)
                    return;
            }
            newBestValues.Add(v);
            newBestPaths.Add(p);
            bestPaths = newBestPaths;
            bestValues = newBestValues;
        }

        /// <summary>
        /// Returns -1 when a is strictly below b in every entry, 1 when a &gt;= b in every entry,
        /// and 0 otherwise. Equal arrays give 1, and empty arrays give -1. For example, a = {2, 5}
        /// and b = {3, 4} give 0.
        /// </summary>
        private int compareValues(double[] a, double[] b)
        {
            bool smaller = true;
            bool bigger = true;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] < b[i])
                    bigger = false;
                else
                    smaller = false;
            }
            if (smaller)
                return -1;
            if (bigger)
                return 1;
            return 0;
        }
    }
}
