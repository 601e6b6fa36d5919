using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Parley.Control;

namespace Parley.View
{
    /// <summary>
    /// Inherits the rounded clip region, which is rebuilt on every resize.
    /// </summary>
    public class SidebarNavigationView : RoundedCornersView
    {
        /// <summary>
        /// These are public delegate fields, not events, so any holder can invoke or replace them.
        /// They are null until assigned, so callers must check before invoking.
        /// </summary>
        public navigateDataEntry OnNavigateDataEntry;
        public navigateAnalysis OnNavigateAnalysis;
        
        private System.ComponentModel.IContainer components = null;


        public delegate void navigateDataEntry(object sender, EventArgs e);
        public delegate void navigateAnalysis(object sender, EventArgs e);


        public SidebarNavigationView()
            
        {

            InitializeComponent();
		
		}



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
            this.SuspendLayout();
            // 
            // SidebarNavigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SidebarNavigationView";
            this.Size = new System.Drawing.Size(210, 207);
            this.ResumeLayout(false);

        }

        #endregion


        private void navigateDataEntryButton_Click(object sender, EventArgs e)
        {
        }

    }
}
