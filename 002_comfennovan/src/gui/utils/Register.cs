/*
 * A modal-style unlock window that takes a licence key, checks it and shows whether the program is
 * unlocked or still in trial. The constructor fills the header labels and then calls parseRegData,
 * which reads the stored registration and sets the form's initial state. Key entry is enabled only
 * while both confirmation boxes are ticked. buttonEnterKey_Click validates the key through
 * Registration, and on success registrationSuccess stores it in the shared static RegistrationKey
 * and tells the engine to reload. On failure the click handler counts attempts and explains which
 * part of the key did not match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using com.fennovan.engine.core;
using com.fennovan.engine.utils;
using com.fennovan.engine.mods.log;

namespace com.fennovan.gui.utils
{
    public class Register : Form
    {
        /// <summary>
        /// Counts rejected keys for this form instance and is never reset, so the third rejection
        /// ends the process.
        /// </summary>
        private int failedAttempts;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        private Label label1;
        private TextBox textBoxKey;
        private Button buttonEnterKey;
        private CheckBox checkBoxVerifyAgreeToLicense;
        private CheckBox checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite;
        private Button buttonViewLicenseAgreement;
        private Label labelProgramEditionVersion;
        private Label labelCopyright;
        private Label labelWebsite;
        private Label labelResultMessage;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton toolStripButton1;
        public Register()
        {
            InitializeComponent();
            labelCopyright.Text = "Fennovan Software LLC, Copyright(C) 2007-" + DateTime.Now.Year.ToString();
            // The Standard edition leaves the edition name out of the label, while any other
            // edition is placed between the program name and the version.
            if (Programs.Edition.Equals("Standard"))
            {
                labelProgramEditionVersion.Text = Programs.Program + " 2.06";
            }
            else
            {
                labelProgramEditionVersion.Text = Programs.Program + " " + Programs.Edition + " 2.06";
            }
            // Runs after InitializeComponent, so it overwrites the designer's result text and
            // check states. Ticking the boxes there also fires the CheckStateChanged handlers.
            this.parseRegData();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "help/fennovan.chm", "html/unlocksoftware.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            new Feedback(this.Text).Show();
        }

        private void buttonViewLicenseAgreement_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the licence to the temp folder, overwriting any earlier copy, and opens
                // that copy. If the copy or the launch throws, it falls back to opening the file
                // in place, and only if that also fails does it show the message.
                string inputImage = Paths.MAIN_FOLDER + Paths.dir_sep +"license.rtf";
                string outputImage = Paths.TEMP_FOLDER + Paths.dir_sep + "license.rtf";
                File.Copy(inputImage,outputImage,true);
                Process.Start(outputImage);
            }
            catch (Exception)
            {
                try
                {
                   Process.Start(Paths.MAIN_FOLDER + Paths.dir_sep + "license.rtf");
                }
                catch (Exception)
                {
                    MessageBox.Show("The license agreement file has been deleted from your installation.  Please contact Fennovan Software at http://www.vendor.example for a copy of the license agreement");
                }
            }
        }

        private void checkBoxVerifyAgreeToLicense_CheckStateChanged(object sender, EventArgs e)
        {
            // Both handlers apply the same test, so the order of ticking does not matter and
            // unticking either box disables the key box. In parseRegData, ticking the first box
            // disables the box it had just enabled, and ticking the second re-enables it.
            if (checkBoxVerifyAgreeToLicense.Checked && checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Checked)
            {
                this.textBoxKey.Enabled = true;
            }
            else
            {
                this.textBoxKey.Enabled = false;
            }
        }

        private void checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxVerifyAgreeToLicense.Checked && checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Checked)
            {
                this.textBoxKey.Enabled = true;
            }
            else
            {
                this.textBoxKey.Enabled = false;
            }
            
        }

        private void buttonEnterKey_Click(object sender, EventArgs e)
        {
            try
            {
               // The key is trimmed before validation, and the trimmed value is what gets stored.
               string keyEntered = textBoxKey.Text.Trim();

              com.fennovan.engine.utils.Registration sealRegistration = new com.fennovan.engine.utils.Registration();

              if (sealRegistration.isThisKeyEnteredByUserValid(Programs.Program, keyEntered))
              {
                  registrationSuccess(keyEntered);
                  labelResultMessage.Text = "Congratulations.  The software is unlocked";
                  // A key containing "200" or "201" anywhere keeps the form open with the success
                  // text. Any other valid key posts REGISTER and disposes the form.
                  if (keyEntered.IndexOf("200") > -1 || keyEntered.IndexOf("201") > -1)
                  {
                      return;
                  }
                  else
                  {
                      sealRegistration.postInformation(RegisterToWebsite.REGISTER);
                      this.Dispose();
                  }
                 
                  
              }
              else
              {
                  labelResultMessage.Text = "Invalid key entered";
                 
                 // Clears the shared static key so a rejected key is not left in place.
                 com.fennovan.engine.utils.Registration.RegistrationKey = "";
                 failedAttempts++;
                 // With failures counted from zero, the third failure (3 > 2) exits with code 0
                 // before any of the hints below are shown.
                 if (failedAttempts > 2)
                 {
                     MessageBox.Show("Invalid key entered.  Application will now close");
                     Environment.Exit(0);
                 }
                 
              // Each check looks for the program code, EditionCode and CurrentVersionCode as
              // substrings. A hint appears only when exactly one part is missing and the other two
              // are present, so at most one hint shows, and a key missing two or more parts gets
              // none.
              if (keyEntered.IndexOf(sealRegistration.getProgramCode(com.fennovan.engine.core.Programs.Program)) > -1 && keyEntered.IndexOf(sealRegistration.EditionCode) > -1 && keyEntered.IndexOf(sealRegistration.CurrentVersionCode) == -1)                                                     
                     {
                         MessageBox.Show("Invalid key entered.  Please make sure the key entered is for the current version of this product");
                 }
              if (keyEntered.IndexOf(sealRegistration.getProgramCode(com.fennovan.engine.core.Programs.Program)) == -1 && keyEntered.IndexOf(sealRegistration.EditionCode) > -1 && keyEntered.IndexOf(sealRegistration.CurrentVersionCode) > -1)
                 {
                     MessageBox.Show("Please make sure the key entered is for the correct Product (automation star or ftp star etc..)");
                 }
              if (keyEntered.IndexOf(sealRegistration.getProgramCode(com.fennovan.engine.core.Programs.Program)) > -1 && keyEntered.IndexOf(sealRegistration.EditionCode) == -1 && keyEntered.IndexOf(sealRegistration.CurrentVersionCode) > -1)
                 {
                     MessageBox.Show("Please make sure you are using the correct edition. " + Paths.line + "Set Correct Edition using File menu / Set Edition");
                 }
              }
           }
           catch (Exception ex)
            {
               // Any exception during validation or registration is only logged, and the user sees
               // no message for it.
               Log.debug(ex);
           }
            
        }
        private void registrationSuccess(String keyEntered)
        {
            try
            {
              // The key is stored before the engine messages are sent. If sending fails, the error
              // is logged and the caller still shows the success text.
              com.fennovan.engine.utils.Registration.RegistrationKey = keyEntered;

              // update Engine Settings
              EngineLauncher.sendEngineServerMsg("RELOAD_REG_SETTINGS");

              EngineLauncher.sendEngineServerMsg("CREATE_ALL_SCHEDULES");
            }
            catch(Exception ex)
            {
              Log.debug(ex);
            }
           }
        public void parseRegData()
      {
         try
         {
             com.fennovan.engine.utils.Registration sealRegistration = new com.fennovan.engine.utils.Registration();
            

             Boolean regKeyComesFromDatFile = sealRegistration.TheStoredRegistrationKeyValid;

            // A valid stored key fills the key box and ticks both boxes. Otherwise the key box
            // stays disabled until the user ticks both.
            if (regKeyComesFromDatFile)
            {
                labelResultMessage.Text = "The software is unlocked";

                textBoxKey.Text = com.fennovan.engine.utils.Registration.RegistrationKey;
                textBoxKey.Enabled = true;
                checkBoxVerifyAgreeToLicense.Checked = true;
                checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Checked = true;
            }
            else
            {


                // ExpireDate is shown with its default ToString format.
                labelResultMessage.Text = "Trial period expires on: " + com.fennovan.engine.utils.Registration.ExpireDate.ToString();
               textBoxKey.Enabled = false;

            }
         }
         catch (Exception ex)
         {
            Log.debug(ex);
         }
      }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it is non-null. The base Form
            // then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that wires the Click and CheckStateChanged handlers. textBoxKey starts
        /// enabled here, and parseRegData then sets its real state.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.buttonEnterKey = new System.Windows.Forms.Button();
            this.checkBoxVerifyAgreeToLicense = new System.Windows.Forms.CheckBox();
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite = new System.Windows.Forms.CheckBox();
            this.buttonViewLicenseAgreement = new System.Windows.Forms.Button();
            this.labelProgramEditionVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelWebsite = new System.Windows.Forms.Label();
            this.labelResultMessage = new System.Windows.Forms.Label();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback,
            this.toolStripLabel1,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(571, 31);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(192, 28);
            this.toolStripLabel1.Text = "                                              ";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Key";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(63, 222);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(354, 20);
            this.textBoxKey.TabIndex = 4;
            // 
            // buttonEnterKey
            // 
            this.buttonEnterKey.Location = new System.Drawing.Point(423, 220);
            this.buttonEnterKey.Name = "buttonEnterKey";
            this.buttonEnterKey.Size = new System.Drawing.Size(75, 23);
            this.buttonEnterKey.TabIndex = 5;
            this.buttonEnterKey.Text = "Enter Key";
            this.buttonEnterKey.UseVisualStyleBackColor = true;
            this.buttonEnterKey.Click += new System.EventHandler(this.buttonEnterKey_Click);
            // 
            // checkBoxVerifyAgreeToLicense
            // 
            this.checkBoxVerifyAgreeToLicense.AutoSize = true;
            this.checkBoxVerifyAgreeToLicense.Location = new System.Drawing.Point(33, 150);
            this.checkBoxVerifyAgreeToLicense.Name = "checkBoxVerifyAgreeToLicense";
            this.checkBoxVerifyAgreeToLicense.Size = new System.Drawing.Size(317, 17);
            this.checkBoxVerifyAgreeToLicense.TabIndex = 6;
            this.checkBoxVerifyAgreeToLicense.Text = "I confirm that I have read and agree to the license agreement.";
            this.checkBoxVerifyAgreeToLicense.UseVisualStyleBackColor = true;
            this.checkBoxVerifyAgreeToLicense.CheckStateChanged += new System.EventHandler(this.checkBoxVerifyAgreeToLicense_CheckStateChanged);
            // 
            // checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite
            // 
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.AutoSize = true;
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Location = new System.Drawing.Point(33, 186);
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Name = "checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite";
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Size = new System.Drawing.Size(478, 17);
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.TabIndex = 7;
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.Text = "I confirm that the key was generated at Fennovan Software website: http://www.vendo" +
                "r.example";
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.UseVisualStyleBackColor = true;
            this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite.CheckStateChanged += new System.EventHandler(this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite_CheckStateChanged);
            // 
            // buttonViewLicenseAgreement
            // 
            this.buttonViewLicenseAgreement.Location = new System.Drawing.Point(355, 146);
            this.buttonViewLicenseAgreement.Name = "buttonViewLicenseAgreement";
            this.buttonViewLicenseAgreement.Size = new System.Drawing.Size(156, 23);
            this.buttonViewLicenseAgreement.TabIndex = 8;
            this.buttonViewLicenseAgreement.Text = "View License Agreement";
            this.buttonViewLicenseAgreement.UseVisualStyleBackColor = true;
            this.buttonViewLicenseAgreement.Click += new System.EventHandler(this.buttonViewLicenseAgreement_Click);
            // 
            // labelProgramEditionVersion
            // 
            this.labelProgramEditionVersion.AutoSize = true;
            this.labelProgramEditionVersion.Location = new System.Drawing.Point(188, 43);
            this.labelProgramEditionVersion.Name = "labelProgramEditionVersion";
            this.labelProgramEditionVersion.Size = new System.Drawing.Size(59, 13);
            this.labelProgramEditionVersion.TabIndex = 9;
            this.labelProgramEditionVersion.Text = "Version 1.x";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new System.Drawing.Point(188, 66);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(194, 13);
            this.labelCopyright.TabIndex = 10;
            this.labelCopyright.Text = "Fennovan Software, Copyright(C) 2007-2010";
            // 
            // labelWebsite
            // 
            this.labelWebsite.AutoSize = true;
            this.labelWebsite.Location = new System.Drawing.Point(188, 92);
            this.labelWebsite.Name = "labelWebsite";
            this.labelWebsite.Size = new System.Drawing.Size(157, 13);
            this.labelWebsite.TabIndex = 11;
            this.labelWebsite.Text = "http://www.vendor.example";
            // 
            // labelResultMessage
            // 
            this.labelResultMessage.AutoSize = true;
            this.labelResultMessage.Location = new System.Drawing.Point(32, 262);
            this.labelResultMessage.Name = "labelResultMessage";
            this.labelResultMessage.Size = new System.Drawing.Size(0, 13);
            this.labelResultMessage.TabIndex = 12;
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = global::Calvero.Properties.Resources.help24;
            this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonHelp.Text = "Help";
            this.toolStripButtonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            // 
            // toolStripButtonFeedback
            // 
            this.toolStripButtonFeedback.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFeedback.Image = global::Calvero.Properties.Resources.speaker24;
            this.toolStripButtonFeedback.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonFeedback.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFeedback.Name = "toolStripButtonFeedback";
            this.toolStripButtonFeedback.Size = new System.Drawing.Size(28, 28);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.Click += new System.EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Calvero.Properties.Resources.autostar24;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(28, 28);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 300);
            this.Controls.Add(this.labelResultMessage);
            this.Controls.Add(this.labelWebsite);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelProgramEditionVersion);
            this.Controls.Add(this.buttonViewLicenseAgreement);
            this.Controls.Add(this.checkBoxVerifyKeyGeneratedAtFennovanSoftwareWebsite);
            this.Controls.Add(this.checkBoxVerifyAgreeToLicense);
            this.Controls.Add(this.buttonEnterKey);
            this.Controls.Add(this.textBoxKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "Register";
            this.Text = "Unlock Software";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
