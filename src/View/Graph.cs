using System;
using System.Collections.Generic;
using System.Drawing;
using Parley.Model;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Parley.View
{
    /**
     * A pair graph can display 'PackagePoints', proposals which have been dyadically decomposed,
     * one with party X's and one with party Y's valuation being the vector value.
     * 
     * An axis with tick marks and legends is drawn in order to keep track of what is
     * being shown and how much that is.
     */
    public class Graph : System.Windows.Forms.Control
    {
        // for redraws, we need something that can all be stored at creation time:
        private Point[,] axisLines;
        /// <summary>
        /// Every axis scales to 1.1 times this value, leaving a 10% margin above the highest point.
        /// </summary>
        private double highestValue;
        // visual aids.
        private Pen axisPen;
        private Font axisFont;
        private Brush axisLegendBrush;
        private int axisLength;
        private int padding;
        private int lines;
        // Defines size of the graph
        private Point graphOrigin;
        private Size graphSize;
        private GraphLegend legend;
        private Party xParty;
        private Party yParty;
        // the Proposals, in packagePoint format.
        private List<PackagePoint> serieses;
        // to fit on screen
        private double resizeFactorX;
        private double resizeFactorY;
        /**
         * This sets the maximum values, providing a border around the graph.
         */
        public double HighestValue
        {
            set
            {
                this.highestValue = value;
                this.recalculateResizeFactors();
                this.generateAxis();
                this.recalculateRectangles();
            }
            get
            {
                return this.highestValue;
            }
        }
        /**
         * The origin of the graph area on the control.
         */
        public Point GraphOrigin
        {
            get
            {
                return this.graphOrigin;
            }
        }
        /**
         * The size of the graph area, without the padding for the axis legends.
         */
        public Size GraphSize
        {
            get
            {
                return this.graphSize;
            }
        }
        /**
         * The party whose valuation is shown on the X axis.
         */
        public Party XParty
        {
            get
            {
                return xParty;
            }
            set
            {
                xParty = value;
                legend.XParty = value;
            }
        }
        /**
         * See XParty.
         */
        public Party YParty
        {
            get
            {
                return yParty;
            }
            set
            {
                yParty = value;
                legend.YParty = value;
            }
        }
        /**
         * (publicly) Used/readable by PackagePoint
         * to determine the size of a point relative to the increments
         * and the screen size.
         */
        public double ResizeFactorX
        {
            get
            {
                return this.resizeFactorX;
            }
        }
        /**
         * See resizeFactorX!
         */
        public double ResizeFactorY
        {
            get
            {
                return resizeFactorY;
            }
        }
        private bool drawBackground = true;
        public Graph()
            : base()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.highestValue = 1;
            this.serieses = new List<PackagePoint>();
            this.axisLength = 5;
            this.axisFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Regular);
            this.padding = 6; // bottom+side padding, for the axis' ticks and legend.
            this.lines = 10;
            this.axisPen = new Pen(Color.Gray, 1);
            this.axisLegendBrush = Brushes.Gray;
            this.Cursor = Cursors.Cross;
            this.MouseMove += new MouseEventHandler(mouseMove); // redraw when mouse runs over
            this.MouseClick += new MouseEventHandler(mouseClick);
            // An axis legend for each of the axis' axises axi.
            this.legend = new GraphLegend();
            this.Controls.Add(legend);
            // Width is still the default here, so OnResize places the legend again once the
            // control has a real size.
            legend.Location = new Point(Width - 5 - legend.Width, 5);
        }
        #region the packagePoints (proposal) drawing of the outbox

        /**
         * Adds a new PackagePoint to the serieses and recalculatesRectangles.
         * 
         * Packaging should happen before this method is called, since
         * a packagePoint only holds points, neither party X or Y are known in
         * this class.
         */
        public void addSeries(PackagePoint p)
        {
            this.serieses.Add(p);
            this.recalculateRectangles();
        }
        #endregion
        // redraw needed e.g. after screen went fullscreen:
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The origin is the bottom-left corner of the plot, 20 pixels plus padding in from the
            // left and bottom edges, leaving room for the tick labels. With padding 6 on a 300x200
            // control it is (26, 174) and the size is 268x168.
            this.graphOrigin = new Point(this.padding + 20, this.Height - this.padding - 20);
            this.graphSize = new Size(this.Width - 2 * this.padding - 20, this.Height - 2 * this.padding - 20);
            // The order matters: the resize factors depend on graphSize, the grid on graphSize and
            // origin, and the points on the resize factors, so each step needs the one before it.
            this.recalculateResizeFactors();
            this.generateAxis();
            this.recalculateRectangles();
            legend.Location = new Point(Width - 5 - legend.Width, 5);
        }
        /**
         * Something in the graph has changed (resize of the window/of the control).
         * 
         * Since the axis' are static, it should be enough to call recalculateRectangles
         * of all PackagePoints.
         */
        public void recalculateRectangles()
        {
            foreach (PackagePoint p in serieses)
            {
                p.recalculateRectangles();
            }
            this.Invalidate();
        }
        /**
         * Scales the packagepoints inside the graph, relative to its size and highestValue.
         * 
         * The highestValue is the highest value in any dimension, the resizefactor
         * adjusts this for each axis.
         */
        private void recalculateResizeFactors()
        {
            // Example: width 268 and highestValue 1 give 268 / 1.1 ≈ 243.6 pixels per unit, so
            // value 1 sits at about 91% of the width. A highestValue of 0 makes the factors
            // infinite.
            resizeFactorX = this.graphSize.Width / (1.1 * highestValue);
            resizeFactorY = this.graphSize.Height / (1.1 * highestValue);
        }

        #region redrawNeed
        /**
         * Paints the axis' and all the proposals.
         */
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            this.drawAxis(e);

            foreach (PackagePoint p in serieses)
            {
                p.paint(e);
            }
        }

        /**
         * Draws the axis' & the axis' legends.
         */
        private void drawAxis(PaintEventArgs e)
        {
            int i;
            // axisLines must already exist; generateAxis only runs on resize or when HighestValue
            // is set, so a paint before either of those would index a null array.
            for (i = 0; i < (lines * 2); i++)
            {
                e.Graphics.DrawLine(axisPen, new Point(axisLines[i, 0].X, axisLines[i, 0].Y), new Point(axisLines[i, 1].X, axisLines[i, 1].Y));
            }

            //legend
            this.axisLength = (int)(this.highestValue * 110);
            // Integer division leaves up to lines-1 pixels unused at the far end, matching the
            // spacing generateAxis uses for the grid lines.
            int bottomAxisTickSpace = graphSize.Width / lines;
            int tickStep = this.axisLength / lines;
            for (i = 0; i < lines; i++)
            {
                e.Graphics.DrawString((i * tickStep).ToString(), axisFont, axisLegendBrush, new Point(this.graphOrigin.X + i * bottomAxisTickSpace - 6, Height - 20));
            }

            string xString = this.XParty.ToString();
            // Names longer than 12 characters are cut to 9 characters plus "...", so the label
            // stays close to the right edge; names of 12 or fewer show in full.
            if (XParty.ToString().Length > 12)
            {
                xString = XParty.ToString().Substring(0, 9) + "...";
            }
            e.Graphics.DrawString(xString, axisFont, axisLegendBrush, new Point(Width - 40, Height - 20));

            // Y.
            int sideAxisTickSpace = graphSize.Height / lines;
            for (i = 0; i < lines; i++)
            {
                e.Graphics.DrawString((i * tickStep).ToString(), axisFont, axisLegendBrush, new Point(this.padding, this.graphOrigin.Y - i * sideAxisTickSpace - 6));
            }

            string yString = this.YParty.ToString();
            e.Graphics.DrawString(yString, axisFont, axisLegendBrush, new Point(this.padding, this.padding));
        }

        /**
         * Backdrop of the actual graph: the start and end points of the
         * vertical and horizontal grid lines.
         */
        private void generateAxis()
        {
            // The first lines entries are the vertical grid lines and the next lines entries the
            // horizontal ones; drawAxis reads exactly lines*2 entries.
            axisLines = new Point[lines * 2, 2];

            // X
            int horizontalWidth = graphSize.Width / lines;
            for (int i = 0; i < this.lines; i++)
            {
                axisLines[i, 0] = new Point(this.graphOrigin.X + i * horizontalWidth, this.graphOrigin.Y);

                axisLines[i, 1] = new Point(this.graphOrigin.X + i * horizontalWidth, this.graphOrigin.Y - graphSize.Height);
            }
            // Y
            int verticalWidth = graphSize.Height / lines;
            for (int i = 0; i < lines; i++)
            {
                axisLines[i + lines, 0] = new Point(this.graphOrigin.X, this.graphOrigin.Y - i * verticalWidth);
                axisLines[i + lines, 1] = new Point(this.graphOrigin.X + graphSize.Width, this.graphOrigin.Y - i * verticalWidth);
            }
        }
        #endregion

        #region findProposal mouseover/click & display
        /**
         * PackagePoints draw themselves. No need to know anything about the
         * Graph or its children.
         */
        private void mouseMove(object sender, MouseEventArgs e)
        {
            // Every mouse move repaints everything, so that PackagePoints can redraw their hover
            // state; with DoubleBuffered set, this does not flicker.
            this.Invalidate();
        }

        public delegate void proposalClick(Object sender, Proposal proposal);
        public proposalClick OnProposalClick;

        /**
         * The proposal (of all in the graph) with the shortest distance
         * to the mouse position is searched and passed to the listeners.
         */
        private void mouseClick(object sender, MouseEventArgs e)
        {
            // find closest Proposal & notify listeners.
            Proposal p = this.findClosestProposal(e.Location);
            if (p != null && OnProposalClick != null)
            {
                OnProposalClick(this, p);
            }
        }
        #endregion
        /**
         * Check what PackagePoint got clicked & return its closest proposal.
         */
        private Proposal findClosestProposal(Point p)
        {
            Proposal closestProposal = null;
            // 9999 acts as the starting distance, so a package counts only when it is closer than
            // that; with no serieses the result is null.
            float distance = 9999;
            foreach (PackagePoint package in serieses)
            {
                // distanceToClosestPackage is called up to twice per package; both calls must
                // return the same value for the comparison to hold.
                if (package.distanceToClosestPackage(p) < distance)
                {
                    closestProposal = package.findClosestProposal(p);
                    distance = package.distanceToClosestPackage(p);
                }
            }
            return closestProposal;
        }

        public void partyNameChanged(Party party)
        {
            // Any party other than XParty is treated as the Y party.
            if (party == this.XParty)
            {
                legend.XParty = party;
            }
            else
            {
                legend.YParty = party;
            }
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (drawBackground)
            {
                // The gradient is laid over the clip rectangle rather than the whole control, so a
                // partial repaint gets its own full white-to-steel-blue range.
                LinearGradientBrush brush = new LinearGradientBrush(pevent.ClipRectangle, Color.White, Color.LightSteelBlue, LinearGradientMode.Vertical);
                pevent.Graphics.FillRectangle(brush, pevent.ClipRectangle);
                brush.Dispose();
            }
        }
        public bool DrawBackground
        {
            get
            {
                return drawBackground;
            }
            set
            {
                drawBackground = value;
            }
        }
    }
}
