/*
 * A light-gray UserControl whose window region is clipped to a rectangle with rounded corners. The
 * region is recomputed on every resize, so subclasses keep the shape at any size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Parley.View
{
   public class RoundedCornersView : UserControl
   {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      IContainer components = null;


      #region Windows Form Designer generated code

      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // RoundedCornersView
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
         this.Name = "RoundedCornersView";
         this.ResumeLayout(false);

      }

      #endregion

        public RoundedCornersView()
        {
            this.InitializeComponent();
            this.setRegion();
        }

        /// <summary>
        /// Four 90° arcs of diameter 15 are added in order: top-left from 180°, top-right from
        /// 270°, bottom-right from 0°, and bottom-left from 90°. The path joins them with straight
        /// edges, and the resulting region clips both drawing and mouse input.
        /// </summary>
        protected void setRegion()
        {
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            GraphicsPath graphPath = new GraphicsPath();
            int diameter = 15;

            graphPath.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            graphPath.AddArc(rect.X + rect.Width - diameter, rect.Y, diameter, diameter, 270, 90);
            graphPath.AddArc(rect.X + rect.Width - diameter, rect.Y + rect.Height - diameter, diameter, diameter, 0, 90);
            graphPath.AddArc(rect.X, rect.Y + rect.Height - diameter, diameter, diameter, 90, 90);

            this.Region = new System.Drawing.Region(graphPath);
            graphPath.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            setRegion();
        }



   }

}
