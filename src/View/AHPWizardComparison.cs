/*
 * A comparison page built only by its designer method: a bold heading, a party label, the two item
 * names facing each other left and right, the slider and a grey explanation label. It holds no
 * logic of its own. Its large step is set to one, so paging moves one position at a time like the
 * arrow keys.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parley.View
{
    /// <summary>
    /// One page of the comparison wizard: a slider between two items, from -8 (the left item far
    /// better) through 0 (equal) to 8 (the right item far better).
    /// </summary>
    public class AHPWizardComparison : UserControl
    {
        /// <summary>
        /// The six controls are public, so code outside this control fills the labels and reads the
        /// slider.
        /// </summary>
        public Label progressLabel;
        public Label partyNameLabel;
        public Label firstComparableLabel;
        public Label secondComparableLabel;
        public TrackBar comparisonTrackBar;
        public Label comparisonLabel;

        /// <summary>
        /// Never assigned here, so Dispose only reaches base.Dispose.
        /// </summary>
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
            this.progressLabel = new System.Windows.Forms.Label();
            this.partyNameLabel = new System.Windows.Forms.Label();
            this.firstComparableLabel = new System.Windows.Forms.Label();
            this.secondComparableLabel = new System.Windows.Forms.Label();
            this.comparisonTrackBar = new System.Windows.Forms.TrackBar();
            this.comparisonLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.comparisonTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.progressLabel.Location = new System.Drawing.Point(12, 12);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(120, 20);
            this.progressLabel.TabIndex = 0;
            this.progressLabel.Text = "Comparison";
            // 
            // partyNameLabel
            // 
            this.partyNameLabel.AutoSize = true;
            this.partyNameLabel.Location = new System.Drawing.Point(12, 42);
            this.partyNameLabel.Name = "partyNameLabel";
            this.partyNameLabel.Size = new System.Drawing.Size(40, 13);
            this.partyNameLabel.TabIndex = 1;
            this.partyNameLabel.Text = "Party:";
            // 
            // firstComparableLabel
            // 
            this.firstComparableLabel.AutoEllipsis = true;
            this.firstComparableLabel.Location = new System.Drawing.Point(12, 80);
            this.firstComparableLabel.Name = "firstComparableLabel";
            this.firstComparableLabel.Size = new System.Drawing.Size(180, 17);
            this.firstComparableLabel.TabIndex = 2;
            // 
            // secondComparableLabel
            // 
            this.secondComparableLabel.AutoEllipsis = true;
            this.secondComparableLabel.Location = new System.Drawing.Point(212, 80);
            this.secondComparableLabel.Name = "secondComparableLabel";
            this.secondComparableLabel.Size = new System.Drawing.Size(180, 17);
            this.secondComparableLabel.TabIndex = 3;
            this.secondComparableLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comparisonTrackBar
            // 
            this.comparisonTrackBar.LargeChange = 1;
            this.comparisonTrackBar.Location = new System.Drawing.Point(12, 105);
            this.comparisonTrackBar.Maximum = 8;
            this.comparisonTrackBar.Minimum = -8;
            this.comparisonTrackBar.Name = "comparisonTrackBar";
            this.comparisonTrackBar.Size = new System.Drawing.Size(380, 45);
            this.comparisonTrackBar.TabIndex = 4;
            // 
            // comparisonLabel
            // 
            this.comparisonLabel.ForeColor = System.Drawing.Color.DimGray;
            this.comparisonLabel.Location = new System.Drawing.Point(12, 160);
            this.comparisonLabel.Name = "comparisonLabel";
            this.comparisonLabel.Size = new System.Drawing.Size(380, 60);
            this.comparisonLabel.TabIndex = 5;
            // 
            // AHPWizardComparison
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comparisonLabel);
            this.Controls.Add(this.comparisonTrackBar);
            this.Controls.Add(this.secondComparableLabel);
            this.Controls.Add(this.firstComparableLabel);
            this.Controls.Add(this.partyNameLabel);
            this.Controls.Add(this.progressLabel);
            this.Name = "AHPWizardComparison";
            this.Size = new System.Drawing.Size(412, 300);
            ((System.ComponentModel.ISupportInitialize)(this.comparisonTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public AHPWizardComparison()
        {
            // Until this runs, every control field is null.
            InitializeComponent();
        }
    }
}
