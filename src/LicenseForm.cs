/*
 * Copies the three text boxes into the License on each OK and lets its LicenseType judge them; the
 * form only reports the outcome in messageLabel and stays open until the type is T or F.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Parley.Model;

namespace Parley
{
    /// <summary>
    /// Asks for the licence when there is no valid one. It closes with OK only once the License
    /// holds a valid key, which is then saved; Cancel ends the program.
    /// </summary>
    public class LicenseForm : Form
    {
        private Label introLabel;
        private Label nameLabel;
        private Label organizationLabel;
        private Label keyLabel;
        public TextBox nameTextBox;
        public TextBox organizationTextBox;
        public TextBox keyTextBox;
        public Label messageLabel;
        public Button okButton;
        public Button cancelButton;

        private License license;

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
            this.introLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.organizationLabel = new System.Windows.Forms.Label();
            this.keyLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.organizationTextBox = new System.Windows.Forms.TextBox();
            this.keyTextBox = new System.Windows.Forms.TextBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // introLabel
            // 
            this.introLabel.Location = new System.Drawing.Point(12, 9);
            this.introLabel.Name = "introLabel";
            this.introLabel.Size = new System.Drawing.Size(360, 30);
            this.introLabel.TabIndex = 0;
            this.introLabel.Text = "Parley needs a valid licence. Please enter the licence you received.";
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(12, 48);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(110, 45);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(262, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // organizationLabel
            // 
            this.organizationLabel.AutoSize = true;
            this.organizationLabel.Location = new System.Drawing.Point(12, 74);
            this.organizationLabel.Name = "organizationLabel";
            this.organizationLabel.Text = "Organisation:";
            // 
            // organizationTextBox
            // 
            this.organizationTextBox.Location = new System.Drawing.Point(110, 71);
            this.organizationTextBox.Name = "organizationTextBox";
            this.organizationTextBox.Size = new System.Drawing.Size(262, 20);
            this.organizationTextBox.TabIndex = 2;
            // 
            // keyLabel
            // 
            this.keyLabel.AutoSize = true;
            this.keyLabel.Location = new System.Drawing.Point(12, 100);
            this.keyLabel.Name = "keyLabel";
            this.keyLabel.Text = "Licence key:";
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new System.Drawing.Point(110, 97);
            this.keyTextBox.Name = "keyTextBox";
            this.keyTextBox.Size = new System.Drawing.Size(262, 20);
            this.keyTextBox.TabIndex = 3;
            // 
            // messageLabel
            // 
            this.messageLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.messageLabel.Location = new System.Drawing.Point(12, 126);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(360, 20);
            this.messageLabel.TabIndex = 4;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(216, 154);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 154);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // LicenseForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 189);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.keyTextBox);
            this.Controls.Add(this.keyLabel);
            this.Controls.Add(this.organizationTextBox);
            this.Controls.Add(this.organizationLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.introLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parley licence";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public LicenseForm(License license)
        {
            InitializeComponent();
            this.license = license;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            license.LicenseeName = nameTextBox.Text;
            license.LicenseeOrganization = organizationTextBox.Text;
            // The entries are written into the License even when they prove invalid, so after
            // Cancel the caller's License holds the last attempt.
            license.LicenseHash = keyTextBox.Text;
            if (license.LicenseType == License.LicenseTypes.T || license.LicenseType == License.LicenseTypes.F)
            {
                license.Save();
                // ShowDialog returns this OK; the Cancel button needs no handler, because its
                // DialogResult closes the form with Cancel.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (license.LicenseType == License.LicenseTypes.E)
            {
                // Either message leaves the form open for another try.
                messageLabel.Text = "This licence has expired.";
            }
            else
            {
                messageLabel.Text = "This licence key is not valid.";
            }
        }
    }
}
