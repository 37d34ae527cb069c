/*
 * Shows a window for creating, editing, deleting and trying out SMTP server profiles, all kept in
 * the one properties file at Paths.EMAIL_SERVER_PROFILES_FILEPATH. Each profile is a marker key
 * holding its name plus one key per setting, built by joining the profile name to one of the
 * static key suffixes. Every save or delete loads the whole file, changes that profile's keys and
 * writes the whole file back. The profile combo box is the shared state: whatever text it shows
 * names the profile that load, save and delete act on, and choosing an entry refills the fields.
 * The test button ignores the file and sends a message built from the fields as they stand on
 * screen.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using Jscape.Util.Proxy;

namespace com.fennovan.gui.mods.email
{
    public class EmailProfiles : Form
    {
        /// <summary>
        /// Holds the tooltip so that Dispose can release it.
        /// </summary>
        private IContainer components;

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSaveProfile;
        private ToolStripButton toolStripButtonNewProfile;
        private ToolStripButton toolStripButtonDeleteProfile;
        private ToolStripButton toolStripButtonTestProfile;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonFeedback;
        private ToolStripSeparator toolStripSeparator1;
        private Label label1;
        private ComboBox comboBoxProfileList;
        
        private Label label2;
        private TextBox textBoxServerAddress;
        private Label label3;
        private TextBox textBoxPort;
        
        
        private Label label8;
        private Label label9;
        private TextBox textBoxUsername;
        private TextBox textBoxPassword;
        private CheckBox checkBoxUseSSL;
        private TextBox textBoxSSLPort;
        private ComboBox comboBoxProxyServer;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private TextBox textBoxProxyHost;
        private TextBox textBoxProxyPort;
        private TextBox textBoxProxyUsername;
        private TextBox textBoxProxyPassword;
        private CheckBox checkBoxAuthentication;
        private ToolTip toolTip1;

        /// <summary>
        /// These are the key parts for one profile's entries. Profile "work" is stored as
        /// "profile_work"="work", then "work_host", "work_port" and so on. Only the "profile_"
        /// marker keys are used to list profiles, so save and delete must keep the marker and the
        /// setting keys in step.
        /// </summary>
        public static String profileKey = "profile_";
        public static String hostKey = "_host";
        public static String portKey = "_port";
        public static String authenticateTypeKey = "_authenticateType";
        public static String usernameKey = "_username";
        public static String passwordKey = "_password";
        public static String useSslKey = "_useSSL";
        public static String sslPortKey = "_sslport";
        public static String proxytypeKey = "_proxytype";
        public static String proxyusernameKey = "_proxyusername";
        public static String proxypasswordKey = "_proxypassword";
        public static String proxyserverKey = "_proxyserver";
        public static String proxyPortKey = "_proxyport";
        

        /// <summary>
        /// The proxy types are added after the saved profiles are listed and before any profile is
        /// chosen, so that a profile's proxy type has matching entries to show against.
        /// </summary>
        public EmailProfiles()
        {
            InitializeComponent();
            loadProfiles();
            // add proxy types to combo box
            comboBoxProxyServer.Items.Add(ProxyTypes.NONE.ToString());
            comboBoxProxyServer.Items.Add(ProxyTypes.HTTP_CONNECT.ToString());
            comboBoxProxyServer.Items.Add(ProxyTypes.SOCKS4.ToString());
            
            // Setting SelectedIndex raises SelectedIndexChanged, which already fills the fields
            // once; the next call fills them again. With no saved profiles, the proxy box falls
            // back to its first entry, NONE.
            if (comboBoxProfileList.Items.Count > 0)
            {
                comboBoxProfileList.SelectedIndex = 0;
                loadProfileData();
            }
            else comboBoxProxyServer.SelectedIndex = 0;
                

            
                
        }

        /// <summary>
        /// Inserting each name at index 0 reverses the order: a list of [a, b, c] shows as c, b, a.
        /// Any error is only logged, so the box may end up partly filled.
        /// </summary>
        private void loadProfiles()
        {
            try
            {
                ArrayList profileKeysList = getEmailProfileList();
                for (int h = 0; h < profileKeysList.Count; h++)
                {
                    comboBoxProfileList.Items.Insert(0, profileKeysList[h].ToString());
                }
            }
            catch (Exception stackx)
            {
                com.fennovan.engine.mods.log.Log.debug(stackx);
            }
        }

        /// <summary>
        /// Returns the profile names, taken from the values of every key that starts with
        /// "profile_". It returns an empty list when the file does not exist or the first read
        /// fails. A failure partway through the keys returns the names gathered so far.
        /// </summary>
        public static ArrayList getEmailProfileList()
        {
            ArrayList list = new ArrayList();
            try
            {
                NameValueCollection profiles = com.fennovan.engine.utils.UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH);
                // The file is read once before this existence check and again after it, with the
                // second loadProperties overload.
                if (!new System.IO.FileInfo(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH).Exists) return list;

                profiles = com.fennovan.engine.utils.UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH, null);
                String[] entries = profiles.AllKeys;
                foreach (String key in entries)
                {
                    if (key.StartsWith(profileKey)) list.Add(profiles.Get(key));
                }

                return list;
            }
            catch (Exception stackx)
            {
                com.fennovan.engine.mods.log.Log.debug(stackx);
            }
            return list;
        }

        /// <summary>
        /// Writes every field under the name typed or chosen in the combo box, once that name
        /// passes ValidName. Set replaces keys that already exist, so saving under an existing name
        /// overwrites that profile.
        /// </summary>
        private void toolStripButtonSaveProfile_Click(object sender, EventArgs e)
        {
            try
            {
                String profileEntry = comboBoxProfileList.Text;
                com.fennovan.gui.utils.ValidName vn = new com.fennovan.gui.utils.ValidName();
                if (!vn.checkValidProfileName(profileEntry))
                {
                    MessageBox.Show(vn.STATUS);
                    return;
                }
               
                String serverAddress = textBoxServerAddress.Text;
                String port = textBoxPort.Text;
                // Check boxes are stored as "True" or "False", the form that Convert.ToBoolean
                // reads back in loadProfileData.
                String auth = Convert.ToString(checkBoxAuthentication.Checked);
                String username = textBoxUsername.Text;
                String password = textBoxPassword.Text;
                String ssl = Convert.ToString(checkBoxUseSSL.Checked);
                String sslPort = textBoxSSLPort.Text;
                String proxytype = comboBoxProxyServer.Text;
                String proxyserver = textBoxProxyHost.Text;
                String proxyport = textBoxProxyPort.Text;
                String proxyuser = textBoxProxyUsername.Text;
                String proxypassword = textBoxProxyPassword.Text;
                
                NameValueCollection emailProfile = com.fennovan.engine.utils.UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH);
                
                emailProfile.Set(profileKey + profileEntry, profileEntry);
                emailProfile.Set(profileEntry + hostKey, serverAddress);
                emailProfile.Set(profileEntry + portKey, port);
                emailProfile.Set(profileEntry + authenticateTypeKey, auth);
                emailProfile.Set(profileEntry + usernameKey, username);
                emailProfile.Set(profileEntry + passwordKey, password);
                emailProfile.Set(profileEntry + useSslKey, ssl);
                emailProfile.Set(profileEntry + sslPortKey, sslPort);
                emailProfile.Set(profileEntry + proxytypeKey, proxytype);
                emailProfile.Set(profileEntry + proxyserverKey, proxyserver);
                emailProfile.Set(profileEntry + proxyPortKey, proxyport);
                emailProfile.Set(profileEntry + proxyusernameKey, proxyuser);
                emailProfile.Set(profileEntry + proxypasswordKey, proxypassword);

                    com.fennovan.engine.utils.UtilityMethods.saveProperties(emailProfile, com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH, "Email Profiles");
                MessageBox.Show("Profile saved: " + profileEntry);
                // A new name goes to the top of the list, matching the order that loadProfiles
                // uses. An existing name is not added twice.
                if (!comboBoxProfileList.Items.Contains(profileEntry))
                    comboBoxProfileList.Items.Insert(0, profileEntry);
            }
            catch (Exception stackex)
            {
                com.fennovan.engine.mods.log.Log.debug(stackex);
                MessageBox.Show("Error in form field: " + stackex.Message);
            }
        }

        /// <summary>
        /// Only sets the combo box text; nothing is written until Save is pressed. The fields keep
        /// the values of the profile shown before, so Save stores them under the new name.
        /// </summary>
        private void toolStripButtonNewProfile_Click(object sender, EventArgs e)
        {
            com.fennovan.gui.utils.InputDialog inputDialog = new com.fennovan.gui.utils.InputDialog("Enter profile name", "Only alphabets and numerals allowed");
            String input = "";
            if (inputDialog.ShowDialog() == DialogResult.OK)
            {
                input = inputDialog.getInput();
                com.fennovan.gui.utils.ValidName vn = new com.fennovan.gui.utils.ValidName();
                if (!vn.checkValidProfileName(input))
                {
                    MessageBox.Show(vn.STATUS);
                    return;
                }
                comboBoxProfileList.Text = input;

            }

        }

        /// <summary>
        /// Removes all thirteen keys that Save writes, then rewrites the file. If the combo text
        /// names no saved profile, every Remove finds nothing, the file is written back unchanged
        /// and the list is left as it was. The fields are not cleared.
        /// </summary>
        private void toolStripButtonDeleteProfile_Click(object sender, EventArgs e)
        {
            DialogResult proceed = MessageBox.Show("Delete Profile?", "Confirmation", MessageBoxButtons.YesNo);
            if (proceed == DialogResult.No) return;

            try
            {
                NameValueCollection profiles = com.fennovan.engine.utils.UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH);
                String profileEntry = comboBoxProfileList.Text;
                profiles.Remove(profileKey + profileEntry);
                profiles.Remove(profileEntry + hostKey);
                profiles.Remove(profileEntry + portKey);
                profiles.Remove(profileEntry + authenticateTypeKey);
                profiles.Remove(profileEntry + usernameKey);
                profiles.Remove(profileEntry + passwordKey);
                profiles.Remove(profileEntry + useSslKey);
                profiles.Remove(profileEntry + sslPortKey);
                profiles.Remove(profileEntry + proxytypeKey);
                profiles.Remove(profileEntry + proxyserverKey);
                profiles.Remove(profileEntry + proxyPortKey);
                profiles.Remove(profileEntry + proxyusernameKey);
                profiles.Remove(profileEntry + proxypasswordKey);
                com.fennovan.engine.utils.UtilityMethods.saveProperties(profiles, com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH, "Email Profiles");
                comboBoxProfileList.Items.Remove(profileEntry);
            }
            catch (Exception stackx)
            {
                com.fennovan.engine.mods.log.Log.debug(stackx);
                MessageBox.Show(stackx.Message);
            }
       
        }

        /// <summary>
        /// Builds a SendEmail from the current field values, not from the saved file, so unsaved
        /// edits can be tried first. The message goes from the entered address to that same
        /// address.
        /// </summary>
        private void toolStripButtonTestProfile_Click(object sender, EventArgs e)
        {
            /* use smtp settings to send email */
            String host = textBoxServerAddress.Text;
            
            com.fennovan.gui.utils.InputDialog emailInputDialog = new com.fennovan.gui.utils.InputDialog("Enter Email", "Enter email address that can send email via this server");
            String email = "";
            if (emailInputDialog.ShowDialog() == DialogResult.OK)
            {
                email = emailInputDialog.getInput();
                // Cancelling the dialog returns silently, while an empty address shows a message
                // first. No other check is made on the address.
                if (email.Length == 0)
                {
                    MessageBox.Show("Please enter a valid email address");
                    return;
                }
            }
            else return;

            String fromAddress = email;
            String toAddress = email;
            String subject = "email profile test";
            String bodyMessage = "email profile test";

            com.fennovan.engine.mods.email.SendEmail emailSender = new com.fennovan.engine.mods.email.SendEmail(host, fromAddress, toAddress, subject, bodyMessage);
            emailSender.useSSL = checkBoxUseSSL.Checked;
            // A port that does not parse leaves emailSender.port at whatever value SendEmail sets
            // itself.
            if (int.TryParse(textBoxPort.Text, out int port)) emailSender.port = port;
            try
            {
                // An empty or non-numeric SSL port makes Convert.ToInt32 throw, so 465 is used
                // instead. For example, "" gives 465 and "587" gives 587.
                emailSender.sslPort = Convert.ToInt32(textBoxSSLPort.Text);
            }
            catch (Exception)
            {
                emailSender.sslPort = 465;
            }
            emailSender.authentication = checkBoxAuthentication.Checked;
            emailSender.username = textBoxUsername.Text;
            emailSender.password = textBoxPassword.Text;
            
            emailSender.proxy = comboBoxProxyServer.Text;
            emailSender.proxyServer = textBoxProxyHost.Text;
            // The proxy port is passed on as text, with no check that it is a number.
            emailSender.proxyPort=textBoxProxyPort.Text;
            emailSender.proxyUser = textBoxProxyUsername.Text;
            emailSender.proxyPassword = textBoxProxyPassword.Text;
            bool flag = emailSender.Send();
            if (flag)
                MessageBox.Show("Email sent to: " + email);
            else
                MessageBox.Show("Failed to send email.  Please check output & debug logs: " + emailSender.FAIL_MESSAGE);
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            // The help file path is relative, so it is resolved against the process's current
            // directory.
            Help.ShowHelp(this, "help/fennovan.chm", "html/emailprofiles.htm");
        }

        private void toolStripButtonFeedback_Click(object sender, EventArgs e)
        {
            // Passes the window title, "Email Server Profiles", to the feedback window.
            new com.fennovan.gui.utils.Feedback(Text).Show();
        }

        private void buttonLoadProfile_Click(object sender, EventArgs e)
        {
            // Stops early when no profiles are listed, so that loadProfileData is not run against
            // an empty name.
            if (comboBoxProfileList.Items.Count == 0)
            {
                MessageBox.Show("You have no saved profiles. Please create and save a profile");
                return;
            }

            loadProfileData();
        }

        /// <summary>
        /// Fills every field from the keys of the profile named in the combo box. A missing key
        /// gives null: text boxes then show empty text and Convert.ToBoolean(null) leaves the check
        /// boxes unticked. Errors are logged and shown, and any fields already set keep their new
        /// values.
        /// </summary>
        private void loadProfileData()
        {
            try
            {
                NameValueCollection editProfile = com.fennovan.engine.utils.UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.EMAIL_SERVER_PROFILES_FILEPATH);
                
                String profileEntry = comboBoxProfileList.Text;
                textBoxServerAddress.Text = editProfile.Get(profileEntry + hostKey);
                textBoxPort.Text = editProfile.Get(profileEntry + portKey);
                checkBoxAuthentication.Checked = Convert.ToBoolean(editProfile.Get(profileEntry + authenticateTypeKey));
                textBoxUsername.Text = editProfile.Get(profileEntry + usernameKey);
                textBoxPassword.Text = editProfile.Get(profileEntry + passwordKey);
                checkBoxUseSSL.Checked = Convert.ToBoolean(editProfile.Get(profileEntry + useSslKey));
                textBoxSSLPort.Text = editProfile.Get(profileEntry + sslPortKey);
                // Proxy type is set through Text rather than by index, so a stored value outside
                // the three added types still shows.
                comboBoxProxyServer.Text = editProfile.Get(profileEntry + proxytypeKey);
                textBoxProxyHost.Text = editProfile.Get(profileEntry + proxyserverKey);
                textBoxProxyPort.Text = editProfile.Get(profileEntry + proxyPortKey);
                textBoxProxyUsername.Text = editProfile.Get(profileEntry + proxyusernameKey);
                textBoxProxyPassword.Text = editProfile.Get(profileEntry + proxypasswordKey);
           }
            catch (Exception stackx)
            {
                com.fennovan.engine.mods.log.Log.debug(stackx);
                MessageBox.Show(stackx.Message);
            }
       
        }

        /// <summary>
        /// Fires both on user choice and when the constructor sets SelectedIndex.
        /// </summary>
        private void comboBoxProfileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadProfileData();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the window and wires each toolbar button and the profile combo box to its
        /// handler. The fields start with port 25 and SSL port 465, and both password boxes mask
        /// their input.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSaveProfile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonNewProfile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDeleteProfile = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTestProfile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFeedback = new System.Windows.Forms.ToolStripButton();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxProfileList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxServerAddress = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.checkBoxUseSSL = new System.Windows.Forms.CheckBox();
            this.textBoxSSLPort = new System.Windows.Forms.TextBox();
            this.comboBoxProxyServer = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxProxyHost = new System.Windows.Forms.TextBox();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.textBoxProxyUsername = new System.Windows.Forms.TextBox();
            this.textBoxProxyPassword = new System.Windows.Forms.TextBox();
            this.checkBoxAuthentication = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSaveProfile,
            this.toolStripButtonNewProfile,
            this.toolStripButtonDeleteProfile,
            this.toolStripButtonTestProfile,
            this.toolStripSeparator1,
            this.toolStripButtonHelp,
            this.toolStripButtonFeedback});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(605, 47);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSaveProfile
            // 
            this.toolStripButtonSaveProfile.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripButtonSaveProfile.Image = global::Calvero.Properties.Resources.save24;
            this.toolStripButtonSaveProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSaveProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSaveProfile.Name = "toolStripButtonSaveProfile";
            this.toolStripButtonSaveProfile.Size = new System.Drawing.Size(80, 44);
            this.toolStripButtonSaveProfile.Text = "Save Profile";
            this.toolStripButtonSaveProfile.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.toolStripButtonSaveProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonSaveProfile.Click += new System.EventHandler(this.toolStripButtonSaveProfile_Click);
            // 
            // toolStripButtonNewProfile
            // 
            this.toolStripButtonNewProfile.Image = global::Calvero.Properties.Resources.ascii24;
            this.toolStripButtonNewProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNewProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewProfile.Name = "toolStripButtonNewProfile";
            this.toolStripButtonNewProfile.Size = new System.Drawing.Size(77, 44);
            this.toolStripButtonNewProfile.Text = "New Profile";
            this.toolStripButtonNewProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonNewProfile.Click += new System.EventHandler(this.toolStripButtonNewProfile_Click);
            // 
            // toolStripButtonDeleteProfile
            // 
            this.toolStripButtonDeleteProfile.Image = global::Calvero.Properties.Resources.cut24;
            this.toolStripButtonDeleteProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonDeleteProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDeleteProfile.Name = "toolStripButtonDeleteProfile";
            this.toolStripButtonDeleteProfile.Size = new System.Drawing.Size(88, 44);
            this.toolStripButtonDeleteProfile.Text = "Delete Profile";
            this.toolStripButtonDeleteProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDeleteProfile.Click += new System.EventHandler(this.toolStripButtonDeleteProfile_Click);
            // 
            // toolStripButtonTestProfile
            // 
            this.toolStripButtonTestProfile.Image = global::Calvero.Properties.Resources.forward24;
            this.toolStripButtonTestProfile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonTestProfile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonTestProfile.Name = "toolStripButtonTestProfile";
            this.toolStripButtonTestProfile.Size = new System.Drawing.Size(77, 44);
            this.toolStripButtonTestProfile.Text = "Test Profile";
            this.toolStripButtonTestProfile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonTestProfile.Click += new System.EventHandler(this.toolStripButtonTestProfile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // toolStripButtonHelp
            // 
            this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonHelp.Image = global::Calvero.Properties.Resources.help24;
            this.toolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Size = new System.Drawing.Size(28, 44);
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
            this.toolStripButtonFeedback.Size = new System.Drawing.Size(28, 44);
            this.toolStripButtonFeedback.Text = "Feedback";
            this.toolStripButtonFeedback.Click += new System.EventHandler(this.toolStripButtonFeedback_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Profile name";
            // 
            // comboBoxProfileList
            // 
            this.comboBoxProfileList.FormattingEnabled = true;
            this.comboBoxProfileList.Location = new System.Drawing.Point(126, 63);
            this.comboBoxProfileList.Name = "comboBoxProfileList";
            this.comboBoxProfileList.Size = new System.Drawing.Size(182, 21);
            this.comboBoxProfileList.TabIndex = 1;
            this.comboBoxProfileList.SelectedIndexChanged += new System.EventHandler(this.comboBoxProfileList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "SMTP server";
            // 
            // textBoxServerAddress
            // 
            this.textBoxServerAddress.Location = new System.Drawing.Point(126, 98);
            this.textBoxServerAddress.Name = "textBoxServerAddress";
            this.textBoxServerAddress.Size = new System.Drawing.Size(182, 20);
            this.textBoxServerAddress.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(323, 102);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Port";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(416, 98);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(162, 20);
            this.textBoxPort.TabIndex = 5;
            this.textBoxPort.Text = "25";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 171);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(55, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Username";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(323, 171);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "Password";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(126, 167);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(182, 20);
            this.textBoxUsername.TabIndex = 9;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(416, 167);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(162, 20);
            this.textBoxPassword.TabIndex = 11;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // checkBoxUseSSL
            // 
            this.checkBoxUseSSL.AutoSize = true;
            this.checkBoxUseSSL.Location = new System.Drawing.Point(16, 206);
            this.checkBoxUseSSL.Name = "checkBoxUseSSL";
            this.checkBoxUseSSL.Size = new System.Drawing.Size(99, 17);
            this.checkBoxUseSSL.TabIndex = 13;
            this.checkBoxUseSSL.Text = "Use SSL    Port";
            this.checkBoxUseSSL.UseVisualStyleBackColor = true;
            // 
            // textBoxSSLPort
            // 
            this.textBoxSSLPort.Location = new System.Drawing.Point(126, 204);
            this.textBoxSSLPort.Name = "textBoxSSLPort";
            this.textBoxSSLPort.Size = new System.Drawing.Size(182, 20);
            this.textBoxSSLPort.TabIndex = 15;
            this.textBoxSSLPort.Text = "465";
            // 
            // comboBoxProxyServer
            // 
            this.comboBoxProxyServer.FormattingEnabled = true;
            this.comboBoxProxyServer.Location = new System.Drawing.Point(126, 241);
            this.comboBoxProxyServer.Name = "comboBoxProxyServer";
            this.comboBoxProxyServer.Size = new System.Drawing.Size(182, 21);
            this.comboBoxProxyServer.TabIndex = 17;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(16, 245);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Proxy server";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(16, 280);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Proxy host";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(323, 280);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "Proxy port";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(16, 315);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(82, 13);
            this.label13.TabIndex = 26;
            this.label13.Text = "Proxy username";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(323, 315);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(81, 13);
            this.label14.TabIndex = 27;
            this.label14.Text = "Proxy password";
            // 
            // textBoxProxyHost
            // 
            this.textBoxProxyHost.Location = new System.Drawing.Point(126, 276);
            this.textBoxProxyHost.Name = "textBoxProxyHost";
            this.textBoxProxyHost.Size = new System.Drawing.Size(182, 20);
            this.textBoxProxyHost.TabIndex = 19;
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.Location = new System.Drawing.Point(416, 276);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(162, 20);
            this.textBoxProxyPort.TabIndex = 21;
            // 
            // textBoxProxyUsername
            // 
            this.textBoxProxyUsername.Location = new System.Drawing.Point(126, 311);
            this.textBoxProxyUsername.Name = "textBoxProxyUsername";
            this.textBoxProxyUsername.Size = new System.Drawing.Size(182, 20);
            this.textBoxProxyUsername.TabIndex = 23;
            // 
            // textBoxProxyPassword
            // 
            this.textBoxProxyPassword.Location = new System.Drawing.Point(416, 311);
            this.textBoxProxyPassword.Name = "textBoxProxyPassword";
            this.textBoxProxyPassword.Size = new System.Drawing.Size(162, 20);
            this.textBoxProxyPassword.TabIndex = 25;
            this.textBoxProxyPassword.UseSystemPasswordChar = true;
            // 
            // checkBoxAuthentication
            // 
            this.checkBoxAuthentication.AutoSize = true;
            this.checkBoxAuthentication.Location = new System.Drawing.Point(16, 136);
            this.checkBoxAuthentication.Name = "checkBoxAuthentication";
            this.checkBoxAuthentication.Size = new System.Drawing.Size(94, 17);
            this.checkBoxAuthentication.TabIndex = 7;
            this.checkBoxAuthentication.Text = "Authentication";
            this.checkBoxAuthentication.UseVisualStyleBackColor = true;
            // 
            // EmailProfiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 349);
            this.Controls.Add(this.checkBoxAuthentication);
            this.Controls.Add(this.textBoxProxyPassword);
            this.Controls.Add(this.textBoxProxyUsername);
            this.Controls.Add(this.textBoxProxyPort);
            this.Controls.Add(this.textBoxProxyHost);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBoxProxyServer);
            this.Controls.Add(this.textBoxSSLPort);
            this.Controls.Add(this.checkBoxUseSSL);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUsername);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxServerAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxProfileList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "EmailProfiles";
            this.Text = "Email Server Profiles";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
