/*
 * A view whose designer method stacks the two party-name text boxes, then the issues table with
 * add, delete and compare buttons at its right, then the resolutions table with its own three
 * buttons. Both tables have one name column with no Editable setting and two 160-pixel columns set
 * read-only, one for each party. The issues table stretches only sideways, while the resolutions
 * table is anchored on all four sides, so when the view grows taller the extra height goes to
 * resolutions.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parley.View
{
    /// <summary>
    /// The Data Entry view: the parties' names, the issues and the selected issue's resolutions.
    /// NegotiationControl.loadNegotiation ties its controls to the negotiation.
    /// </summary>
    public class DataEntry : UserControl
    {
        private Label partiesLabel;
        private Label namePartyALabel;
        private Label namePartyBLabel;
        public TextBox namePartyATextBox;
        public TextBox namePartyBTextBox;
        private Label issuesLabel;
        /// <summary>
        /// Anchored top, left and right only, so its height stays fixed at 180.
        /// </summary>
        public XPTable.Models.Table issuesTable;
        private XPTable.Models.ColumnModel issuesColumnModel;
        private XPTable.Models.TableModel issuesTableModel;
        private XPTable.Models.TextColumn issueNameColumn;
        private XPTable.Models.TextColumn issuePartyAColumn;
        private XPTable.Models.TextColumn issuePartyBColumn;
        public Button addIssueButton;
        public Button deleteIssueButton;
        public Button compareIssuesButton;
        private Label resolutionsLabel;
        /// <summary>
        /// Shows "Select an Issue" while it has no rows.
        /// </summary>
        public XPTable.Models.Table resolutionsTable;
        private XPTable.Models.ColumnModel resolutionsColumnModel;
        private XPTable.Models.TableModel resolutionsTableModel;
        private XPTable.Models.TextColumn resolutionNameColumn;
        private XPTable.Models.TextColumn resolutionPartyAColumn;
        private XPTable.Models.TextColumn resolutionPartyBColumn;
        public Button addResolutionButton;
        public Button deleteResolutionButton;
        /// <summary>
        /// Buttons are public so the handlers can be attached from outside this control.
        /// </summary>
        public Button compareResolutionsButton;

        /// <summary>
        /// Never assigned, so Dispose only calls the base.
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
            this.partiesLabel = new System.Windows.Forms.Label();
            this.namePartyALabel = new System.Windows.Forms.Label();
            this.namePartyBLabel = new System.Windows.Forms.Label();
            this.namePartyATextBox = new System.Windows.Forms.TextBox();
            this.namePartyBTextBox = new System.Windows.Forms.TextBox();
            this.issuesLabel = new System.Windows.Forms.Label();
            this.issuesTable = new XPTable.Models.Table();
            this.issuesColumnModel = new XPTable.Models.ColumnModel();
            this.issuesTableModel = new XPTable.Models.TableModel();
            this.issueNameColumn = new XPTable.Models.TextColumn();
            this.issuePartyAColumn = new XPTable.Models.TextColumn();
            this.issuePartyBColumn = new XPTable.Models.TextColumn();
            this.addIssueButton = new System.Windows.Forms.Button();
            this.deleteIssueButton = new System.Windows.Forms.Button();
            this.compareIssuesButton = new System.Windows.Forms.Button();
            this.resolutionsLabel = new System.Windows.Forms.Label();
            this.resolutionsTable = new XPTable.Models.Table();
            this.resolutionsColumnModel = new XPTable.Models.ColumnModel();
            this.resolutionsTableModel = new XPTable.Models.TableModel();
            this.resolutionNameColumn = new XPTable.Models.TextColumn();
            this.resolutionPartyAColumn = new XPTable.Models.TextColumn();
            this.resolutionPartyBColumn = new XPTable.Models.TextColumn();
            this.addResolutionButton = new System.Windows.Forms.Button();
            this.deleteResolutionButton = new System.Windows.Forms.Button();
            this.compareResolutionsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // partiesLabel
            // 
            this.partiesLabel.AutoSize = true;
            this.partiesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.partiesLabel.Location = new System.Drawing.Point(12, 12);
            this.partiesLabel.Name = "partiesLabel";
            this.partiesLabel.Text = "Parties";
            // 
            // namePartyALabel
            // 
            this.namePartyALabel.AutoSize = true;
            this.namePartyALabel.Location = new System.Drawing.Point(12, 42);
            this.namePartyALabel.Name = "namePartyALabel";
            this.namePartyALabel.Text = "First party:";
            // 
            // namePartyATextBox
            // 
            this.namePartyATextBox.Location = new System.Drawing.Point(100, 39);
            this.namePartyATextBox.Name = "namePartyATextBox";
            this.namePartyATextBox.Size = new System.Drawing.Size(160, 20);
            this.namePartyATextBox.TabIndex = 0;
            // 
            // namePartyBLabel
            // 
            this.namePartyBLabel.AutoSize = true;
            this.namePartyBLabel.Location = new System.Drawing.Point(290, 42);
            this.namePartyBLabel.Name = "namePartyBLabel";
            this.namePartyBLabel.Text = "Second party:";
            // 
            // namePartyBTextBox
            // 
            this.namePartyBTextBox.Location = new System.Drawing.Point(380, 39);
            this.namePartyBTextBox.Name = "namePartyBTextBox";
            this.namePartyBTextBox.Size = new System.Drawing.Size(160, 20);
            this.namePartyBTextBox.TabIndex = 1;
            // 
            // issuesLabel
            // 
            this.issuesLabel.AutoSize = true;
            this.issuesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.issuesLabel.Location = new System.Drawing.Point(12, 78);
            this.issuesLabel.Name = "issuesLabel";
            this.issuesLabel.Text = "Issues";
            // 
            // issueNameColumn, issuePartyAColumn, issuePartyBColumn
            // 
            this.issueNameColumn.Text = "Issue";
            this.issueNameColumn.Width = 220;
            this.issuePartyAColumn.Editable = false;
            this.issuePartyAColumn.Text = "Importance to Party A";
            this.issuePartyAColumn.Width = 160;
            this.issuePartyBColumn.Editable = false;
            this.issuePartyBColumn.Text = "Importance to Party B";
            this.issuePartyBColumn.Width = 160;
            this.issuesColumnModel.Columns.Add(this.issueNameColumn);
            this.issuesColumnModel.Columns.Add(this.issuePartyAColumn);
            this.issuesColumnModel.Columns.Add(this.issuePartyBColumn);
            // 
            // issuesTable
            // 
            this.issuesTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.issuesTable.ColumnModel = this.issuesColumnModel;
            this.issuesTable.Location = new System.Drawing.Point(12, 100);
            this.issuesTable.Name = "issuesTable";
            this.issuesTable.NoItemsText = "Click \"Add Issue\" to add issues";
            this.issuesTable.Size = new System.Drawing.Size(560, 180);
            this.issuesTable.TabIndex = 2;
            this.issuesTable.TableModel = this.issuesTableModel;
            // 
            // addIssueButton
            // 
            this.addIssueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addIssueButton.Location = new System.Drawing.Point(584, 100);
            this.addIssueButton.Name = "addIssueButton";
            this.addIssueButton.Size = new System.Drawing.Size(130, 23);
            this.addIssueButton.TabIndex = 3;
            this.addIssueButton.Text = "Add Issue";
            // 
            // deleteIssueButton
            // 
            this.deleteIssueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteIssueButton.Location = new System.Drawing.Point(584, 129);
            this.deleteIssueButton.Name = "deleteIssueButton";
            this.deleteIssueButton.Size = new System.Drawing.Size(130, 23);
            this.deleteIssueButton.TabIndex = 4;
            this.deleteIssueButton.Text = "Delete Issue";
            // 
            // compareIssuesButton
            // 
            this.compareIssuesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.compareIssuesButton.Location = new System.Drawing.Point(584, 158);
            this.compareIssuesButton.Name = "compareIssuesButton";
            this.compareIssuesButton.Size = new System.Drawing.Size(130, 23);
            this.compareIssuesButton.TabIndex = 5;
            this.compareIssuesButton.Text = "Compare Issues";
            // 
            // resolutionsLabel
            // 
            this.resolutionsLabel.AutoSize = true;
            this.resolutionsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.resolutionsLabel.Location = new System.Drawing.Point(12, 295);
            this.resolutionsLabel.Name = "resolutionsLabel";
            this.resolutionsLabel.Text = "Resolutions of the selected issue";
            // 
            // resolutionNameColumn, resolutionPartyAColumn, resolutionPartyBColumn
            // 
            this.resolutionNameColumn.Text = "Resolution";
            this.resolutionNameColumn.Width = 220;
            this.resolutionPartyAColumn.Editable = false;
            this.resolutionPartyAColumn.Text = "Value for Party A";
            this.resolutionPartyAColumn.Width = 160;
            this.resolutionPartyBColumn.Editable = false;
            this.resolutionPartyBColumn.Text = "Value for Party B";
            this.resolutionPartyBColumn.Width = 160;
            this.resolutionsColumnModel.Columns.Add(this.resolutionNameColumn);
            this.resolutionsColumnModel.Columns.Add(this.resolutionPartyAColumn);
            this.resolutionsColumnModel.Columns.Add(this.resolutionPartyBColumn);
            // 
            // resolutionsTable
            // 
            this.resolutionsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.resolutionsTable.ColumnModel = this.resolutionsColumnModel;
            this.resolutionsTable.Location = new System.Drawing.Point(12, 317);
            this.resolutionsTable.Name = "resolutionsTable";
            this.resolutionsTable.NoItemsText = "Select an Issue";
            this.resolutionsTable.Size = new System.Drawing.Size(560, 180);
            this.resolutionsTable.TabIndex = 6;
            this.resolutionsTable.TableModel = this.resolutionsTableModel;
            // 
            // addResolutionButton
            // 
            this.addResolutionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addResolutionButton.Location = new System.Drawing.Point(584, 317);
            this.addResolutionButton.Name = "addResolutionButton";
            this.addResolutionButton.Size = new System.Drawing.Size(130, 23);
            this.addResolutionButton.TabIndex = 7;
            this.addResolutionButton.Text = "Add Resolution";
            // 
            // deleteResolutionButton
            // 
            this.deleteResolutionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteResolutionButton.Location = new System.Drawing.Point(584, 346);
            this.deleteResolutionButton.Name = "deleteResolutionButton";
            this.deleteResolutionButton.Size = new System.Drawing.Size(130, 23);
            this.deleteResolutionButton.TabIndex = 8;
            this.deleteResolutionButton.Text = "Delete Resolution";
            // 
            // compareResolutionsButton
            // 
            this.compareResolutionsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.compareResolutionsButton.Location = new System.Drawing.Point(584, 375);
            this.compareResolutionsButton.Name = "compareResolutionsButton";
            this.compareResolutionsButton.Size = new System.Drawing.Size(130, 23);
            this.compareResolutionsButton.TabIndex = 9;
            this.compareResolutionsButton.Text = "Compare Resolutions";
            // 
            // DataEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.compareResolutionsButton);
            this.Controls.Add(this.deleteResolutionButton);
            this.Controls.Add(this.addResolutionButton);
            this.Controls.Add(this.resolutionsTable);
            this.Controls.Add(this.resolutionsLabel);
            this.Controls.Add(this.compareIssuesButton);
            this.Controls.Add(this.deleteIssueButton);
            this.Controls.Add(this.addIssueButton);
            this.Controls.Add(this.issuesTable);
            this.Controls.Add(this.issuesLabel);
            this.Controls.Add(this.namePartyBTextBox);
            this.Controls.Add(this.namePartyBLabel);
            this.Controls.Add(this.namePartyATextBox);
            this.Controls.Add(this.namePartyALabel);
            this.Controls.Add(this.partiesLabel);
            this.Name = "DataEntry";
            this.Size = new System.Drawing.Size(730, 510);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public DataEntry()
        {
            // Every control field is null until this runs.
            InitializeComponent();
        }
    }
}
