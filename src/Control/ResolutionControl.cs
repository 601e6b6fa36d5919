/*
 * Keeps a resolutions table and its add, delete and compare buttons in step with the currently
 * selected issue. issueWasSelected swaps the issue, moves the added and removed listeners to it,
 * and rebuilds one row per resolution. Each row carries its resolution in Tag and each value cell
 * carries its party, which is how the removal and value-change handlers find what to update. Add
 * is enabled while an issue is selected, delete while exactly one row is selected, and compare
 * while the issue holds at least two resolutions. Column headers follow the two parties' names.
 */
using System;
using System.Collections.Generic;
using XPTable.Models;
using Parley.View;
using Parley.Control;
using System.Windows.Forms;
using Parley.Model;

namespace Parley.Control
{
    public class ResolutionControl
    {

        /// <summary>
        /// Null while no issue is selected. The add and compare handlers read it, and only
        /// issueWasSelected changes it.
        /// </summary>
        private Parley.Model.Issue issue = null;
        private Parley.Control.NegotiationControl negotiationControl;

        private Button addResolutionButton;
        private Button deleteResolutionButton;
        private Button compareResolutionsButton;
        private XPTable.Models.Table resolutionsTable;

        /// <summary>
        /// Last resolution that was the single selection. The delete handler removes it through its
        /// own Issue.
        /// </summary>
        private Resolution selectedResolution;

        public ResolutionControl(Parley.Control.NegotiationControl negCon,
                                 XPTable.Models.Table resTable,
                                 Button addResolutionButton,
                                 Button deleteResolutionButton,
                                Button compareResolutionsButton)
        {

            negotiationControl = negCon;            
            resolutionsTable = resTable;
            resolutionsTable.HeaderRenderer = new XPTable.Renderers.GradientHeaderRenderer(); // special rendering
       
            this.compareResolutionsButton = compareResolutionsButton;
            this.compareResolutionsButton.Enabled = false;
            this.compareResolutionsButton.Click += compareResolutionsButton_Click;

            this.addResolutionButton = addResolutionButton;
            this.deleteResolutionButton = deleteResolutionButton;
            this.addResolutionButton.Click += addResolutionButton_Click;
            this.deleteResolutionButton.Click += new EventHandler(deleteResolutionButton_Click);

            this.deleteResolutionButton.Enabled = false;
            this.addResolutionButton.Enabled = false;
            
            // Columns 1 and 2 hold the first and second party's values, and each gets a renderer
            // bound to that party. Column 0 holds the description.
            RatingCellRenderer firstPartyCellRenderer = new RatingCellRenderer(negotiationControl.Negotiation.Parties[0]);
            RatingCellRenderer secondPartyCellRenderer = new RatingCellRenderer(negotiationControl.Negotiation.Parties[1]);
            
            
            resolutionsTable.ColumnModel.Columns[1].Renderer = firstPartyCellRenderer;
            resolutionsTable.ColumnModel.Columns[2].Renderer = secondPartyCellRenderer;

            resolutionsTable.ColumnModel.Columns[1].Text = "Value for " + negotiationControl.Negotiation.Parties[0].ToString();
            resolutionsTable.ColumnModel.Columns[2].Text = "Value for " + negotiationControl.Negotiation.Parties[1].ToString();
            
            // EditingStopped commits an edited description, and SelectionChanged drives the delete
            // button.
            resolutionsTable.EditingStopped += new XPTable.Events.CellEditEventHandler(tableWasEdited);
            resolutionsTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(resolutionWasSelected);

            // Either party's name change rebuilds both headers from the parties, so the handler
            // ignores its argument.
            negotiationControl.Negotiation.Parties[0].OnNameChanged += new Party.nameChanged(partyNameChanged);
            negotiationControl.Negotiation.Parties[1].OnNameChanged += new Party.nameChanged(partyNameChanged);

        }
        

        public void partyNameChanged(Party party)
        {
            resolutionsTable.ColumnModel.Columns[1].Text = "Value for " + negotiationControl.Negotiation.Parties[0].ToString();
            resolutionsTable.ColumnModel.Columns[2].Text = "Value for " + negotiationControl.Negotiation.Parties[1].ToString();

        }
        //triggered when the resolution is edited
        void tableWasEdited(object sender, XPTable.Events.CellEditEventArgs e)		
        {
            XPTable.Models.Cell senderCell = (XPTable.Models.Cell)sender;


            XPTable.Editors.TextCellEditor textEditor = e.Editor as XPTable.Editors.TextCellEditor;


            // Only an uncommitted, non-cancelled edit is copied. The row Tag is cast to
            // StringResolution and the editor is read as a TextCellEditor, so rows and editors are
            // expected to be of those kinds.
            if (!e.Cancel)                
            {
                StringResolution resolution = (StringResolution)senderCell.Row.Tag;
                resolution.Description = textEditor.TextBox.Text;
            }

        }




        /// <summary>
        /// This does not touch the table. Rows are added in resolutionWasAdded, the handler for the
        /// selected issue's OnResolutionAdded.
        /// </summary>
        public void addResolutionButton_Click(object sender, EventArgs e)
        {
            StringResolution resolution = new StringResolution();

            resolution.Description = "New Resolution";

            issue.addResolution(resolution);            

        }

        /// <summary>
        /// A fresh Comparisons is built on each click, and it gets the negotiation control before
        /// it compares the current issue's resolutions.
        /// </summary>
        public void compareResolutionsButton_Click(object sender, EventArgs e)    
        {           
            Comparisons controller = new Comparisons();
            controller.NegotiationControl = this.negotiationControl;
            controller.compareResolutionsForIssue(issue);
              
        }

