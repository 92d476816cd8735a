/*
 * Activates, validates and releases a license for this computer, which is identified by its
 * machine name, and falls back to a built-in evaluation key when no valid license is found. Every
 * method works through the one shared lv validator, whose library state changes with each validate
 * call. Results are kept in the public key, response and status fields. Activate and
 * ManualActivate store keys and then call ValidateLicense. ValidateLicense re-reads the stored
 * license and may run CheckDemoLicense. Release undoes an activation both online and locally.
 */
using System;
using QLM;
using InteractiveStudios.QlmLicenseLib;
using System.Windows.Forms;

namespace SolsaTor
{
    public class LicenseHandler
    {
        /// <summary>
        /// Shared by all methods; its QlmLicense object holds the encryption key and the last
        /// validated key between calls.
        /// </summary>
        public LicenseValidator lv = new LicenseValidator();

        /// <summary>
        /// Set by Activate, refreshed from lv by ValidateLicense and cleared to empty by Release.
        /// </summary>
        public string ActivationKey = string.Empty;
        public string ComputerKey = string.Empty;

        private string qlmVersion = "5.0.00";
        private string qlmUserData = string.Empty;

        private string webServiceUrl = "http://license.vendor.example/qlmservice.asmx";

        private string communicationEncryptionKey = "{COMMUNICATION-ENCRYPTION-KEY-PLACEHOLDER}";
         
        //Automatic demo
        private string DemoLicense = "DEMO-LICENSE-KEY-PLACEHOLDER";

        //License status informations
        public string Demostatusmessage = string.Empty;
        /// <summary>
        /// Starts as Invalid and becomes LicenseOk only in ValidateLicense; CheckDemoLicense may
        /// set it to Invalid or DemoKey.
        /// </summary>
        public LicenseStatus Licensestatus = LicenseStatus.Invalid;
        public LicenseStatus DemoLicensestatus = LicenseStatus.DemoKey;

        //Activations procedure
        public string ActivationResponse = string.Empty;
        
        /// <summary>
        /// Checks if the license server can be contacted
        /// </summary>
        /// <returns></returns>
        public bool CheckOnlineStatus()
        {
            string pingMessage = string.Empty;
            DateTime pingDate = System.DateTime.MinValue;
            // Any exception from the ping, such as a network failure, is reported as offline. The
            // ping message and date are discarded.
            try
            {
                return this.lv.QlmLicense.Ping(webServiceUrl, ref pingMessage, ref pingDate);
            }
            catch
            {
                return false;
            }
        }

        protected string GetMachineID()
        {
            return Environment.MachineName;
        }


