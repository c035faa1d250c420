/*
 * The constructor picks the status text from Form1's static licence flags. The Register button
 * checks that both fields are filled and hands them to Register. On success the dialog closes; on
 * failure it stays open with an error, so the user can try again.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace MSRecover
{
    /// <summary>
    /// Shows the licence state and registers a name and key with the licence server.
    /// </summary>
    public partial class LicensePage : Form
    {
        public LicensePage()
        {
            InitializeComponent();
            // IsLicenseIsValid is tested first, so a registered copy shows as registered even when
            // the trial has expired.
            if (Form1.IsLicenseIsValid)
            {
                labelStatus.Text = "This copy is registered.";
            }
            else if (Form1.IsExpired)
            {
                labelStatus.Text = "The 30-day trial has expired. Enter your name and key to register.";
            }
            else
            {
                labelStatus.Text = "Trial version. Enter your name and key to register.";
            }
        }

        private void buttonRegister_Click(object sender, EventArgs e)
        {
            // Only empty fields are refused; a name or key made of spaces goes on to the server.
            if (textName.Text.Length == 0 || textKey.Text.Length == 0)
            {
                MessageBox.Show("Please enter your name and key.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (Register(textName.Text, textKey.Text))
            {
                MessageBox.Show("Thank you for registering.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            else
            {
                MessageBox.Show("Registration failed: the licence server did not accept this name and key.", "Registration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the name, key and this machine's MAC to the licence server. Only its "OK"
        /// stores the registration; a refusal or no answer stores nothing.
        /// </summary>
        private bool Register(string name, string key)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection values = new NameValueCollection();
                    values["name"] = name;
                    values["key"] = key;
                    values["mac"] = Form1.GetMac();
                    // UploadValues sends the collection as an HTTP POST of form-encoded fields and
                    // returns the raw reply body.
                    byte[] answer = client.UploadValues(ConfigurationManager.AppSettings["LicenseServer"], values);
                    // After UTF-8 decoding the reply must be exactly "OK"; a trailing newline or
                    // lower case counts as a refusal.
                    if (Encoding.UTF8.GetString(answer) != "OK")
                    {
                        return false;
                    }
                }
            }
            catch (WebException ex)
            {
                return false;
            }
            // The registration time, as whole seconds since the Unix epoch in UTC, written as a
            // decimal string.
            string date = ((int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            Form1.SetLicInfo(name, key, date, "", true);
            (Application.OpenForms[0] as Form1).UpdateLicenseInfo(false);
            return true;
        }
    }
}
