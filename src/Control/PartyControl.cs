/*
 * Binds two text boxes to the names of the negotiation's first and second party. The constructor
 * fills each box from its party, then every change to a box's text is written back as that party's
 * Name, so the model follows the typing live.
 */
using System;
using Parley.Control;
using Parley.Model;
using System.Windows.Forms;

namespace Parley.Control
{
    public class PartyControl
    {
        //the textboxes containing the names of the parties
        private TextBox firstPartyTextBox;
        private TextBox secondPartyTextBox;

        //control object
        NegotiationControl negotiationControl;
        


        /// <summary>
        /// The boxes are filled before the handlers are attached, so setting their initial text
        /// does not write back into the model.
        /// </summary>
        public PartyControl(NegotiationControl negCon, TextBox first, TextBox second)
        {
            negotiationControl = negCon;
            firstPartyTextBox = first;
            secondPartyTextBox = second;

            firstPartyTextBox.Text = negotiationControl.Negotiation.Parties[0].ToString();
            secondPartyTextBox.Text = negotiationControl.Negotiation.Parties[1].ToString();
            
            firstPartyTextBox.TextChanged += new EventHandler(partyNameChanged);
            secondPartyTextBox.TextChanged += new EventHandler(partyNameChanged);
        }

        //we want a live update of the name-changes

        private void partyNameChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;

            // Any sender other than the first box is treated as the second party's box.
            if (sender == firstPartyTextBox)
            {
                negotiationControl.Negotiation.Parties[0].Name = box.Text;
            }
            else
            {
                negotiationControl.Negotiation.Parties[1].Name = box.Text;
            }


        }
    }
}
