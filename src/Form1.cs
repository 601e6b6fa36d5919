/*
 * The main window keeps one NegotiationControl and one pair of views at a time, and rebuilds both
 * whenever a negotiation is shown: a new empty one at start, or one read from a file with
 * BinaryFormatter. fileName remembers the last file, so Save needs a dialog only the first time
 * and the title can show the name. confirmDiscard guards Open and closing, offering to save while
 * the negotiation is Dirty. The sidebar only switches which of the two views is visible, and Print
 * Report shows a ReportDocument in a print preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Parley.Control;
using Parley.Model;
using Parley.View;
using ReportPrinting;

namespace Parley
{
    /// <summary>
    /// The main window: the sidebar, and beside it the Data Entry or the Analysis view of the
    /// negotiation shown.
    /// </summary>
    public class Form1 : Form
    {
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem printReportMenuItem;
        private SidebarNavigationView sidebarNavigationView;
        private Panel viewPanel;

        private DataEntry dataEntry;
        private AnalysisView analysisView;
        /// <summary>
        /// Null until a file is opened or a save name is chosen; while it is null, Save asks for a
        /// name and the title is plain.
        /// </summary>
        private string fileName;
        private const string FileFilter = "Parley negotiations (*.parley)|*.parley|All files (*.*)|*.*";

        public NegotiationControl NegotiationControl;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sidebarNavigationView = new Parley.View.SidebarNavigationView();
            this.viewPanel = new System.Windows.Forms.Panel();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenuItem });
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1191, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.saveMenuItem,
            this.printReportMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openMenuItem.Text = "&Open...";
            this.openMenuItem.Click += new System.EventHandler(this.openMenuItem_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            // 
            // printReportMenuItem
            // 
            this.printReportMenuItem.Name = "printReportMenuItem";
            this.printReportMenuItem.Text = "&Print Report...";
            this.printReportMenuItem.Click += new System.EventHandler(this.printReportMenuItem_Click);
            // 
            // sidebarNavigationView
            // 
            this.sidebarNavigationView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.sidebarNavigationView.Location = new System.Drawing.Point(8, 32);
            this.sidebarNavigationView.Name = "sidebarNavigationView";
            this.sidebarNavigationView.Size = new System.Drawing.Size(210, 207);
            this.sidebarNavigationView.TabIndex = 1;
            // 
            // viewPanel
            // 
            this.viewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.viewPanel.Location = new System.Drawing.Point(226, 32);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(957, 580);
            this.viewPanel.TabIndex = 2;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1191, 620);
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.sidebarNavigationView);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "Parley";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public Form1()
        {
            InitializeComponent();
            sidebarNavigationView.OnNavigateDataEntry = new SidebarNavigationView.navigateDataEntry(showDataEntry);
            sidebarNavigationView.OnNavigateAnalysis = new SidebarNavigationView.navigateAnalysis(showAnalysis);
            // The sidebar handlers are wired before the first negotiation is shown, so navigation
            // works from the start.
            showNegotiation(new Negotiation());
        }

        public Form1(string fileName)
            : this()
        {
            // The chained constructor has already shown an empty negotiation; a successful open
            // replaces it.
            openNegotiation(fileName);
        }

        /// <summary>
        /// Every negotiation shown gets fresh views and a fresh NegotiationControl, so no handler
        /// of the one before stays attached.
        /// </summary>
        private void showNegotiation(Negotiation negotiation)
        {
            // dataEntry and analysisView are always created together, so a null dataEntry marks
            // the first call and checking it covers both.
            viewPanel.Controls.Clear();
            if (dataEntry != null)
            {
                dataEntry.Dispose();
                analysisView.Dispose();
            }
            dataEntry = new DataEntry();
            analysisView = new AnalysisView();
            dataEntry.Dock = DockStyle.Fill;
            analysisView.Dock = DockStyle.Fill;
            // Each new negotiation opens on Data Entry, whichever view was showing before.
            analysisView.Visible = false;
            viewPanel.Controls.Add(dataEntry);
            viewPanel.Controls.Add(analysisView);
            NegotiationControl = new NegotiationControl();
            NegotiationControl.loadNegotiation(negotiation, dataEntry, analysisView);
            updateTitle();
        }

        private void showDataEntry(object sender, EventArgs e)
        {
            analysisView.Visible = false;
            dataEntry.Visible = true;
        }

        private void showAnalysis(object sender, EventArgs e)
        {
            dataEntry.Visible = false;
            analysisView.Visible = true;
        }

        private void updateTitle()
        {
            // For example, a fileName of C:\work\deal.parley gives the title Parley - deal.parley.
            this.Text = fileName == null ? "Parley" : "Parley - " + Path.GetFileName(fileName);
        }

        public void openNegotiation(string fileName)
        {
            Negotiation negotiation;
            using (FileStream stream = File.OpenRead(fileName))
            {
                // Nothing on the form changes until this read succeeds; a failing read leaves
                // fileName and the shown negotiation as they were.
                negotiation = (Negotiation)new BinaryFormatter().Deserialize(stream);
            }
            // Set before showNegotiation, whose updateTitle then shows the new name.
            this.fileName = fileName;
            showNegotiation(negotiation);
            // Cleared after showNegotiation, so the opened file starts as unchanged whatever the
            // loading step left in Dirty.
            negotiation.Dirty = false;
        }

        public void saveNegotiation(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                new BinaryFormatter().Serialize(stream, NegotiationControl.Negotiation);
            }
            this.fileName = fileName;
            // Reached only when the write completed; a failing write leaves Dirty set.
            NegotiationControl.Negotiation.Dirty = false;
            updateTitle();
        }

        /// <summary>
        /// Saves to the file of the last Open or Save, asking for a name the first time; false when
        /// the user cancelled.
        /// </summary>
        private bool save()
        {
            if (fileName == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = FileFilter;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    fileName = dialog.FileName;
                }
            }
            saveNegotiation(fileName);
            return true;
        }

        /// <summary>
        /// Asks whether unsaved changes are to be saved first; false when the user cancelled.
        /// </summary>
        private bool confirmDiscard()
        {
            if (!NegotiationControl.Negotiation.Dirty)
            {
                return true;
            }
            // The default case covers Cancel and closing the box, and both stop the caller.
            switch (MessageBox.Show(this, "The negotiation has unsaved changes. Save them first?", "Parley", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return save();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private void openMenuItem_Click(object sender, EventArgs e)
        {
            // Runs before the file dialog, so cancelling that dialog afterwards keeps the current
            // negotiation, already saved if Yes was chosen.
            if (!confirmDiscard())
            {
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = FileFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    openNegotiation(dialog.FileName);
                }
            }
        }

        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            // The result is ignored: a cancelled name dialog leaves everything as it was.
            save();
        }

        private void printReportMenuItem_Click(object sender, EventArgs e)
        {
            ReportDocument document = new ReportDocument();
            document.ReportMaker = new ParleyReportMaker(this);
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                // Mono's preview only logs a click on its print button (the button tagged 0), so
                // the document is printed here, past the preview's own print controller.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    foreach (System.Windows.Forms.Control control in preview.Controls)
                    {
                        if (control is ToolBar)
                        {
                            ((ToolBar)control).ButtonClick += delegate(object s, ToolBarButtonClickEventArgs args)
                            {
                                // The Tag is compared as a boxed int, so only a tag holding the
                                // integer 0 matches; a null tag does not.
                                if (0.Equals(args.Button.Tag))
                                {
                                    System.Drawing.Printing.PrintController previewController = document.PrintController;
                                    // The preview's controller is put back afterwards so the
                                    // preview can go on rendering pages.
                                    document.PrintController = new System.Drawing.Printing.StandardPrintController();
                                    document.Print();
                                    document.PrintController = previewController;
                                }
                            };
                        }
                    }
                }
                preview.ShowDialog(this);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!confirmDiscard())
            {
                // Cancelling keeps the window open with its unsaved changes.
                e.Cancel = true;
            }
        }
    }
}
