/*
 * A first wizard page whose designer method lays out a heading, explanatory text and two radio
 * buttons, with Party A checked by default. Both buttons sit in the same container, so they
 * exclude each other and either one's Checked tells which party answers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parley.View
{
    /// <summary>
    /// The first page of the comparison wizard: which party answers.
    /// </summary>
    public class AHPWizardIntro : UserControl
    {
        private Label titleLabel;
        private Label introLabel;
        /// <summary>
        /// Public so code outside this control can read which party is chosen.
        /// </summary>
        public RadioButton firstPartyRadioButton;
        public RadioButton secondPartyRadioButton;

        /// <summary>
        /// Stays null, so Dispose only calls the base.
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
            this.titleLabel = new System.Windows.Forms.Label();
            this.introLabel = new System.Windows.Forms.Label();
            this.firstPartyRadioButton = new System.Windows.Forms.RadioButton();
            this.secondPartyRadioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(12, 12);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(170, 20);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Pairwise comparisons";
            // 
            // introLabel
            // 
            this.introLabel.Location = new System.Drawing.Point(12, 45);
            this.introLabel.Name = "introLabel";
            this.introLabel.Size = new System.Drawing.Size(380, 60);
            this.introLabel.TabIndex = 1;
            this.introLabel.Text = "The items are compared two at a time. Choose the party whose view you give; the answers set that party's weights when you save the results.";
            // 
            // firstPartyRadioButton
            // 
            this.firstPartyRadioButton.AutoSize = true;
            this.firstPartyRadioButton.Checked = true;
            this.firstPartyRadioButton.Location = new System.Drawing.Point(24, 115);
            this.firstPartyRadioButton.Name = "firstPartyRadioButton";
            this.firstPartyRadioButton.Size = new System.Drawing.Size(150, 17);
            this.firstPartyRadioButton.TabIndex = 2;
            this.firstPartyRadioButton.TabStop = true;
            this.firstPartyRadioButton.Text = "Party A";
            // 
            // secondPartyRadioButton
            // 
            this.secondPartyRadioButton.AutoSize = true;
            this.secondPartyRadioButton.Location = new System.Drawing.Point(24, 140);
            this.secondPartyRadioButton.Name = "secondPartyRadioButton";
            this.secondPartyRadioButton.Size = new System.Drawing.Size(150, 17);
            this.secondPartyRadioButton.TabIndex = 3;
            this.secondPartyRadioButton.Text = "Party B";
            // 
            // AHPWizardIntro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.secondPartyRadioButton);
            this.Controls.Add(this.firstPartyRadioButton);
            this.Controls.Add(this.introLabel);
            this.Controls.Add(this.titleLabel);
            this.Name = "AHPWizardIntro";
            this.Size = new System.Drawing.Size(412, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public AHPWizardIntro()
        {
            // Party A is checked from here on.
            InitializeComponent();
        }
    }
}
