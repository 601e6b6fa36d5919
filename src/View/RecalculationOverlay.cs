/*
 * A white panel shown over the analysis view, with a prompt, a Start Analysis button wired to the
 * negotiation control's handler, and a disabled progress bar. UpdateStatus is the progress
 * callback for the efficient-contract search and reports how many of the overall combinations have
 * been considered.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Parley.Control;

/**
 * The foreground of the AnalysisView class
 * The AnalysisView dims its contents when recalculation is necessary, and uses
 * an instance of this class to prompt the user to click a button to start the analysis
 */

namespace Parley.View
{
    public class RecalculationOverlay : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public RecalculationOverlay(NegotiationControl negCon)
        {
            InitializeComponent();
			
            startAnalysisButton.Click += new EventHandler(negCon.startAnalysisButton_Click);
        }

        /// <summary>
        /// The percent is (100 / overall) × done, truncated. For example, overall 4000 and done
        /// 1000 give 25. Negative results are clamped to 0. DoEvents processes pending window
        /// messages, including repainting the label and bar, before control returns to the caller.
        /// </summary>
        public void UpdateStatus(int overall, int done)
        {
            int percent = (int)((100d / overall) * done);
            if (percent < 0)
                percent = 0;
            statusLabel.Text = new StringBuilder().AppendFormat("Finding efficient contracts, {0} of {1} considered ({2}%)", done, overall, percent).ToString();
            progressBar.Value = percent;
            Application.DoEvents();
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
            this.statusLabel = new System.Windows.Forms.Label();
            this.startAnalysisButton = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.Location = new System.Drawing.Point(203, 279);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(550, 20);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Some of the values were changed, and the contracts need to be reanalysed. ";
            // 
            // startAnalysisButton
            // 
            this.startAnalysisButton.Location = new System.Drawing.Point(659, 302);
            this.startAnalysisButton.Name = "startAnalysisButton";
            this.startAnalysisButton.Size = new System.Drawing.Size(84, 23);
            this.startAnalysisButton.TabIndex = 1;
            this.startAnalysisButton.Text = "Start Analysis";
            this.startAnalysisButton.UseVisualStyleBackColor = true;
            // 
            // progressBar
            // 
            this.progressBar.Enabled = false;
            this.progressBar.Location = new System.Drawing.Point(207, 302);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(446, 23);
            this.progressBar.TabIndex = 2;
            // 
            // RecalculationOverlay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.startAnalysisButton);
            this.Controls.Add(this.statusLabel);
            this.Name = "RecalculationOverlay";
            this.Size = new System.Drawing.Size(957, 579);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Label statusLabel;
        public Button startAnalysisButton;
        private ProgressBar progressBar;


    }
}
