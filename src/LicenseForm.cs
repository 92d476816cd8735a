/*
 * Shows the program's license state and lets the user activate a license, online or by hand, or
 * release an active one. On load the form has the shared LicenseHandler validate, fills in the
 * machine name and the stored keys, and then picks one of three button layouts from the handler's
 * Licensestatus. Activation and release go back through the same handler and then read its
 * ActivationResponse, ComputerKey and ActivationKey. Status text and the status image are the only
 * feedback to the user; activation errors are shown as text and not rethrown.
 */
using System.Windows.Forms;

namespace SolsaTor
{
	public class LicenseForm : global::System.Windows.Forms.Form
	{
        /// <summary>
        /// Handler passed in by the constructor; every validation, activation and release on this
        /// form goes through it.
        /// </summary>
        private LicenseHandler licensehandler;
        /// <summary>
        /// Holds the result of the last ValidateLicense call; the branches in Load read the
        /// handler's own Licensestatus instead.
        /// </summary>
        private LicenseStatus licensestatus;
        /// <summary>
        /// Designer components are disposed only on an explicit Dispose, not when called from the
        /// finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Text, position and size of each control come from the form's resource file through
        /// ApplyResources, so layout changes belong there; radOnline starts checked, which makes
        /// online activation the default, and pictStatus shows the invalid image until Load chooses
        /// one.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMachineID = new global::System.Windows.Forms.Label();
            this.txtMachineID = new global::System.Windows.Forms.TextBox();
            this.radManual = new global::System.Windows.Forms.RadioButton();
            this.lblMachineKey = new global::System.Windows.Forms.Label();
            this.txtMachineKey = new global::System.Windows.Forms.TextBox();
            this.groupBox1 = new global::System.Windows.Forms.GroupBox();
            this.radOnline = new global::System.Windows.Forms.RadioButton();
            this.txtActivationKey = new global::System.Windows.Forms.TextBox();
            this.label1 = new global::System.Windows.Forms.Label();
            this.label2 = new global::System.Windows.Forms.Label();
            this.Statustext = new global::System.Windows.Forms.Label();
            this.Aktivera = new global::System.Windows.Forms.Button();
            this.Fortsatt = new global::System.Windows.Forms.Button();
            this.Avsluta = new global::System.Windows.Forms.Button();
            this.ReleaseLicense = new global::System.Windows.Forms.Button();
            this.pictStatus = new global::System.Windows.Forms.PictureBox();
            this.Helptext = new global::System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.pictStatus).BeginInit();
            base.SuspendLayout();
            global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::SolsaTor.LicenseForm));
            componentResourceManager.ApplyResources(this.lblMachineID, "lblMachineID");
            this.lblMachineID.Name = "lblMachineID";
            componentResourceManager.ApplyResources(this.txtMachineID, "txtMachineID");
            this.txtMachineID.Name = "txtMachineID";
            componentResourceManager.ApplyResources(this.radManual, "radManual");
            this.radManual.Name = "radManual";
            this.radManual.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources(this.lblMachineKey, "lblMachineKey");
            this.lblMachineKey.Name = "lblMachineKey";
            componentResourceManager.ApplyResources(this.txtMachineKey, "txtMachineKey");
            this.txtMachineKey.Name = "txtMachineKey";
            componentResourceManager.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radOnline);
            this.groupBox1.Controls.Add(this.radManual);
            this.groupBox1.Controls.Add(this.lblMachineID);
            this.groupBox1.Controls.Add(this.lblMachineKey);
            this.groupBox1.Controls.Add(this.txtMachineID);
            this.groupBox1.Controls.Add(this.txtMachineKey);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            componentResourceManager.ApplyResources(this.radOnline, "radOnline");
            this.radOnline.Checked = true;
            this.radOnline.Name = "radOnline";
            this.radOnline.TabStop = true;
            this.radOnline.UseVisualStyleBackColor = true;
            this.radOnline.CheckedChanged += new global::System.EventHandler(this.radOnline_CheckedChanged);
            componentResourceManager.ApplyResources(this.txtActivationKey, "txtActivationKey");
            this.txtActivationKey.Name = "txtActivationKey";
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            componentResourceManager.ApplyResources(this.Statustext, "Statustext");
            this.Statustext.Name = "Statustext";
            componentResourceManager.ApplyResources(this.Aktivera, "Aktivera");
            this.Aktivera.Name = "Aktivera";
            this.Aktivera.UseVisualStyleBackColor = true;
            this.Aktivera.Click += new global::System.EventHandler(this.Aktivera_Click);
            componentResourceManager.ApplyResources(this.Fortsatt, "Fortsatt");
            this.Fortsatt.Name = "Fortsatt";
            this.Fortsatt.UseVisualStyleBackColor = true;
            this.Fortsatt.Click += new global::System.EventHandler(this.Fortsatt_Click);
            componentResourceManager.ApplyResources(this.Avsluta, "Avsluta");
            this.Avsluta.Name = "Avsluta";
            this.Avsluta.UseVisualStyleBackColor = true;
            this.Avsluta.Click += new global::System.EventHandler(this.Avsluta_Click);
            componentResourceManager.ApplyResources(this.ReleaseLicense, "ReleaseLicense");
            this.ReleaseLicense.Name = "ReleaseLicense";
            this.ReleaseLicense.UseVisualStyleBackColor = true;
            this.ReleaseLicense.Click += new global::System.EventHandler(this.ReleaseLicense_Click);
            this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
            componentResourceManager.ApplyResources(this.pictStatus, "pictStatus");
            this.pictStatus.Name = "pictStatus";
            this.pictStatus.TabStop = false;
            componentResourceManager.ApplyResources(this.Helptext, "Helptext");
            this.Helptext.Name = "Helptext";
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Helptext);
            this.Controls.Add(this.pictStatus);
            this.Controls.Add(this.ReleaseLicense);
            this.Controls.Add(this.Avsluta);
            this.Controls.Add(this.Fortsatt);
            this.Controls.Add(this.Aktivera);
            this.Controls.Add(this.Statustext);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtActivationKey);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.Load += new global::System.EventHandler(this.LicenseForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.pictStatus).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        
        
		private global::System.Windows.Forms.Label lblMachineID;

		private global::System.Windows.Forms.TextBox txtMachineID;
        
		private global::System.Windows.Forms.RadioButton radManual;
        
		private global::System.Windows.Forms.Label lblMachineKey;
        
		private global::System.Windows.Forms.TextBox txtMachineKey;
        
		private global::System.Windows.Forms.GroupBox groupBox1;
        
		private global::System.Windows.Forms.RadioButton radOnline;
        
		private global::System.Windows.Forms.TextBox txtActivationKey;
        
		private global::System.Windows.Forms.Label label1;
        
		private global::System.Windows.Forms.Label label2;
        
		private global::System.Windows.Forms.Label Statustext;
        
		private global::System.Windows.Forms.Button Aktivera;
        
		private global::System.Windows.Forms.Button Fortsatt;
        
		private global::System.Windows.Forms.Button Avsluta;
        
		private global::System.Windows.Forms.Button ReleaseLicense;
        
		private global::System.Windows.Forms.PictureBox pictStatus;
        
		private global::System.Windows.Forms.Label Helptext;
        
		private global::System.ComponentModel.IContainer components = null;

		public LicenseForm(ref LicenseHandler lh)
		{
			// Controls must exist before anything touches them; validation waits until Load.
			this.InitializeComponent();
			this.licensehandler = lh;
		}

		private void radOnline_CheckedChanged(object sender, global::System.EventArgs e)
		{
		}

		/// <summary>
		/// Layout for an unactivated demo: the user can activate or continue, while close and
		/// release are hidden.
		/// </summary>
		private void SetActivation()
		{
			this.Avsluta.Visible = false;
			this.ReleaseLicense.Visible = false;
			this.Aktivera.Visible = true;
			this.Fortsatt.Visible = true;
		}

		/// <summary>
		/// Layout for an active license: the user can only close or release it.
		/// </summary>
		private void SetDeActivation()
		{
			this.Avsluta.Visible = true;
			this.ReleaseLicense.Visible = true;
			this.Aktivera.Visible = false;
			this.Fortsatt.Visible = false;
		}

		/// <summary>
		/// Layout for an expired demo: the user can activate or close, but can neither continue nor
		/// release.
		/// </summary>
		private void SetDemoExpired()
		{
			this.Avsluta.Visible = true;
			this.ReleaseLicense.Visible = false;
			this.Aktivera.Visible = true;
			this.Fortsatt.Visible = false;
		}

		private void Avsluta_Click(object sender, global::System.EventArgs e)
		{
            this.Close();
		}

		private void LicenseForm_Load(object sender, global::System.EventArgs e)
		{
			this.Icon = global::SolsaTor.Properties.Resources.active_icon;
			// Runs before the handler's message, keys and Licensestatus are read below.
			this.licensestatus = this.licensehandler.ValidateLicense();
			this.Statustext.Text = this.licensehandler.Demostatusmessage;
			this.txtMachineID.Text = global::System.Environment.MachineName;
			this.txtActivationKey.Text = this.licensehandler.ActivationKey;
			this.txtMachineKey.Text = this.licensehandler.ComputerKey;
			// For example, a status of DemoKey shows the demo image and the handler's demo message
			// with Aktivera and Fortsatt visible.
			if (this.licensehandler.Licensestatus == LicenseStatus.LicenseOk)
			{
				this.Statustext.Text = HardStrings.LicenseValid;
				this.SetDeActivation();
				this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseValid;
			}
			else if (this.licensehandler.Licensestatus == LicenseStatus.Expired)
			{
				this.Statustext.Text = HardStrings.LicenseDemoMessageExpired;
				this.SetDemoExpired();
				this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
			}
			else if (this.licensehandler.Licensestatus == LicenseStatus.DemoKey)
			{
                this.Statustext.Text = this.licensehandler.Demostatusmessage;
				this.Avsluta.Visible = false;
				this.SetActivation();
				this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseDemo;
			}
			else if (this.licensehandler.Licensestatus != LicenseStatus.LicenseOk)
			{
				// Every status other than LicenseOk and DemoKey ends up with the expired text,
				// image and layout.
				this.Statustext.Text = HardStrings.LicenseDemoMessageExpired;
				this.SetDemoExpired();
				this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
			}
		}

		private void Fortsatt_Click(object sender, global::System.EventArgs e)
		{
            // Does the same as Avsluta_Click; the two buttons differ only in which layouts show
            // them.
            this.Close();
		}

        /// <summary>
        /// Checks the activation key first, then activates either by hand with the machine name and
        /// key or online, and sets the text, image and layout from the outcome.
        /// </summary>
        private void Aktivera_Click(object sender, System.EventArgs e)
        {
            try
            {
                //Check for activation key
                if (this.txtActivationKey.Text.Length < 10)
                {
                    // Keys shorter than 10 characters are rejected before the handler is called; a
                    // 9-character entry only shows the no-key message.
                    this.Statustext.Text = HardStrings.LicenseNoActivationKey;
                }
                else
                {
                    //Validate the license
                    this.licensestatus = this.licensehandler.ValidateLicense();

                    //Check for manual or online activation.
                    if (this.radManual.Checked)
                    {
                        // Manual activation also needs a machine key of at least 10 characters;
                        // the online path never reads this box.
                        if (this.txtMachineKey.Text.Length < 10)
                        {
                            this.Statustext.Text = HardStrings.LicenseNoComputerKey;
                        }
                        else
                        {
                            //Manual activation
                            if (this.licensehandler.ManualActivate(this.txtActivationKey.Text, this.txtMachineID.Text, this.txtMachineKey.Text))
                            {
                                // On success only the text, image and layout change; the key boxes
                                // and the handler's Licensestatus stay as they are.
                                this.Statustext.Text = HardStrings.LicenseActivationSuccess;
                                this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseValid;
                                this.SetDeActivation();
                                return;
                            }
                            else
                            {
                                // The handler's ActivationResponse is shown as the reason for the
                                // failure.
                                this.Statustext.Text = this.licensehandler.ActivationResponse;
                                this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
                                return;
                            }
                        }
                    }
                    else
                    {
                        //Check if Online license checking is available
                        if (!this.licensehandler.CheckOnlineStatus())
                        {
                            // Online activation is not attempted when the handler reports that
                            // online checking is unavailable.
                            this.Statustext.Text = HardStrings.LicenseOnlineFailure;
                        }
                        else
                        {
                            //Online activation
                            if (this.licensehandler.Activate(this.txtActivationKey.Text))
                            {
                                this.Statustext.Text = HardStrings.LicenseActivationSuccess + System.Environment.NewLine + HardStrings.LicenseThanks;
                                this.SetDeActivation();
                                // After online success the boxes are refilled from the handler,
                                // and Licensestatus is set to LicenseOk so that later reads see an
                                // active license.
                                this.txtMachineKey.Text = this.licensehandler.ComputerKey;
                                this.txtActivationKey.Text = this.licensehandler.ActivationKey;
                                this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseValid;
                                this.licensehandler.Licensestatus = LicenseStatus.LicenseOk;
                            }
                            else
                            {
                                this.Statustext.Text = this.licensehandler.ActivationResponse;
                                this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception message is added after the generic failure text, and the current
                // layout stays as it is.
                this.Statustext.Text = HardStrings.LicenseActivationFailure + " " + ex.Message;
                return;
            }
        }

		private void ReleaseLicense_Click(object sender, global::System.EventArgs e)
		{
			// A release needs online access, and the license object must report a valid,
			// non-evaluation, activated license; otherwise nothing changes, and a message appears
			// only when the form is offline.
			if (!this.licensehandler.CheckOnlineStatus())
			{
				this.Statustext.Text = HardStrings.LicenseOnlineFailure;
			}
            else if (this.licensehandler.lv.QlmLicense.IsValid() & !this.licensehandler.lv.QlmLicense.IsEvaluation() & this.licensehandler.lv.QlmLicense.GetStatus() == InteractiveStudios.QlmLicenseLib.ELicenseStatus.LIC_STATUS_ACTIVATED)
			{
				// After release both key boxes are cleared and the activation layout returns, so a
				// new key can be entered right away.
				this.licensehandler.Release();
				this.Statustext.Text = this.licensehandler.ActivationResponse;
				this.txtMachineKey.Text = string.Empty;
				this.txtActivationKey.Text = string.Empty;
				this.SetActivation();
				this.pictStatus.Image = global::SolsaTor.Properties.Resources.LicenseInvalid;
			}
		}
	}
}
