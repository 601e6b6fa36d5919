/*
 * A small white legend box with four labels: efficient, selected, and the two parties. Each label
 * has a 3×3 square painted beside it in OnPaint: black, red, and each party's Color. Setting
 * XParty or YParty renames the matching party label. OnPaint reads both parties' colors, so both
 * need to be set before the control is first painted.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Parley.Model;

namespace Parley.View
{
    public class GraphLegend : UserControl
    {
        private Label efficientLabel;
        private Label firstPartyLabel;
        private Label secondPartyLabel;
        private Label currentLabel;

        private Rectangle[] rects;

        private Party xParty;
        private Party yParty;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.efficientLabel = new System.Windows.Forms.Label();
            this.firstPartyLabel = new System.Windows.Forms.Label();
            this.secondPartyLabel = new System.Windows.Forms.Label();
            this.currentLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // efficientLabel
            // 
            this.efficientLabel.AutoEllipsis = true;
            this.efficientLabel.Location = new System.Drawing.Point(13, 8);
            this.efficientLabel.Name = "efficientLabel";
            this.efficientLabel.Size = new System.Drawing.Size(61, 17);
            this.efficientLabel.TabIndex = 0;
            this.efficientLabel.Text = "Efficient";
            // 
            // firstPartyLabel
            // 
            this.firstPartyLabel.AutoEllipsis = true;
            this.firstPartyLabel.Location = new System.Drawing.Point(13, 42);
            this.firstPartyLabel.Name = "firstPartyLabel";
            this.firstPartyLabel.Size = new System.Drawing.Size(61, 17);
            this.firstPartyLabel.TabIndex = 1;
            this.firstPartyLabel.Text = "Party A";
            // 
            // secondPartyLabel
            // 
            this.secondPartyLabel.AutoEllipsis = true;
            this.secondPartyLabel.Location = new System.Drawing.Point(13, 59);
            this.secondPartyLabel.Name = "secondPartyLabel";
            this.secondPartyLabel.Size = new System.Drawing.Size(61, 17);
            this.secondPartyLabel.TabIndex = 2;
            this.secondPartyLabel.Text = "Party B";
            // 
            // currentLabel
            // 
            this.currentLabel.AutoEllipsis = true;
            this.currentLabel.Location = new System.Drawing.Point(13, 25);
            this.currentLabel.Name = "currentLabel";
            this.currentLabel.Size = new System.Drawing.Size(61, 17);
            this.currentLabel.TabIndex = 3;
            this.currentLabel.Text = "Selected";
            // 
            // GraphLegend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.currentLabel);
            this.Controls.Add(this.secondPartyLabel);
            this.Controls.Add(this.firstPartyLabel);
            this.Controls.Add(this.efficientLabel);
            this.Name = "GraphLegend";
            this.Size = new System.Drawing.Size(75, 80);
            this.ResumeLayout(false);

        }

        #endregion

        public GraphLegend()
        {
            // Double buffering keeps the hand-painted squares from flickering on repaint.
            this.DoubleBuffered = true;
            this.init();

            this.BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
        }

        /**
         * Getters and setters
         */

        public Party XParty
        {
            get { return xParty; }
            set
            {
                xParty = value;
                // The label shows the party's ToString text, not a separate name field.
                this.firstPartyLabel.Text = xParty.ToString();
            }

        }

        public Party YParty
        {
            get { return yParty; }
            set
            {
                yParty = value;
                this.secondPartyLabel.Text = yParty.ToString();
            }

        }

        /// <summary>
        /// Clears the controls and reruns InitializeComponent, so the labels return to their
        /// default texts before the squares are placed. Each square sits 5 pixels below its label's
        /// top. For example, efficientLabel at y 8 puts rects[0] at (6, 13).
        /// </summary>
        public void init()
        {
            int yOffset = 5;
            int xPosition = 6;
            this.Controls.Clear();
            this.InitializeComponent();
            this.rects = new Rectangle[4];
            rects[0] = new Rectangle(xPosition, efficientLabel.Location.Y + yOffset, 3, 3);
            rects[1] = new Rectangle(xPosition, currentLabel.Location.Y + yOffset, 3, 3);
            rects[2] = new Rectangle(xPosition, firstPartyLabel.Location.Y + yOffset, 3, 3);
            rects[3] = new Rectangle(xPosition, secondPartyLabel.Location.Y + yOffset, 3, 3);
        }


        /// <summary>
        /// The rects indexes follow init: 0 efficient, 1 selected, 2 first party, 3 second party.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            
            using (SolidBrush brush = new SolidBrush(Color.Black)) e.Graphics.FillRectangle(brush, rects[0]);
            using (SolidBrush brush = new SolidBrush(Color.Red)) e.Graphics.FillRectangle(brush, rects[1]);

            using (SolidBrush brush = new SolidBrush(xParty.Color)) e.Graphics.FillRectangle(brush, rects[2]);
            using (SolidBrush brush = new SolidBrush(yParty.Color)) e.Graphics.FillRectangle(brush, rects[3]);
        }

    }
}
