/*
 * Checks that the licence dialog rejects an invalid key and an expired key, leaves the licence
 * type as each case sets it, explains why in its message label, and stays open.
 */
using Parley.Model;
using Xunit;

namespace Parley.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void TheLicenceDialogRefusesAnInvalidAndAnExpiredKey()
        {
            License license = new License();
            // A new License starts as type N before any key is entered.
            Assert.Equal(License.LicenseTypes.N, license.LicenseType);
            using (LicenseForm form = new LicenseForm(license))
            {
                form.Show();
                form.nameTextBox.Text = "Ann";
                form.organizationTextBox.Text = "Acme";

                form.keyTextBox.Text = "12345";
                form.okButton.PerformClick();
                Assert.Equal(License.LicenseTypes.N, license.LicenseType);
                Assert.Contains("not valid", form.messageLabel.Text);

                // This key is accepted as a key but judged expired, so the type becomes E, yet the
                // dialog still does not close with OK.
                form.keyTextBox.Text = "3-0001-abcdef";
                form.okButton.PerformClick();
                Assert.Equal(License.LicenseTypes.E, license.LicenseType);
                Assert.Contains("expired", form.messageLabel.Text);
                Assert.True(form.Visible);
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, form.DialogResult);
            }
        }
    }
}
