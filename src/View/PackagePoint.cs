using System;
using Parley.View;
using Parley.Model;
using System.Windows.Forms;
using System.Drawing;



namespace Parley.View
{
    //Class for the actual packages taken into consideration, that are to be found on the graph
    public class PackagePoint
    {

        #region members

        protected Graph graph;
        protected Pen pointPen;
        private Package package = null;
        private Rectangle rectangle;


        #endregion


        #region getters and setters

        public Graph Graph
        {
            get { return graph; }
            set { graph = value; }
        }

        public Pen PointPen
        {
            get { return pointPen; }
            set { pointPen = value; }
        }


        public Package Package
        {
            get { return package; }
            set
            {                
                package = value;

                // Setting Package reads graph at once, so Graph must be assigned first.
                // HighestValue is only ever raised here, to cover both parties' scores, and never
                // lowered.
                if (package.score(graph.XParty) > graph.HighestValue)
                {
                    graph.HighestValue = package.score(graph.XParty);
                }
    
                if (package.score(graph.YParty) > graph.HighestValue)
                {
                    graph.HighestValue = package.score(graph.YParty);
                }

                rectangle = rectForPackage(value);


                // Setting Package triggers a repaint of the whole graph.
                graph.Invalidate();// necessary so that the drawing function is called again


            }


        }

        #endregion

        //Finds the rectangle for a given package (aligning it to fit the graph coordinates)
        protected Rectangle rectForPackage(Package pack)
        {
            // Screen Y grows downward, so the Y party's score is subtracted from the graph height.
            // For example, height 200, score 10 and ResizeFactorY 5 give y = 200 + 6 - 50 = 156.
            return new Rectangle((int)(graph.GraphOrigin.X + pack.score(graph.XParty) * graph.ResizeFactorX),
                                                              graph.GraphSize.Height + 6 - (int)(pack.score(graph.YParty) * graph.ResizeFactorY),
                                                              1, 1);// all packages have the same dimensions
        }

        //Recalculates (resizes) the rectangle for the package (in response to things like pane merging)
        public virtual void recalculateRectangles()
        {
            if (package != null)
            {
                rectangle = rectForPackage(package);
            }

        }



        //Responsible for calling the drawing method
        public void paint(PaintEventArgs e)
        {
                drawItems(e);
        }


        //Protected method used for drawing the item (meant to be overriden)
        protected virtual void drawItems(PaintEventArgs e)
        {    
            e.Graphics.DrawRectangle(pointPen, rectangle);
            
        }


        //   a util function to caluclate the distance between two points
        protected float distance(Point a, Point b)
        {
            return (float)Math.Sqrt(Math.Pow(Math.Abs(a.X - b.X), 2) + Math.Pow(Math.Abs(a.Y - b.Y), 2));
        }


        //Returns the distance to the closest package in the point container object
        public virtual float distanceToClosestPackage(Point p)
        {
            
            // With no package, 9999 is returned as a large distance, so any point holding a
            // package compares as closer.
            if (Package != null)
            {
                // For a 1x1 rectangle the top-left corner is the plotted point itself.
                return distance(p, rectangle.Location);
            }
            else
            {
                return 9999f;
            }
            
            
            
        }


        //Returns the closest proposal based on the coordinates passed in (null if there are no packages)
        public virtual Proposal findClosestProposal(Point p)
        {
            // Only one package is held, so p is not used. Each call returns a new Proposal.
            if (Package != null)
            {
                return wrapInProposal(Package);
            }
            else
            {
                return null;
            }
        }


        //Returns a proposal based on a package
        protected Proposal wrapInProposal(Package pack)
        {
            Proposal prop = new Proposal();            
            prop.Package = pack;
            
            return prop;
        }

       
    }
}