        /// <summary>
        /// Comparing needs two resolutions. For example, with one resolution Count is 1, 1 &lt; 2
        /// holds, and the button stays off.
        /// </summary>
        private void resetCompareResolutionsButton()
        {
            if (issue == null)
            {
                compareResolutionsButton.Enabled = false;
            } else if (issue.Resolutions.Count < 2)
            {
                compareResolutionsButton.Enabled = false;
            } else
            {
                compareResolutionsButton.Enabled = true;
            }
        }

        /// <summary>
        /// Removal goes through the resolution's own Issue. The row leaves the table in
        /// resolutionWasRemoved.
        /// </summary>
        public void deleteResolutionButton_Click(object sender, EventArgs e)
        {
            selectedResolution.Issue.removeResolution(selectedResolution);
        }

        public void issueWasSelected(Issue issue)
        {

            // Detaching from the previous issue first keeps its later add and remove events from
            // changing this table.
            if (this.issue != null)
            {
                this.issue.OnResolutionAdded -= new Issue.resolutionAdded(resolutionWasAdded);
                this.issue.OnResolutionRemoved -= new Issue.resolutionRemoved(resolutionWasRemoved);
            }
                
            // For null, the table is emptied, add is disabled, and the placeholder asks for an
            // issue.
            if (issue == null)
            {
                this.issue = null;

                resolutionsTable.TableModel.Rows.Clear();

                addResolutionButton.Enabled = false;

                resolutionsTable.NoItemsText = "Select an Issue";
                resetCompareResolutionsButton();
                
            }
            else
            {
                //remove the listener for resolutionAdded events from the previously selected model
                if (this.issue != null)
                {
                    this.issue.OnResolutionAdded -= new Issue.resolutionAdded(resolutionWasAdded);    
                }

                this.issue = issue;
                
                //add new listeners
                issue.OnResolutionAdded += new Issue.resolutionAdded(resolutionWasAdded);
                issue.OnResolutionRemoved += new Issue.resolutionRemoved(resolutionWasRemoved);
                
                addResolutionButton.Enabled = true;

                // Rows from the previous issue are cleared before the table is rebuilt from
                // issue.Resolutions in list order.
                resolutionsTable.TableModel.Rows.Clear();
                // NoItemsText is only shown while the table has no rows, so it is also right once
                // the last resolution is deleted.
                resolutionsTable.NoItemsText = "Click \"Add Resolution\" to add resolutions";


                
                foreach (Resolution resolution in issue.Resolutions)
                {
                    this.addRowForResolution(resolution);

                }
                resetCompareResolutionsButton();
            }


        }

        private void resolutionWasSelected(object sender, EventArgs e)
        {
            // With zero or several rows selected, delete is disabled, but selectedResolution keeps
            // its last value.
            if (this.resolutionsTable.TableModel.Selections.SelectedItems.Length == 1)
            {
                this.selectedResolution = (Resolution)this.resolutionsTable.TableModel.Selections.SelectedItems[0].Tag;
                this.deleteResolutionButton.Enabled = true;
            }
            else
            {
                this.deleteResolutionButton.Enabled = false;
            }
                
        }

        private void resolutionWasAdded(Resolution resolution)
        {
            this.addRowForResolution(resolution);
            resetCompareResolutionsButton();
        }

        /// <summary>
        /// The row is matched by reference on Tag, and only the first match is removed. The return
        /// leaves the loop right after the Rows collection changes.
        /// </summary>
        private void resolutionWasRemoved(Resolution resolution)
        {
            resetCompareResolutionsButton();
            foreach (Row row in this.resolutionsTable.TableModel.Rows) 
            {
                if (row.Tag == resolution)
                {
                    this.resolutionsTable.TableModel.Rows.Remove(row);
                    return;
                }
            }
        }



        /// <summary>
        /// The row layout is cell 0 for the description text, then cells 1 and 2 for the first and
        /// second party's value. Each value cell holds its party in Tag so
        /// resolutionValueWasChanged can match it.
        /// </summary>
        private void addRowForResolution(Resolution resolution)
        {
            Row row = new Row();            
            row.Tag = resolution;
            // Each row listens for its resolution's value changes, so the party cells stay
            // current. Rows are rebuilt at each selection, so the handler is taken off first.
            resolution.OnComparableValueChanged -= new Comparable.comparableValueChanged(resolutionValueWasChanged);
            resolution.OnComparableValueChanged += new Comparable.comparableValueChanged(resolutionValueWasChanged);
            
            

            Cell resolutionCell = new Cell(resolution.ToString());
            Cell firstPartyScore = new Cell(resolution.value(negotiationControl.Negotiation.Parties[0]));
            firstPartyScore.Tag = negotiationControl.Negotiation.Parties[0];
            Cell secondPartyScore = new Cell(resolution.value(negotiationControl.Negotiation.Parties[1]));
            secondPartyScore.Tag = negotiationControl.Negotiation.Parties[1];
            row.Cells.Add(resolutionCell);
            row.Cells.Add(firstPartyScore);
            row.Cells.Add(secondPartyScore);  
            this.resolutionsTable.TableModel.Rows.Add(row);
        }

        /// <summary>
        /// Finds the row whose Tag is the resolution, then the cell whose Tag is the changed party.
        /// The value is reread from the model rather than taken from oldValue. The description cell
        /// has no Tag, so it never matches.
        /// </summary>
        private void resolutionValueWasChanged(double oldValue, Parley.Model.Party party, Comparable resolution, bool updateOther)
        {
            foreach (Row row in this.resolutionsTable.TableModel.Rows)
            {
                if (row.Tag == resolution)
                {
                    foreach (Cell cell in row.Cells) 
                    {
                        if (cell.Tag == party)
                        {
                            cell.Data = resolution.value(party);
                            this.resolutionsTable.Refresh();
                            return;
                        }
                    }
                }                
            }
        }

    }
}
