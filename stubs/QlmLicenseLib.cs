// Stand-in for the QLM licence library (namespaces QLM and InteractiveStudios.QlmLicenseLib) and
// its licence server, with only the members LicenseHandler and LicenseForm call. It always
// refuses: no key is stored, and every key is invalid.
using System;
using System.Xml;

namespace InteractiveStudios.QlmLicenseLib
{
    /// <summary>
    /// Status flags of the last validated key. LicenseHandler reads 4 as a usable evaluation key
    /// and the bits 8, 16, 32, 128 and 256 as a key that cannot be used.
    /// </summary>
    [Flags]
    public enum ELicenseStatus
    {
        LIC_STATUS_ACTIVATED = 2,
        LIC_STATUS_EVALUATION = 4,
        LIC_STATUS_INVALID = 16
    }

    /// <summary>
    /// What a server answer tells about a licence.
    /// </summary>
    public interface ILicenseInfo
    {
        string ComputerKey { get; }
    }

    /// <summary>
    /// A licence as read from a server answer.
    /// </summary>
    public class LicenseInfo : ILicenseInfo
    {
        public string ComputerKey { get; set; }
    }

    /// <summary>
    /// The licence server. It has issued no keys, so every request about a key is answered with
    /// an error element that names the key.
    /// </summary>
    internal static class LicenseServer
    {
        public static string Answer(string url, string key)
        {
            XmlDocument answer = new XmlDocument();
            XmlElement root = answer.CreateElement("QlmResponse");
            XmlElement error = answer.CreateElement("error");
            error.InnerText = "The license key '" + key + "' is not known to the license server at " + url + ".";
            root.AppendChild(error);
            answer.AppendChild(root);
            return answer.OuterXml;
        }
    }

    /// <summary>
    /// The licence library: validates keys, keeps the stored keys and talks to the server.
    /// </summary>
    public class QlmLicense
    {
        private ELicenseStatus status = ELicenseStatus.LIC_STATUS_INVALID;
        internal string StoredActivationKey = string.Empty;
        internal string StoredComputerKey = string.Empty;

        public string CommunicationEncryptionKey { get; set; }

        public int DaysLeft { get; private set; }

        /// <summary>
        /// The server is always there: answers true with its time.
        /// </summary>
        public bool Ping(string url, ref string message, ref DateTime serverDate)
        {
            serverDate = DateTime.Now;
            message = "The license server at " + url + " is available.";
            return true;
        }

        public void IsLicenseKeyValid(string url, string activationKey, ref string xmlResponse)
        {
            xmlResponse = LicenseServer.Answer(url, activationKey);
        }

        public void ActivateLicense(string url, string activationKey, string machineId, string machineName, string version, string userData, ref string xmlResponse)
        {
            xmlResponse = LicenseServer.Answer(url, activationKey);
        }

        public void ReleaseLicense(string url, string activationKey, string machineName, ref string xmlResponse)
        {
            xmlResponse = LicenseServer.Answer(url, activationKey);
        }

        /// <summary>
        /// Reads a server answer: false with the text of its error element, otherwise true with
        /// its message and the licence's computer key.
        /// </summary>
        public bool ParseResults(string xmlResponse, ref ILicenseInfo info, ref string message)
        {
            XmlDocument answer = new XmlDocument();
            answer.LoadXml(xmlResponse);
            XmlNode error = answer.SelectSingleNode("/QlmResponse/error");
            if (error != null)
            {
                message = error.InnerText;
                return false;
            }
            message = answer.SelectSingleNode("/QlmResponse/message").InnerText;
            info = new LicenseInfo { ComputerKey = answer.SelectSingleNode("/QlmResponse/computerKey").InnerText };
            return true;
        }

        public void StoreKeys(string activationKey, string computerKey)
        {
            this.StoredActivationKey = activationKey;
            this.StoredComputerKey = computerKey;
        }

        /// <summary>
        /// Validates a key offline. The stand-in holds nothing a key could be checked against, so
        /// every key, the empty one too, is invalid, with no days left.
        /// </summary>
        public void ValidateLicense(string key)
        {
            this.status = ELicenseStatus.LIC_STATUS_INVALID;
            this.DaysLeft = 0;
        }

        public ELicenseStatus GetStatus()
        {
            return this.status;
        }

        public bool IsValid()
        {
            return (this.status & ELicenseStatus.LIC_STATUS_INVALID) == 0;
        }

        public bool IsEvaluation()
        {
            return (this.status & ELicenseStatus.LIC_STATUS_EVALUATION) != 0;
        }
    }
}

namespace QLM
{
    using InteractiveStudios.QlmLicenseLib;

    /// <summary>
    /// Checks the keys stored on this computer through the licence library.
    /// </summary>
    public class LicenseValidator
    {
        public QlmLicense QlmLicense = new QlmLicense();
        public string ActivationKey = string.Empty;
        public string ComputerKey = string.Empty;

        /// <summary>
        /// Validates a computer key for the activation key; false with a message when the library
        /// finds it invalid.
        /// </summary>
        public bool ValidateLicense(string activationKey, string computerKey, string machineId, ref bool valid, ref string message)
        {
            this.QlmLicense.ValidateLicense(computerKey);
            valid = this.QlmLicense.IsValid();
            if (!valid)
            {
                message = "The computer key '" + computerKey + "' is not valid for " + machineId + ".";
                return false;
            }
            this.ActivationKey = activationKey;
            this.ComputerKey = computerKey;
            return true;
        }

        /// <summary>
        /// Validates the stored keys, offline; false with a message when none are stored.
        /// </summary>
        public bool ValidateLicenseAtStartup(string machineId, ref bool checkedOnline, ref string message)
        {
            checkedOnline = false;
            this.ActivationKey = this.QlmLicense.StoredActivationKey;
            this.ComputerKey = this.QlmLicense.StoredComputerKey;
            if (this.ComputerKey.Length == 0)
            {
                message = "No license key is stored on this computer.";
                return false;
            }
            bool valid = false;
            return this.ValidateLicense(this.ActivationKey, this.ComputerKey, machineId, ref valid, ref message);
        }

        public void DeleteKeys()
        {
            this.QlmLicense.StoreKeys(string.Empty, string.Empty);
            this.ActivationKey = string.Empty;
            this.ComputerKey = string.Empty;
        }
    }
}
