/*
 * Holds the product license for this machine in one shared instance that the static constructor
 * builds. Loading reads a license file and decrypts it with the OS serial as one input; on any
 * failure it tries an encrypted value in the application settings instead. The decrypted text is
 * split on '*' into product key, machine ID, expiry and an optional signature. IsLicensedForKey
 * compares only the product key and the expiry.
 */
namespace GalreBex
{
    using System;
    using System.IO;
    using Evrovo;
    using Evrovo.Utility;
    using PeldaRix;
    using CipherUtility = Evrovo.Utility.CipherUtility;

    public class EvrovoLicense
    {
        /// <summary>
        /// Assigned once by the static constructor.
        /// </summary>
        public static EvrovoLicense license;

        private string machineId;
        private string productKey;
        private DateTime? expiryDate;
        private string signature;

        public string ProductKey
        {
            get
            {
                return this.productKey;
            }
        }

        public DateTime? ExpiryDate
        {
            get
            {
                return this.expiryDate;
            }
        }

        public string MachineId
        {
            get
            {
                return this.machineId;
            }
        }

        /// <summary>
        /// Computed on every read from the OS serial and passed to decryption, so the result
        /// depends on the machine it runs on.
        /// </summary>
        public static string ThisMachineId
        {
            get
            {
                return Utility.GetOSSerial();
            }
        }

        private EvrovoLicense()
        {
            this.Load();
        }
        
        /// <summary>
        /// Example: with a matching key and a parsed expiry earlier than now, this returns false;
        /// with a matching key and no parsed expiry, it returns true.
        /// </summary>
        public bool IsLicensedForKey(string productKey)
        {
            if (productKey == null || this.productKey != productKey)
            {
                return false;
            }

            // If the product key matches, then we know we have a valid license
            // file and that the product key is not null. The only thing left to
            // check here is the expiration date.
            if (this.expiryDate != null && this.expiryDate < System.DateTime.Now)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Fields are not cleared first, so if both sources fail, any values from an earlier load
        /// remain.
        /// </summary>
        public void Load()
        {
            try
            {
                string licenseFile = LicenseStorage.GetLicenseFilePath();
                string fileText = File.ReadAllText(licenseFile);
                string decryptedFileText = CipherUtility.Decrypt<System.Security.Cryptography.AesManaged>(fileText, ThisMachineId, "LICENSE_PASSPHRASE_PLACEHOLDER");
                LoadDecryptedLicenseText(decryptedFileText);
            }
            catch (Exception)
            {
                // Any exception, including a missing file, a read error or a failed decrypt, falls
                // back to the settings value.
                this.LoadOldLicenseData();
            }
        }
        
        private void LoadOldLicenseData()
        {
            try
            {
                string text = EvrovoSettings.Default.License;
                string decryptedLicenseText = CipherUtility.Decrypt<System.Security.Cryptography.AesManaged>(text, ThisMachineId, "LICENSE_PASSPHRASE_PLACEHOLDER");
                this.LoadDecryptedLicenseText(decryptedLicenseText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears only the in-memory fields; the license file and the settings are not touched.
        /// </summary>
        public void Unload()
        {
            this.productKey = null;
            this.machineId = null;
            this.expiryDate = null;
            this.signature = null;
        }

        private void LoadDecryptedLicenseText(string tempString)
        {
            // Example: "a*K*M*E" splits into four parts; index 0 is ignored, K and M are stored,
            // and E sets the expiry only if it parses. With fewer than four parts, no field
            // changes.
            String[] strArr = tempString.Split('*');
            if (strArr.Length > 3)
            {
                this.productKey = strArr[1];
                this.machineId = strArr[2];

                DateTime parsed;
                if (DateTime.TryParse(strArr[3], out parsed))
                {
                    this.expiryDate = parsed;
                }

                if (strArr.Length > 4)
                {
                    this.signature = strArr[4];
                }
            }
        }

        /// <summary>
        /// Runs once before first use of the class, so the license loads on the first access to any
        /// static member.
        /// </summary>
        static EvrovoLicense()
        {
            license = new EvrovoLicense();
        }
    }
}
