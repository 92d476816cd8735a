using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SolsaTor.Tests
{
    /// <summary>
    /// The licence gate and dialog, against the licence stand-in that refuses every key.
    /// </summary>
    public class LicenseTests : IDisposable
    {
        private LicenseHandler lh = new LicenseHandler();
        private LicenseForm form;

        public void Dispose()
        {
            TestUi.CloseAll();
        }

        /// <summary>As Program.Main: a validated handler handed to the dialog, then shown.</summary>
        private LicenseForm Open()
        {
            this.lh.ValidateLicense();
            this.form = new LicenseForm(ref this.lh);
            this.form.Show();
            return this.form;
        }

        private T Ctl<T>(string name)
        {
            return TestUi.Field<T>(this.form, name);
        }

        private string Status
        {
            get { return this.Ctl<Label>("Statustext").Text; }
        }

        private void Activate(string key)
        {
            this.Ctl<TextBox>("txtActivationKey").Text = key;
            this.Ctl<Button>("Aktivera").PerformClick();
        }

        [Fact]
        public void StartGate_FreshHandlerIsInvalidWithDemoExpired()
        {
            LicenseHandler handler = new LicenseHandler();
            handler.ValidateLicense();
            Assert.Equal(LicenseStatus.Invalid, handler.Licensestatus);
            Assert.Equal(LicenseStatus.Expired, handler.DemoLicensestatus);
        }

        [Fact]
        public void FirstStart_ShowsInvalidPictureStatusActivateAndQuit()
        {
            this.Open();
            Color invalid = Properties.Resources.LicenseInvalid.GetPixel(0, 0);
            Assert.Equal(invalid, ((Bitmap)this.Ctl<PictureBox>("pictStatus").Image).GetPixel(0, 0));
            Assert.Equal(HardStrings.LicenseDemoMessageExpired, this.Status);
            Assert.True(this.Ctl<Button>("Aktivera").Visible);
            Assert.True(this.Ctl<Button>("Avsluta").Visible);
            Assert.False(this.Ctl<Button>("Fortsatt").Visible);
            Assert.False(this.Ctl<Button>("ReleaseLicense").Visible);
        }

        [Fact]
        public void ActivateOnline_ShortKeyAsksForKey_LongKeyIsRefused()
        {
            this.Open();
            this.Activate("ABC-123");
            Assert.Equal(HardStrings.LicenseNoActivationKey, this.Status);
            this.Activate("ABCDE-12345-FGHIJ");
            Assert.Equal(HardStrings.LicenseInvalidActivtionKey, this.Status);
            Assert.True(this.form.Visible);
            Assert.Equal(LicenseStatus.Invalid, this.lh.Licensestatus);
        }

        [Fact]
        public void ActivateManual_ShortComputerKeyAsksForIt_LongOneIsRefused()
        {
            this.Open();
            this.Ctl<RadioButton>("radManual").Checked = true;
            this.Ctl<TextBox>("txtMachineKey").Text = "XYZ-789";
            this.Activate("ABCDE-12345-FGHIJ");
            Assert.Equal(HardStrings.LicenseNoComputerKey, this.Status);
            this.Ctl<TextBox>("txtMachineKey").Text = "XYZ-7890-UVW";
            this.Activate("ABCDE-12345-FGHIJ");
            string failure = HardStrings.LicenseActivationFailure + Environment.NewLine;
            Assert.StartsWith(failure, this.Status);
            Assert.Contains("XYZ-7890-UVW", this.Status.Substring(failure.Length));
            Assert.False(this.Ctl<Button>("ReleaseLicense").Visible);
        }

        [Fact]
        public void Release_WithoutActivatedLicence_ChangesNothing()
        {
            this.Open();
            this.Ctl<TextBox>("txtActivationKey").Text = "ABCDE-12345-FGHIJ";
            TestUi.Click(this.form, "ReleaseLicense_Click");
            Assert.Equal(HardStrings.LicenseDemoMessageExpired, this.Status);
            Assert.Equal("ABCDE-12345-FGHIJ", this.Ctl<TextBox>("txtActivationKey").Text);
            Assert.True(this.Ctl<Button>("Avsluta").Visible);
            Assert.False(this.Ctl<Button>("Fortsatt").Visible);
        }

        [Fact]
        public void Quit_ClosesDialog_AndTheStartSeesInvalid()
        {
            this.Open();
            this.Ctl<Button>("Avsluta").PerformClick();
            Assert.True(this.form.IsDisposed);
            Assert.Equal(LicenseStatus.Invalid, this.lh.Licensestatus);
        }

        [Fact]
        public void TrayLicenseItem_OpensDialogWithValidatedHandler()
        {
            TestUi.FreshSettings();
            MainForm main = new MainForm(new Splashscreen(), false);
            try
            {
                TestUi.Click(main, "ergoLicense_Click");
                this.form = main.licenseform;
                Assert.True(this.form.Visible);
                Assert.Equal(LicenseStatus.Expired, this.Ctl<LicenseHandler>("licensehandler").DemoLicensestatus);
                Assert.Equal(HardStrings.LicenseDemoMessageExpired, this.Status);
                Assert.True(this.Ctl<Button>("Aktivera").Visible);
            }
            finally
            {
                TestUi.Click(main, "ergoExit_Click");
            }
        }
    }
}
