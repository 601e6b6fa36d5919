/*
 * A graph series that draws packages as rectangles and finds the one nearest a point. Each package
 * is kept once, keyed by its number, with the rectangle rectForPackage gave it. Adding a package
 * also raises the graph's HighestValue to cover its scores for both axis parties. The
 * nearest-package search compares against the rectangles' top-left corners.
 */
using System.Collections.Generic;
using System.Drawing;
using Parley.Model;

namespace Parley.View
{
    class PackageSeries : PackagePoint
    {
        private Dictionary<Package, Rectangle> packages;

        public PackageSeries()
        {
            this.packages = new Dictionary<Package, Rectangle>();
        }

        protected override void drawItems(System.Windows.Forms.PaintEventArgs e)
        {
            foreach (Rectangle r in this.packages.Values)
            {
                e.Graphics.DrawRectangle(this.pointPen, r);
            }
        }

        public void addPackages(List<Package> packageList)
        {
            foreach (Package p in packageList)
            {
                this.addPackage(p);
            }
        }

        public void addPackage(Package package)
        {
            // A package already present is skipped, so neither its rectangle nor the graph's
            // HighestValue is touched again.
            if (!this.packages.ContainsKey(package))
            {
                if (package.score(this.graph.XParty) > this.graph.HighestValue)
                { this.graph.HighestValue = package.score(this.graph.XParty);}
                if (package.score(this.graph.YParty) > this.graph.HighestValue)
                { this.graph.HighestValue = package.score(this.graph.YParty);}
                this.packages.Add(package, this.rectForPackage(package));
            }
        }

        public void removePackages()
        {
            this.packages = new Dictionary<Package, Rectangle>();
        }

        ///<summary>
        ///Calculate the distance to the closest Package or Proposal
        ///</summary>
        public override float distanceToClosestPackage(Point p)
        {
            if (this.packages.Count == 0)
            { return 9999f;}
            // The nearest package comes back wrapped in a Proposal, so its Package is used to find
            // its rectangle.
            return distance(p, this.packages[this.findClosestProposal(p).Package].Location);
        }

        public override void recalculateRectangles()
        {
            // Results go into a new dictionary that then replaces the old one, so the map being
            // enumerated is not changed inside the loop.
            Dictionary<Package, Rectangle> results = new Dictionary<Package, Rectangle>();
            foreach (Package p in this.packages.Keys)
            {
                results[p] = this.rectForPackage(p);
            }
            this.packages = results;
        }

        public override Proposal findClosestProposal(Point p)
        {
            if (this.packages.Count == 0)
            { return null;}

            float distance = 9999f;
            Package closest = null;

            foreach (Package package in this.packages.Keys)
            {
                // A linear scan with a strict less-than, so among equally near packages the first
                // one enumerated wins.
                if (this.distance(p, this.packages[package].Location) < distance)
                {
                    closest = package;
                    distance = this.distance(p, this.packages[package].Location);
                }
            }
            return this.wrapInProposal(closest);
        }
    }
}
