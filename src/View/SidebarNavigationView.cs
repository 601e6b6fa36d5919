/*
 * A rounded sidebar with two buttons, Data Entry and Analysis. Each click is passed on through a
 * public delegate field, OnNavigateDataEntry or OnNavigateAnalysis, with the original sender and
 * event args. A click does nothing while no handler is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Parley.Control;

namespace Parley.View
{
    public class SidebarNavigationView : RoundedCornersView
    {
        /// <summary>
        /// These are plain delegate fields, not events, so any holder can invoke them. Assigning
        /// with = replaces every earlier handler.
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
            this.navigateDataEntryButton = new System.Windows.Forms.Button();
            this.navigateAnalysisButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // navigateDataEntryButton
            // 
            this.navigateDataEntryButton.Location = new System.Drawing.Point(15, 20);
            this.navigateDataEntryButton.Name = "navigateDataEntryButton";
            this.navigateDataEntryButton.Size = new System.Drawing.Size(180, 30);
            this.navigateDataEntryButton.TabIndex = 0;
            this.navigateDataEntryButton.Text = "Data Entry";
            this.navigateDataEntryButton.UseVisualStyleBackColor = true;
            this.navigateDataEntryButton.Click += new System.EventHandler(this.navigateDataEntryButton_Click);
            // 
            // navigateAnalysisButton
            // 
            this.navigateAnalysisButton.Location = new System.Drawing.Point(15, 60);
            this.navigateAnalysisButton.Name = "navigateAnalysisButton";
            this.navigateAnalysisButton.Size = new System.Drawing.Size(180, 30);
            this.navigateAnalysisButton.TabIndex = 1;
            this.navigateAnalysisButton.Text = "Analysis";
            this.navigateAnalysisButton.UseVisualStyleBackColor = true;
            this.navigateAnalysisButton.Click += new System.EventHandler(this.navigateAnalysisButton_Click);
            // 
            // SidebarNavigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navigateAnalysisButton);
            this.Controls.Add(this.navigateDataEntryButton);
            this.Name = "SidebarNavigationView";
            this.Size = new System.Drawing.Size(210, 207);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button navigateDataEntryButton;
        public System.Windows.Forms.Button navigateAnalysisButton;

        private void navigateDataEntryButton_Click(object sender, EventArgs e)
        {
            // Without the null check, a click before anyone subscribes would throw.
            if (OnNavigateDataEntry != null)
            {
                OnNavigateDataEntry(sender, e);
            }
        }

        private void navigateAnalysisButton_Click(object sender, EventArgs e)
        {
            if (OnNavigateAnalysis != null)
            {
                OnNavigateAnalysis(sender, e);
            }
        }

    }
}
