/*
 * A modal wizard that gathers pairwise judgements for one party, either between all the
 * negotiation's issues or between the resolutions of one issue. compareIssues or
 * compareResolutionsForIssue fills a fresh Matrix, puts the number of comparisons on the intro
 * page's two party choices and opens the dialog. The first Next takes the chosen party and leaves
 * the intro page. After that, Next and Previous step the index current through matrix.Comparisons,
 * and each step rebuilds the comparison panel. Moving the slider writes a ratio into the current
 * comparison, and Save copies the matrix's Eigenvector values onto each comparable for the chosen
 * party before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Parley.View;
using Parley.Model;
using Math = System.Math;
using Parley.Control;

namespace Parley
{
    public class Comparisons : Form
    {
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button previousButton;
        private System.Windows.Forms.Button saveButton;
        private AHPWizardIntro introControl;
        private AHPWizardComparison comparisonControl;

        /// <summary>
        /// Must be set before either compare method runs, since both read the issues and the
        /// parties at indexes 0 and 1 through it.
        /// </summary>
        private NegotiationControl negotiationControl;
        private List<Comparable> comparables;
        /// <summary>
        /// Replaced by initMatrix on every compare call, so each run starts from a new Matrix.
        /// </summary>
        private Matrix matrix;
        /// <summary>
        /// Chooses between the issue wording and the resolution wording in the prompt and in the
        /// slider sentences.
        /// </summary>
        private bool comparingIssues;
        /// <summary>
        /// Page index: 0 is the intro page, and 1 through matrix.Comparisons.Count is the 1-based
        /// number of the comparison on screen, so the comparison itself is read at current - 1.
        /// </summary>
        private int current;
        /// <summary>
        /// The party picked on the intro page; the prompts name it, and Save stores the results
        /// under it.
        /// </summary>
        private Party party;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Comparisons));
            this.cancelButton = new System.Windows.Forms.Button();
            this.nextButton = new System.Windows.Forms.Button();
            this.previousButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(12, 306);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Location = new System.Drawing.Point(318, 306);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(81, 23);
            this.nextButton.TabIndex = 5;
            this.nextButton.Text = "Next";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // previousButton
            // 
            this.previousButton.Enabled = false;
            this.previousButton.Location = new System.Drawing.Point(233, 306);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(79, 23);
            this.previousButton.TabIndex = 6;
            this.previousButton.Text = "Previous";
            this.previousButton.UseVisualStyleBackColor = true;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(318, 306);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(82, 23);
            this.saveButton.TabIndex = 7;
            this.saveButton.Text = "Save Results";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Visible = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // Comparisons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.ClientSize = new System.Drawing.Size(412, 341);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.nextButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Comparisons";
            this.Text = "Comparisons";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        public Comparisons()
        {
            InitializeComponent();
            // The intro page is built here rather than in InitializeComponent, and the wizard
            // starts on it at page 0; the first Next removes it.
            this.introControl = new AHPWizardIntro();
            this.introControl.Location = new System.Drawing.Point(0,0);
            this.introControl.Size = new System.Drawing.Size(this.Width, this.Height - 25);
            this.Controls.Add(introControl);
            this.current = 0;
        }

        public NegotiationControl NegotiationControl
        {
            get { return this.negotiationControl; }
            set { this.negotiationControl = value; }
        }

        public List<Comparable> Comparables
        {
            get { return this.comparables; }
            set { this.comparables = value; }
        }

        ///<summary>
        ///<para>Run comparisons between issues</para>
        ///</summary>
        public void compareIssues()
        {
            // Every issue is added before initComparisons is called. The count shown on the party
            // choices comes from countCombinations, so 4 issues give 6 comparisons. ShowDialog
            // blocks until the form closes.
            initMatrix();
            foreach (Issue issue in this.negotiationControl.Negotiation.Issues)
            {
                this.matrix.addComparable(issue);
            }
            this.matrix.initComparisons();
            this.comparingIssues = true;
            updateSelectionWithInt(this.negotiationControl.Negotiation.Issues.Count);
            ShowDialog();
        }

        private int countCombinations(int comparables)
        {
            // Number of unordered pairs among n items, n(n-1)/2: 5 items give 5*4/2 = 10, and 0 or
            // 1 items give 0.
            return (comparables * (comparables - 1)) / 2;
        }

        private void updateSelectionWithInt(int comparables)
        {
            // Both radio buttons show the same count, and only the parties at indexes 0 and 1 are
            // offered.
            this.introControl.firstPartyRadioButton.Text = this.negotiationControl.Negotiation.Parties[0].ToString() + " ("+countCombinations(comparables)+" comparisons)";
            this.introControl.secondPartyRadioButton.Text = this.negotiationControl.Negotiation.Parties[1].ToString() + " (" + countCombinations(comparables) + " comparisons)";
        }

        ///<summary>
        ///Run comparisons for the resolutions available for a single issue
        ///</summary>
        public void compareResolutionsForIssue(Issue issue)
        {
            // comparingIssues is cleared so the prompts use resolution wording; the rest follows
            // the same order as compareIssues.
            this.comparingIssues = false;
            initMatrix();
            foreach (Resolution res in issue.Resolutions)
            {
                matrix.addComparable(res);
            }
            this.matrix.initComparisons();
            updateSelectionWithInt(issue.Resolutions.Count);
            ShowDialog();
        }

        private void initMatrix()
        {
            this.matrix = new Matrix();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // Leaving page 0: if the first radio button is not checked, the second party is taken.
            // The intro panel is removed and is not shown again, since Previous stops at page 1.
            if (current == 0)
            {
                if(introControl.firstPartyRadioButton.Checked)
                { this.party = negotiationControl.Negotiation.Parties[0];}
                else { this.party = negotiationControl.Negotiation.Parties[1]; }

                this.Controls.Remove(introControl);
            }
            this.current++;
            resetButtons();
            initComparison();
        }

        private void resetButtons()
        {
            // Previous is only enabled from page 2 on, so the user cannot step back to the intro
            // page and change party partway through.
            if (this.current > 1)
            {    
                this.previousButton.Enabled = true;
            }
            else
            {
                this.previousButton.Enabled = false;
            }
            
            // On the last comparison, Save takes Next's place at the same spot. With 6
            // comparisons, Save appears at page 6, and Next comes back if Previous goes to page 5.
            if (current == matrix.Comparisons.Count)
            {
                this.nextButton.Enabled = false;
                this.nextButton.Visible = false;
                this.saveButton.Enabled = true;
                this.saveButton.Visible = true;
            }
            else
            {
                this.nextButton.Enabled = true;
                this.nextButton.Visible = true;
                this.saveButton.Enabled = false;
                this.saveButton.Visible = false;
            }
        }

        private void initComparison()
        {
            // Each page gets a fresh panel; the old one is removed and disposed first, so panels
            // do not pile up on the form.
            if (comparisonControl != null)
            {
                this.Controls.Remove(comparisonControl);
                comparisonControl.Dispose();
            }
            comparisonControl = new AHPWizardComparison();            
            comparisonControl.Location = new System.Drawing.Point(0,0);
            comparisonControl.Size = new System.Drawing.Size(this.Width, this.Height - 35);
            // The handler is attached before a stored position is restored, so restoring it fires
            // the handler, which writes the same ratio back; the prompt set below then replaces
            // the sentence the handler wrote.
            comparisonControl.comparisonTrackBar.ValueChanged += new System.EventHandler(this.comparisonTrackBar_ValueChanged);
            comparisonControl.progressLabel.Text = "Comparison " + current.ToString() + "/" + matrix.Comparisons.Count;
            comparisonControl.partyNameLabel.Text = "Party: " + this.party.ToString();
            comparisonControl.firstComparableLabel.Text = matrix.Comparisons[current-1].FirstComparable.ToString();
            comparisonControl.secondComparableLabel.Text = matrix.Comparisons[current - 1].SecondComparable.ToString();
            // comparisonValueFromInt only returns positive ratios, so 0 marks a pair the slider
            // has not set yet, and the slider keeps its default.
            if (matrix.Comparisons[current - 1].ComparisonValue != 0)
            {
                comparisonControl.comparisonTrackBar.Value = this.comparisonIntFromDouble(matrix.Comparisons[current - 1].ComparisonValue);
            }
            if (this.comparingIssues)
            {
                comparisonControl.comparisonLabel.Text = "Move the slider to indicate which issue is more important for " + this.party.ToString();
            }
            else
            {
                comparisonControl.comparisonLabel.Text = "Move the slider to indicate which resolution is better for " + this.party.ToString();
            }
            this.Controls.Add(comparisonControl);
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            // The panel is removed again inside initComparison. Stepping back keeps the stored
            // ratios, which initComparison puts back onto the slider.
            this.Controls.Remove(comparisonControl);
            this.current--;
            resetButtons();
            initComparison();
        }

        private void comparisonTrackBar_ValueChanged(object sender, System.EventArgs e)
        {
            TrackBar trackBar = (TrackBar)sender;
    
            double newValue = comparisonValueFromInt(trackBar.Value);
            // The slider ratio is stored as it is, so initComparison turns it back into the same
            // position: for example, slider +2 stores 3 (the second item three times the first),
            // and slider -2 stores 1/3.
            matrix.Comparisons[current-1].ComparisonValue = newValue;
            this.comparisonControl.comparisonLabel.ForeColor = System.Drawing.Color.Black;
            string[] comparisonWords;
            if (this.comparingIssues)
            {
                comparisonWords = new string[] 
                    {"is as important as", "is slightly more important than", "is weakly more important than",
            "is more important than", "is considerably more important than", "is strongly more important than",
            "is very strongly more important than", "is demonstrably more important than",
            "is absolutely more important than"};
            }
            else
            {
                comparisonWords = new string[] 
                    {"is as good as", "is slightly better than", "is weakly better than",
            "is better than", "is considerably better than", "is strongly better than",
            "is very strongly better than", "is demonstrably better than",
            "is absolutely better than"};
            }

            // A positive step favours the second item, so the sentence names it first. The word
            // index is the step's absolute value: for issues, step -3 reads "first is more
            // important than second".
            if (trackBar.Value > 0)
            {
                this.comparisonControl.comparisonLabel.Text = matrix.Comparisons[current-1].SecondComparable.ToString()+" " + comparisonWords[Math.Abs(trackBar.Value)]+" " + matrix.Comparisons[current-1].FirstComparable.ToString();
            }
            else
            {
                this.comparisonControl.comparisonLabel.Text = matrix.Comparisons[current - 1].FirstComparable.ToString() + " " + comparisonWords[Math.Abs(trackBar.Value)] + " " + matrix.Comparisons[current - 1].SecondComparable.ToString();
            }
        }

        private double comparisonValueFromInt(int step)
        {
            // Maps a slider step to a ratio. Step 0 gives 1, a positive step s gives s + 1 (3
            // gives 4), and a negative step gives 1/(|s| + 1) (-3 gives 0.25).
            if (step == 0)
            {
                return 1;
            }
            else if (step < 0)
            {
                return 1/(Math.Abs(step)+1.0);
            }
            else if (step > 0)
            {
                return step + 1;
            }
            return 1;
        }

        private int comparisonIntFromDouble(double ratio)
        {
            // Reverses comparisonValueFromInt. A ratio below 1 is inverted and rounded before 1 is
            // subtracted, so 0.25 gives -3 and 1/3 gives -2; a ratio above 1 is truncated, so 4
            // gives 3.
            if (ratio < 1)
            {
                return -(int)(Math.Round(1/ratio) -1);
            }
            else if (ratio == 1)
            {
                return 0;
            }
            else if (ratio > 0)
            {
                return (int)(ratio - 1);
            }
            return 0;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The Eigenvector is keyed by the comparables added to the matrix, so each issue or
            // resolution gets its value for the chosen party; Cancel closes without storing
            // anything.
            foreach (Comparable c in matrix.Eigenvector.Keys)
            {
                c.setValue(this.party, matrix.Eigenvector[c]);
            }

            this.Close();
        }
    }
}
