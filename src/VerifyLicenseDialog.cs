/*
 * The dialog checks a license against a remote service when it loads and then shows the outcome.
 * Load builds a query from the e-mail, the SHA-1 of the account number, a fixed program id, the
 * code and the running version, and then starts an asynchronous download. The completion handler
 * parses the reply. On success it marks the license active in the global settings and closes;
 * otherwise it switches the text and link to one of three failure messages. The Cancel button and
 * closing the form both cancel a pending request, and a cancelled download closes the form.
 * Callers read Verified once the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Trading_Simulator.model;
using System.Web;
namespace Trading_Simulator {
    public class VerifyLicenseDialog : MyFormBase {
        private String email, code;
        private IContainer components;
        private Label txtLbl;
        private Button closeCancelBtn;
        private LinkLabel linkLabel;
        /// <summary>
        /// This is computed once in the constructor and used both in the request and in
        /// ExpectedResponse, so the two always agree on the account.
        /// </summary>
        private String accountHash;
        private const string programId = "FOREX SIMULATOR";
        private bool activated;
        private Exception lastException;
        private WebClient webClient = new WebClient();
        private Button detailsBtn;

        public VerifyLicenseDialog(String email, String code) {
            this.email = email;
            this.code = code;

            GlobalSettings set = Simulation.Instance.globalSettings;
            accountHash = Utils.HashSha1(set.accountNumber.ToString());

            InitializeComponent();

            // The link and details button stay hidden until a failure status fills them in.
            linkLabel.Visible = false;
            detailsBtn.Visible = false;
        }

        public bool Verified {
            get {
                return activated;
            }
        }

        private void VerifyLicenseDialog_Load(object sender, EventArgs e) {
            GlobalSettings set = Simulation.Instance.globalSettings;
            StringBuilder sb = new StringBuilder("https://vendor.example/verify_dgfd86f7gf/verify2.php");
            sb.Append("?m=");
            sb.Append(HttpUtility.UrlEncode(email));
            sb.Append("&h=");
            sb.Append(HttpUtility.UrlEncode(accountHash));
            sb.Append("&pid=");
            sb.Append(HttpUtility.UrlEncode(programId));
            sb.Append("&c=");
            sb.Append(HttpUtility.UrlEncode(code));
            sb.Append("&v=");
            sb.Append(HttpUtility.UrlEncode(set.myVersion.ToString(CultureInfo.InvariantCulture)));

            webClient.DownloadStringCompleted += WebClient_DownloadStringCompleted;

            // Only a failure to start the request is caught here. Errors after the request starts
            // arrive as e.Error in the completion handler.
            try {
                webClient.DownloadStringAsync(new Uri(sb.ToString()));
            } catch (Exception ex) {
                lastException = ex;
                SetConnectionProblemStatus();
            }
        }

        private void WebClient_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
            // Cancellation comes from the Cancel button or from FormClosing. For the button, this
            // Close is what actually shuts the form.
            if (e.Cancelled) {
                Close();
                return;
            }

            if (e.Error != null) {
                lastException = e.Error;
                SetConnectionProblemStatus();
                return;
            }

            // The reply is upper-cased so the prefix checks ignore case. The 40-character hash
            // below matches only if ExpectedResponse produces the same case.
            string resp = e.Result.ToUpper();
            
            if (resp.StartsWith("NO")) {
                // This drops "NO" and the one separator after it, so "NO WRONG" becomes "WRONG".
                // Any other reason falls through to the connection-problem text.
                string msg = resp.Substring(3);
                if (msg.StartsWith("WRONG")) {
                    SetWrongEmailCodeStatus();
                } else if (msg.StartsWith("REACHED")) {
                    SetReachedTheLimitStatus();
                } else {
                    SetConnectionProblemStatus();
                }

                return;
            }
            
            // A success reply has a fixed 56-character layout: 40 characters of hash, 3 digits of
            // used activations, 3 digits of the limit, and 10 characters of version padded with
            // spaces. For example, a tail of "005010      1.25" gives 5 used, a limit of 10 and
            // version 1.25.
            if (resp.Length == 56) {
                string expectedResp = ExpectedResponse();
                string respHash = resp.Substring(0, 40);

                // A reply whose hash differs from the expected one is treated like a connection
                // failure, not as a success.
                if (respHash == expectedResp) {
                    int usedActivations = int.Parse(resp.Substring(40, 3));
                    int activationsLimit = int.Parse(resp.Substring(43, 3));
                    // The invariant culture makes "1.25" parse with a dot regardless of the user's
                    // locale settings.
                    double latestVersion = double.Parse(resp.Substring(46, 10).Trim(), CultureInfo.InvariantCulture);

                    SetOkStatus(usedActivations, activationsLimit, latestVersion);
                } else {
                    SetConnectionProblemStatus();
                }

                return;
            }

            SetConnectionProblemStatus();
        }

        private void SetWrongEmailCodeStatus() {
            txtLbl.Text = "WRONG E-MAIL OR ACTIVATION CODE. \n\nPlease check " +
                            "if you have entered them correctly. "+
                            "If you do not know your activation code, you can recover it on this page:";

            closeCancelBtn.Text = "Close";

            linkLabel.Text = "https://vendor.example/code-recovery.php";
            linkLabel.Visible = true;
        }

        private void SetReachedTheLimitStatus() {
            txtLbl.Text = "YOU HAVE REACHED THE LIMIT OF ACTIVATIONS. "
            + "\n\nForex Simulator can be used only on a certain number of Metatrader accounts. "
            + "You can try to delete old activations on this page:";

            closeCancelBtn.Text = "Close";

            linkLabel.Text = "https://vendor.example/reset-activations.php";
            linkLabel.Visible = true;
        }

        private void SetConnectionProblemStatus() {
            txtLbl.Text = "INTERNET CONNECTION PROBLEM. "
                + "\n\nLicense verification has failed due to a connection problem. "
                + "Please check your Internet connection and try again. "
                + "You can also search for help on the troubleshooting page:";

            closeCancelBtn.Text = "Close";

            linkLabel.Text = "https://vendor.example/docs-page.php?page=11";
            linkLabel.Visible = true;

            // Only transport errors set lastException. A rejected or malformed reply reaches this
            // point with it null, so the details button stays hidden and nothing is logged.
            if (lastException != null) {
                Utils.AddLog(lastException.ToString());
                detailsBtn.Visible = true;
            }
        }

        private void SetOkStatus(int usedActivations, int activationsLimit, double latestVersion) {
            GlobalSettings set = Simulation.Instance.globalSettings;

            activated = true;
            set.isDemo = false;
            set.usedActivations = usedActivations;
            set.activationsLimit = activationsLimit;
            // An update is flagged only when the server's version is strictly greater than the
            // running one.
            set.updateAvailable = latestVersion > set.myVersion;

            // The settings and the activated flag are set before closing, so Verified is already
            // true when the caller resumes.
            Close();
        }

        private String ExpectedResponse() {
            return Utils.HashSha1(email + "PLUS" + accountHash + "PLUS" + programId);
        }

        private void VerifyLicenseDialog_FormClosing(object sender, FormClosingEventArgs e) {
            // This stops a pending request so that a late reply cannot change the closing form's
            // labels or settings.
            if (webClient != null && webClient.IsBusy) {
                webClient.CancelAsync();
            }
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The link is visible only after a status method has set its text, so this opens one
            // of the pages those methods assign.
            Process.Start(linkLabel.Text);
        }

        private void detailsBtn_Click(object sender, EventArgs e) {
            if (lastException != null) {
                MessageBox.Show(lastException.ToString());
            }
        }

        private void button_Click(object sender, EventArgs e) {
            // While the request is pending the button only cancels, and the completion handler's
            // Cancelled branch then closes the form. After a status is shown the request has
            // finished, so the button closes directly.
            if (webClient != null && webClient.IsBusy) {
                webClient.CancelAsync();
            } else {
                Close();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.txtLbl = new System.Windows.Forms.Label();
            this.closeCancelBtn = new System.Windows.Forms.Button();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            this.detailsBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtLbl
            // 
            this.txtLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.txtLbl.Location = new System.Drawing.Point(12, 9);
            this.txtLbl.Name = "txtLbl";
            this.txtLbl.Size = new System.Drawing.Size(439, 59);
            this.txtLbl.TabIndex = 2;
            this.txtLbl.Text = "Checking license status...";
            this.txtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeCancelBtn
            // 
            this.closeCancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.closeCancelBtn.Location = new System.Drawing.Point(346, 139);
            this.closeCancelBtn.Name = "closeCancelBtn";
            this.closeCancelBtn.Size = new System.Drawing.Size(100, 27);
            this.closeCancelBtn.TabIndex = 2;
            this.closeCancelBtn.Text = "Cancel";
            this.closeCancelBtn.UseVisualStyleBackColor = true;
            this.closeCancelBtn.Click += new System.EventHandler(this.button_Click);
            // 
            // linkLabel
            // 
            this.linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.linkLabel.Location = new System.Drawing.Point(12, 82);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(439, 32);
            this.linkLabel.TabIndex = 0;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "linkLabel1";
            this.linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // detailsBtn
            // 
            this.detailsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.detailsBtn.Location = new System.Drawing.Point(15, 139);
            this.detailsBtn.Name = "detailsBtn";
            this.detailsBtn.Size = new System.Drawing.Size(100, 27);
            this.detailsBtn.TabIndex = 1;
            this.detailsBtn.Text = "Error details";
            this.detailsBtn.UseVisualStyleBackColor = true;
            this.detailsBtn.Click += new System.EventHandler(this.detailsBtn_Click);
            // 
            // VerifyLicenseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(463, 178);
            this.Controls.Add(this.detailsBtn);
            this.Controls.Add(this.linkLabel);
            this.Controls.Add(this.closeCancelBtn);
            this.Controls.Add(this.txtLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "VerifyLicenseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Verify License";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerifyLicenseDialog_FormClosing);
            this.Load += new System.EventHandler(this.VerifyLicenseDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