        /// <summary>
        /// Checks the activation key with the license server
        /// </summary>
        /// <param name="Activationkey">the activation key</param>
        /// <returns></returns>
        public bool IsLicenseKeyValid(string Activationkey)
        {
            string machineID = Environment.MachineName;
            string xmlResponse = string.Empty;
            // Set before every server call, so each request uses the same communication key.
            this.lv.QlmLicense.CommunicationEncryptionKey = communicationEncryptionKey;
            this.lv.QlmLicense.IsLicenseKeyValid(webServiceUrl, Activationkey, ref xmlResponse);
            // An empty reply counts as invalid without parsing. Exceptions from the server call
            // are not caught here; in Activate they reach the outer catch.
            if (string.IsNullOrEmpty(xmlResponse))
            {
                return false;
            }
            ILicenseInfo responseInfo = new LicenseInfo();
            string responseMessage = string.Empty;
            // Only the parse outcome is returned; the parsed info and message are dropped.
            if (this.lv.QlmLicense.ParseResults(xmlResponse, ref responseInfo, ref responseMessage))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Activates the Key online
        /// </summary>
        /// <param name="Activationkey"></param>	
        public bool Activate(string Activationkey)
        {
            // we use the computer name as machine ID Key
            string machineID = Environment.MachineName;
            string xmlResponse = string.Empty;
            bool ok = false;

            // The outer catch covers failures of the validity check and sets LicenseOnlineFailure.
            // The inner catch covers the activation call and appends the exception text. In both
            // cases ok stays false.
            try
            {
                if (!this.IsLicenseKeyValid(Activationkey))
                {
                    this.ActivationResponse = HardStrings.LicenseInvalidActivtionKey;
                }
                else
                {
                    try
                    {
                        this.lv.QlmLicense.CommunicationEncryptionKey = communicationEncryptionKey;
                        // The machine name is passed as both machine arguments.
                        this.lv.QlmLicense.ActivateLicense(webServiceUrl, Activationkey, machineID, machineID, qlmVersion, qlmUserData, ref xmlResponse);
                        ILicenseInfo responseInfo = new LicenseInfo();
                        string responseMessage = string.Empty;
                        if (this.lv.QlmLicense.ParseResults(xmlResponse, ref responseInfo, ref responseMessage))
                        {
                            this.ActivationResponse = responseMessage;
                            // store the activation key and the computer key
                            this.ActivationKey = Activationkey;
                            this.ComputerKey = responseInfo.ComputerKey;
                            // Persists the pair locally so that the later ValidateLicense call, or
                            // a later start, can find it.
                            this.lv.QlmLicense.StoreKeys(this.ActivationKey, this.ComputerKey);
                            ok = true;
                        }
                        else
                        {
                            // A failed parse clears only ComputerKey. ActivationResponse carries
                            // the library's message.
                            this.ComputerKey = string.Empty;
                            this.ActivationResponse = responseMessage;
                            ok = false;
                        }
                        // Re-reads the stored license, so ActivationKey and ComputerKey end up
                        // holding lv's values rather than those assigned above.
                        this.ValidateLicense();
                    }
                    catch (Exception ex)
                    {
                        this.ActivationResponse = HardStrings.LicenseActivationFailure + " " + ex.Message;
                    }
                }
            }
            catch
            {
                this.ActivationResponse = HardStrings.LicenseOnlineFailure;
            }
            return ok;
        }

        /// <summary>
        /// Activiates the Key Manual
        /// </summary>
        /// <param name="Activationkey"></param>
        /// <param name="machineID"></param>
        /// <param name="machineKey"></param>	
        public bool ManualActivate(string Activationkey, string machineID, string machineKey)
        {
            string responseMessage = string.Empty;
            bool validateResult = false;
            bool ok = false;

            // Checks the given key and machine key through lv.ValidateLicense, with no
            // ActivateLicense call. The keys are stored only if that check passes.
            if (lv.ValidateLicense(Activationkey, machineKey, machineID,ref validateResult, ref responseMessage))
            {
                ActivationResponse = HardStrings.LicenseActivationSuccess;
                this.lv.QlmLicense.StoreKeys(Activationkey, machineKey);
                ok = true;
            }
            else
            {
                // The failure text and the library's message are joined on separate lines. The
                // method then revalidates whether the check passed or failed.
                this.ActivationResponse = HardStrings.LicenseActivationFailure + Environment.NewLine + responseMessage;
                ok = false;
            }
            //revalidate
            this.ValidateLicense();
            return ok;
        }

        /// <summary>
        /// Deactivates the key
        /// </summary>
        public bool Release()
        {
            // deactivate the license online
            string xmlResponse = string.Empty;
            this.lv.QlmLicense.CommunicationEncryptionKey = this.communicationEncryptionKey;
			// The server reply is not inspected, so the local cleanup below runs, and the method
			// returns true, whatever the server answered.
			this.lv.QlmLicense.ReleaseLicense(this.webServiceUrl, this.ActivationKey, Environment.MachineName, ref xmlResponse);    
		
            //delete the locally cached keys    
            this.ActivationResponse = HardStrings.LicenseRelease;
            // Local keys are deleted after the online release, so the stored keys are still
            // present when the server call is made.
            this.lv.DeleteKeys();   
    
            // and clear the library state    
            this.lv.QlmLicense.ValidateLicense(string.Empty);
            this.ComputerKey = string.Empty;
            this.ActivationKey = string.Empty;
            return true;
        }

        /// <summary>
        /// Validation
        /// </summary>
        /// <returns></returns>
        public LicenseStatus ValidateLicense()
        {
            //1. Check the stored license
            bool checkedOnline = false;
            string responseMessage = string.Empty;
            // checkedOnline and responseMessage are filled by the call; keys found in storage are
            // then copied into this object's fields.
            bool activationOk = this.lv.ValidateLicenseAtStartup(Environment.MachineName, ref checkedOnline, ref responseMessage);
            this.ActivationKey = this.lv.ActivationKey;
            this.ComputerKey = this.lv.ComputerKey;
            LicenseStatus stat = LicenseStatus.Invalid;

            // Case trace: activationOk true and checkedOnline false skips the demo check and gives
            // LicenseOk. With both true, CheckDemoLicense still runs, updating the demo fields and
            // library state, but the block below overrides the result to LicenseOk. With
            // activationOk false, the demo result is returned unchanged.
            if (checkedOnline || !activationOk)
            {
                stat = CheckDemoLicense();
            }
            if (activationOk)
            {
                this.Licensestatus = LicenseStatus.LicenseOk;
                stat = LicenseStatus.LicenseOk;
            }
            return stat;
        }

        /// <summary>
        /// Demo mode
        /// </summary>
        private LicenseStatus CheckDemoLicense()
        {
            //Validate license
            this.lv.QlmLicense.ValidateLicense(this.DemoLicense);
            // Status flags are read as an int and tested bit by bit with IsTrue.
            int licenseStatus = (int)this.lv.QlmLicense.GetStatus();
            LicenseStatus retVal = LicenseStatus.Invalid;

            //Timed Key Expired?
            if (IsTrue(licenseStatus, 8) ||
                IsTrue(licenseStatus, 16) ||
                IsTrue(licenseStatus, 32) ||
                IsTrue(licenseStatus, 256) ||
                IsTrue(licenseStatus, 128))
            {
                // This branch marks the demo as expired but leaves retVal as Invalid. It is tested
                // before flag 4, so a status of 12 (4|8) lands here and not in the days-left
                // branch.
                DemoLicensestatus = LicenseStatus.Expired;
                Licensestatus = LicenseStatus.Invalid;
            }
            else
                if (IsTrue(licenseStatus, 4))
                {
                    // Fewer than one day left returns Expired without changing Licensestatus.
                    if (lv.QlmLicense.DaysLeft < 1)
                    {
                        DemoLicensestatus = LicenseStatus.Expired;
                        retVal = LicenseStatus.Expired;
                        Demostatusmessage = HardStrings.LicenseDemoMessageThanks + Environment.NewLine +
                                            HardStrings.LicenseDemoMessageExpired;
                    }
                    else
                    {
                        DemoLicensestatus = LicenseStatus.DemoKey;
                        Licensestatus = LicenseStatus.DemoKey;
                        retVal = LicenseStatus.DemoKey;
                        // "%1" in the expiry text is replaced by the day count; for example, 12
                        // days left yields "12" in its place.
                        Demostatusmessage = HardStrings.LicenseDemoMessageThanks + Environment.NewLine +
                                            HardStrings.LicenseDemoMessageEvaluation + Environment.NewLine +
                                            HardStrings.LicenseDemoMessageExpires.Replace("%1", lv.QlmLicense.DaysLeft.ToString());
                    }
                }
            // If no tested flag is set, the result is Invalid and no status field is changed.
            return retVal;
        }

        /// <summary>
        /// Compares the License status flags with the specified mask
        /// </summary>
        /// <param name="nVal1"></param>
        /// <param name="nVal2"></param>
        /// <returns></returns>
        public bool IsTrue(int nVal1, int nVal2)
        {
            // Returns true when every mask bit is set in the value, or when the value's bits all
            // lie within the mask. For example, IsTrue(12, 4): 12 & 4 = 4 equals the mask, so it
            // returns true. IsTrue(2, 4): 2 & 4 = 0 matches neither 4 nor 2, so it returns false.
            if (((nVal1 & nVal2) != nVal2) && ((nVal1 & nVal2) != nVal1))
                return false;
            else
                return true;
        }
    }
}
