/*
 * A view whose designer method nests two split containers. The outer one is split horizontally at
 * 330 pixels: above it sits the inner container, below it the proposals table with its delete
 * button. The inner container adds nothing to Panel1 and fills Panel2 with the details table, a
 * date picker, a party combo box and the add button. Only the inner container and the controls
 * that outside code reads or handles are public; labels, columns and models stay private.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Parley.View
{
    /// <summary>
    /// The Analysis view: the graph (splitContainer2.Panel1), the details of the shown proposal
    /// (splitContainer2.Panel2) and, below them, the list of proposals.
    /// </summary>
    public class AnalysisView : UserControl
    {
        private SplitContainer splitContainer1;
        /// <summary>
        /// Public because the designer leaves its Panel1 empty for other code to fill.
        /// </summary>
        public SplitContainer splitContainer2;
        private Label detailsLabel;
        public XPTable.Models.Table proposalDetailsTable;
        private XPTable.Models.ColumnModel detailsColumnModel;
        private XPTable.Models.TableModel detailsTableModel;
        private XPTable.Models.TextColumn detailsIssueColumn;
        /// <summary>
        /// The only details column left editable; the other three are set read-only.
        /// </summary>
        private XPTable.Models.ComboBoxColumn detailsResolutionColumn;
        private XPTable.Models.TextColumn detailsPartyAColumn;
        private XPTable.Models.TextColumn detailsPartyBColumn;
        private Label dateLabel;
        /// <summary>
        /// A picker from this program's own View namespace.
        /// </summary>
        public NullableDateTimePicker nullableDateTimePicker;
        private Label partyLabel;
        /// <summary>
        /// DropDownList style, so only listed entries can be picked, not typed.
        /// </summary>
        public ComboBox partiesComboBox;
        public Button addButton;
        private Label proposalsLabel;
        public XPTable.Models.Table proposalsTable;
        private XPTable.Models.ColumnModel proposalsColumnModel;
        private XPTable.Models.TableModel proposalsTableModel;
        private XPTable.Models.TextColumn proposalsPartyAColumn;
        private XPTable.Models.TextColumn proposalsPartyBColumn;
        private XPTable.Models.TextColumn proposalsPartyColumn;
        private XPTable.Models.DateTimeColumn proposalsDateColumn;
        /// <summary>
        /// Starts disabled; nothing in this file enables it.
        /// </summary>
        public Button deleteProposalButton;

        /// <summary>
        /// Never assigned, so Dispose reaches only the base.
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.detailsLabel = new System.Windows.Forms.Label();
            this.proposalDetailsTable = new XPTable.Models.Table();
            this.detailsColumnModel = new XPTable.Models.ColumnModel();
            this.detailsTableModel = new XPTable.Models.TableModel();
            this.detailsIssueColumn = new XPTable.Models.TextColumn();
            this.detailsResolutionColumn = new XPTable.Models.ComboBoxColumn();
            this.detailsPartyAColumn = new XPTable.Models.TextColumn();
            this.detailsPartyBColumn = new XPTable.Models.TextColumn();
            this.dateLabel = new System.Windows.Forms.Label();
            this.nullableDateTimePicker = new Parley.View.NullableDateTimePicker();
            this.partyLabel = new System.Windows.Forms.Label();
            this.partiesComboBox = new System.Windows.Forms.ComboBox();
            this.addButton = new System.Windows.Forms.Button();
            this.proposalsLabel = new System.Windows.Forms.Label();
            this.proposalsTable = new XPTable.Models.Table();
            this.proposalsColumnModel = new XPTable.Models.ColumnModel();
            this.proposalsTableModel = new XPTable.Models.TableModel();
            this.proposalsPartyAColumn = new XPTable.Models.TextColumn();
            this.proposalsPartyBColumn = new XPTable.Models.TextColumn();
            this.proposalsPartyColumn = new XPTable.Models.TextColumn();
            this.proposalsDateColumn = new XPTable.Models.DateTimeColumn();
            this.deleteProposalButton = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.deleteProposalButton);
            this.splitContainer1.Panel2.Controls.Add(this.proposalsTable);
            this.splitContainer1.Panel2.Controls.Add(this.proposalsLabel);
            this.splitContainer1.Size = new System.Drawing.Size(730, 510);
            this.splitContainer1.SplitterDistance = 330;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel2.Controls.Add(this.addButton);
            this.splitContainer2.Panel2.Controls.Add(this.partiesComboBox);
            this.splitContainer2.Panel2.Controls.Add(this.partyLabel);
            this.splitContainer2.Panel2.Controls.Add(this.nullableDateTimePicker);
            this.splitContainer2.Panel2.Controls.Add(this.dateLabel);
            this.splitContainer2.Panel2.Controls.Add(this.proposalDetailsTable);
            this.splitContainer2.Panel2.Controls.Add(this.detailsLabel);
            this.splitContainer2.Size = new System.Drawing.Size(730, 330);
            this.splitContainer2.SplitterDistance = 380;
            this.splitContainer2.TabIndex = 0;
            // 
            // detailsLabel
            // 
            this.detailsLabel.AutoSize = true;
            this.detailsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.detailsLabel.Location = new System.Drawing.Point(6, 6);
            this.detailsLabel.Name = "detailsLabel";
            this.detailsLabel.Text = "Proposal details";
            // 
            // detailsIssueColumn, detailsResolutionColumn, detailsPartyAColumn, detailsPartyBColumn
            // 
            this.detailsIssueColumn.Editable = false;
            this.detailsIssueColumn.Text = "Issue";
            this.detailsIssueColumn.Width = 100;
            this.detailsResolutionColumn.Text = "Resolution";
            this.detailsResolutionColumn.Width = 110;
            this.detailsPartyAColumn.Editable = false;
            this.detailsPartyAColumn.Text = "Party A";
            this.detailsPartyAColumn.Width = 55;
            this.detailsPartyBColumn.Editable = false;
            this.detailsPartyBColumn.Text = "Party B";
            this.detailsPartyBColumn.Width = 55;
            this.detailsColumnModel.Columns.Add(this.detailsIssueColumn);
            this.detailsColumnModel.Columns.Add(this.detailsResolutionColumn);
            this.detailsColumnModel.Columns.Add(this.detailsPartyAColumn);
            this.detailsColumnModel.Columns.Add(this.detailsPartyBColumn);
            // 
            // proposalDetailsTable
            // 
            this.proposalDetailsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.proposalDetailsTable.ColumnModel = this.detailsColumnModel;
            this.proposalDetailsTable.Location = new System.Drawing.Point(6, 28);
            this.proposalDetailsTable.Name = "proposalDetailsTable";
            this.proposalDetailsTable.NoItemsText = "Click a point of the graph";
            this.proposalDetailsTable.Size = new System.Drawing.Size(334, 230);
            this.proposalDetailsTable.TabIndex = 0;
            this.proposalDetailsTable.TableModel = this.detailsTableModel;
            // 
            // dateLabel
            // 
            this.dateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dateLabel.AutoSize = true;
            this.dateLabel.Location = new System.Drawing.Point(6, 271);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Text = "Date";
            // 
            // nullableDateTimePicker
            // 
            this.nullableDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.nullableDateTimePicker.Location = new System.Drawing.Point(42, 267);
            this.nullableDateTimePicker.Name = "nullableDateTimePicker";
            this.nullableDateTimePicker.Size = new System.Drawing.Size(120, 20);
            this.nullableDateTimePicker.TabIndex = 1;
            // 
            // partyLabel
            // 
            this.partyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.partyLabel.AutoSize = true;
            this.partyLabel.Location = new System.Drawing.Point(170, 271);
            this.partyLabel.Name = "partyLabel";
            this.partyLabel.Text = "Party";
            // 
            // partiesComboBox
            // 
            this.partiesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.partiesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.partiesComboBox.Location = new System.Drawing.Point(206, 267);
            this.partiesComboBox.Name = "partiesComboBox";
            this.partiesComboBox.Size = new System.Drawing.Size(134, 21);
            this.partiesComboBox.TabIndex = 2;
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(6, 296);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(100, 23);
            this.addButton.TabIndex = 3;
            this.addButton.Text = "Add Proposal";
            // 
            // proposalsLabel
            // 
            this.proposalsLabel.AutoSize = true;
            this.proposalsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.proposalsLabel.Location = new System.Drawing.Point(6, 6);
            this.proposalsLabel.Name = "proposalsLabel";
            this.proposalsLabel.Text = "Proposals";
            // 
            // proposalsPartyAColumn, proposalsPartyBColumn, proposalsPartyColumn, proposalsDateColumn
            // 
            this.proposalsPartyAColumn.Editable = false;
            this.proposalsPartyAColumn.Text = "Party A";
            this.proposalsPartyAColumn.Width = 120;
            this.proposalsPartyBColumn.Editable = false;
            this.proposalsPartyBColumn.Text = "Party B";
            this.proposalsPartyBColumn.Width = 120;
            this.proposalsPartyColumn.Editable = false;
            this.proposalsPartyColumn.Text = "Party";
            this.proposalsPartyColumn.Width = 160;
            this.proposalsDateColumn.Editable = false;
            this.proposalsDateColumn.Text = "Date";
            this.proposalsDateColumn.Width = 140;
            this.proposalsColumnModel.Columns.Add(this.proposalsPartyAColumn);
            this.proposalsColumnModel.Columns.Add(this.proposalsPartyBColumn);
            this.proposalsColumnModel.Columns.Add(this.proposalsPartyColumn);
            this.proposalsColumnModel.Columns.Add(this.proposalsDateColumn);
            // 
            // proposalsTable
            // 
            this.proposalsTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.proposalsTable.ColumnModel = this.proposalsColumnModel;
            this.proposalsTable.Location = new System.Drawing.Point(6, 28);
            this.proposalsTable.Name = "proposalsTable";
            this.proposalsTable.NoItemsText = "No proposals yet";
            this.proposalsTable.Size = new System.Drawing.Size(580, 140);
            this.proposalsTable.TabIndex = 0;
            this.proposalsTable.TableModel = this.proposalsTableModel;
            // 
            // deleteProposalButton
            // 
            this.deleteProposalButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteProposalButton.Enabled = false;
            this.deleteProposalButton.Location = new System.Drawing.Point(596, 28);
            this.deleteProposalButton.Name = "deleteProposalButton";
            this.deleteProposalButton.Size = new System.Drawing.Size(124, 23);
            this.deleteProposalButton.TabIndex = 1;
            this.deleteProposalButton.Text = "Delete Proposal";
            // 
            // AnalysisView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "AnalysisView";
            this.Size = new System.Drawing.Size(730, 510);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public AnalysisView()
        {
            // All controls exist only after this call.
            InitializeComponent();
        }
    }
}
