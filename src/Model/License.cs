/*
 * Loads licence details from application settings and derives a licence type by checking a
 * 13-character hash string. The hash holds a type digit in position 0, a day offset in characters
 * 2 to 5, and a six-character check string from position 7. The offset must match the stored
 * expiry date counted from a fixed epoch. The check string must equal the first six hex digits of
 * an MD5 over the licensee details. Every setter re-runs validateLicense, so the type always
 * reflects the current fields. Save writes the fields back to settings.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Parley.Properties;

namespace Parley.Model
{
    public class License
    {
        public License()
        {
            loadLicense();
        }
        DateTime Epoch = new DateTime(2005, 9, 21);

        public enum LicenseTypes {N,E,T,F};

        LicenseTypes licenseType;
        DateTime expiryDate;
        string licenseeName;
        string licenseeOrganization;
        string licenseHash;
        public LicenseTypes LicenseType
        {
            get { return licenseType; }
        }
        public DateTime ExpiryDate
        {
            get { return expiryDate; }
        }
        /// <summary>
        /// Write-only. The value counts days after Epoch, so 100 sets the expiry to Epoch plus 100
        /// days, and validation then runs again.
        /// </summary>
        public int ExpiryOffset
        {
            set { expiryDate = Epoch.AddDays(value);validateLicense(); }
        }
        public string LicenseeName
        {
            get { return licenseeName; }
            set { licenseeName=value;validateLicense(); }
        }
        public string LicenseeOrganization
        {
            get { return licenseeOrganization; }
            set { licenseeOrganization=value;validateLicense(); }
        }
        public string LicenseHash
        {
            get { return licenseHash; }
            // A 13-character value also resets the expiry from characters 2 to 5, so the offset
            // and the expiry agree. A non-numeric offset sets the type to N. A value of any other
            // length leaves the expiry unchanged and fails validation.
            set
            {
                licenseHash = value;
                if (value.Length == 13)
                {
                    try { ExpiryOffset = Int32.Parse(value.Substring(2, 4)); licenseHash = value; }
                    catch { licenseType = LicenseTypes.N; }
                }
                validateLicense();
            }
        }
        private void loadLicense()
        {
            licenseType = (LicenseTypes) Settings.Default.licenseType;
            licenseHash = Settings.Default.license;
            expiryDate = Settings.Default.expiryDate;
            licenseeName = Settings.Default.licenseeName;
            licenseeOrganization = Settings.Default.licenseeOrganization;
            validateLicense();
        }

        /// <summary>
        /// Returns type N when the length is wrong, the offset is not numeric, or the expiry does
        /// not match the offset. Returns E once the expiry has passed. Otherwise the first
        /// character must parse to a type. The check string is then rebuilt from the name, the
        /// organisation, a fixed salt, the type's enum name (via string concatenation) and the
        /// offset.
        /// </summary>
        private void validateLicense()
        {
            int hashOffset;
            if(licenseHash.Length!=13 ||
                  !Int32.TryParse(licenseHash.Substring(2, 4), out hashOffset) ||
                  expiryDate != Epoch.AddDays(hashOffset)
                ){
                licenseType = LicenseTypes.N;
            }else{
                int compareVal = DateTime.Compare(expiryDate,DateTime.Now);

                if(DateTime.Compare(expiryDate,DateTime.Now)<0)
                    {
                        licenseType=LicenseTypes.E;
                    }
                    else
                    {
                string MD5Check = licenseHash.Substring(7);

                int expiryOffset = Int32.Parse(licenseHash.Substring(2, 4));
                LicenseTypes lt;
                try {
                    lt = (LicenseTypes)Int32.Parse(licenseHash.Substring(0, 1));
                }
                catch { licenseType = LicenseTypes.N; return; }

                string testCase= licenseeName + licenseeOrganization + "LICENSE_SALT_PLACEHOLDER" +lt+ expiryOffset;

                if (GeneratePHPCompatibleMD5(testCase).Substring(0,6) != MD5Check)
                {
                    licenseType = LicenseTypes.N;
                }
                else
                {
            if (licenseType==LicenseTypes.T && expiryDate < DateTime.Now)
            {
                // It's expired.
                licenseType = LicenseTypes.E;
            }else
            licenseType = lt;
                }
                    }

            }

            
        }
        /// <summary>
        /// Writes each hash byte as two lowercase hex digits, giving 32 characters. The input is
        /// encoded with Encoding.Default, so the hashed bytes for non-ASCII names depend on that
        /// encoding.
        /// </summary>
        private string GeneratePHPCompatibleMD5(string sourceText)
        {
            MD5 md5 = MD5.Create();
            byte[] bytText = md5.ComputeHash(Encoding.Default.GetBytes(sourceText));

            StringBuilder hexText = new StringBuilder();
            for (int i = 0; i < bytText.Length; i++)
            {
                hexText.AppendFormat("{0:x2}", bytText[i]);
            }
            return hexText.ToString();
        }

        /// <summary>
        /// Stores the type as an int, so loadLicense can cast it back. Settings.Default.Save
        /// persists the values.
        /// </summary>
        internal void Save()
        {
            Settings.Default.license=licenseHash;
            Settings.Default.licenseType=(int) licenseType;
            Settings.Default.licenseeName=licenseeName;
            Settings.Default.licenseeOrganization=licenseeOrganization;
            Settings.Default.expiryDate=expiryDate;
            Settings.Default.Save();
        }
    }
}
