/*
 * The constructor copies the saved login settings into the controls. Every button first writes the
 * trimmed fields and check states back and saves them, so the entries persist even on Exit.
 * Activate checks the saved values in VerifyLicenseDialog and closes only once they are verified,
 * otherwise the window stays open for another try. Demo closes with Exited false, and Exit sets it
 * to true. Closing from the title bar saves nothing.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	using model;

	/// <summary>
	/// Asks for the e-mail and activation code. Activate checks them with VerifyLicenseDialog and
	/// closes once they are verified; Demo goes on in demo mode; Exit asks the program to close.
	/// Only a verified reply clears GlobalSettings.isDemo.
	/// </summary>
	public class LoginWindow : MyFormBase {
		bool exited = false;
		GlobalSettings settings;

		private IContainer components;
		private Label label1;
		private Label label2;
		private TextBox emailBox;
		private TextBox codeBox;
		private CheckBox saveBox;
		private CheckBox hideBox;
		private Button activateBtn;
		private Button demoBtn;
		private Button exitBtn;

		public LoginWindow() {
			settings = Simulation.Instance.globalSettings;

			InitializeComponent();

			emailBox.Text = settings.userEmail;
			codeBox.Text = settings.userCode;
			saveBox.Checked = settings.saveCredentials;
			hideBox.Checked = settings.hideCode;
			// Setting hideBox.Checked raises CheckedChanged only if the value differs from the
			// unchecked default, so the mask is set here for both cases.
			codeBox.UseSystemPasswordChar = settings.hideCode;
		}

		public bool Exited {
			get { return exited; }
		}

		void SaveCredentials() {
			// The values are trimmed before they are saved and before they are verified.
			settings.userEmail = emailBox.Text.Trim();
			settings.userCode = codeBox.Text.Trim();
			settings.saveCredentials = saveBox.Checked;
			settings.hideCode = hideBox.Checked;
			settings.SaveSettings();
		}

		void activateBtn_Click(object sender, EventArgs e) {
			SaveCredentials();
			// The trimmed values just saved are passed, not the raw box text.
			VerifyLicenseDialog dlg = new VerifyLicenseDialog(settings.userEmail, settings.userCode);
			dlg.ShowDialog(this);
			if (dlg.Verified) {
				Close();
			}
		}

		void demoBtn_Click(object sender, EventArgs e) {
			SaveCredentials();
			Close();
		}

		void exitBtn_Click(object sender, EventArgs e) {
			SaveCredentials();
			exited = true;
			Close();
		}

		/// <summary>
		/// The code is masked or shown as soon as the box is toggled, not only when the settings
		/// are saved.
		/// </summary>
		void hideBox_CheckedChanged(object sender, EventArgs e) {
			codeBox.UseSystemPasswordChar = hideBox.Checked;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new Label();
			this.label2 = new Label();
			this.emailBox = new TextBox();
			this.codeBox = new TextBox();
			this.saveBox = new CheckBox();
			this.hideBox = new CheckBox();
			this.activateBtn = new Button();
			this.demoBtn = new Button();
			this.exitBtn = new Button();
			this.SuspendLayout();
			// label1
			this.label1.Location = new Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new Size(95, 18);
			this.label1.Text = "E-mail:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// label2
			this.label2.Location = new Point(12, 43);
			this.label2.Name = "label2";
			this.label2.Size = new Size(95, 18);
			this.label2.Text = "Activation code:";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// emailBox
			this.emailBox.Location = new Point(113, 15);
			this.emailBox.MaxLength = 200;
			this.emailBox.Name = "emailBox";
			this.emailBox.Size = new Size(250, 20);
			this.emailBox.TabIndex = 0;
			// codeBox
			this.codeBox.Location = new Point(113, 43);
			this.codeBox.MaxLength = 200;
			this.codeBox.Name = "codeBox";
			this.codeBox.Size = new Size(250, 20);
			this.codeBox.TabIndex = 1;
			// saveBox
			this.saveBox.Location = new Point(113, 71);
			this.saveBox.Name = "saveBox";
			this.saveBox.Size = new Size(125, 20);
			this.saveBox.TabIndex = 2;
			this.saveBox.Text = "Save credentials";
			// hideBox
			this.hideBox.Location = new Point(244, 71);
			this.hideBox.Name = "hideBox";
			this.hideBox.Size = new Size(119, 20);
			this.hideBox.TabIndex = 3;
			this.hideBox.Text = "Hide code";
			this.hideBox.CheckedChanged += new EventHandler(this.hideBox_CheckedChanged);
			// activateBtn
			this.activateBtn.ForeColor = Color.DarkGreen;
			this.activateBtn.Location = new Point(20, 106);
			this.activateBtn.Name = "activateBtn";
			this.activateBtn.Size = new Size(105, 25);
			this.activateBtn.TabIndex = 4;
			this.activateBtn.Text = "Activate";
			this.activateBtn.Click += new EventHandler(this.activateBtn_Click);
			// demoBtn
			this.demoBtn.Location = new Point(137, 106);
			this.demoBtn.Name = "demoBtn";
			this.demoBtn.Size = new Size(105, 25);
			this.demoBtn.TabIndex = 5;
			this.demoBtn.Text = "Demo";
			this.demoBtn.Click += new EventHandler(this.demoBtn_Click);
			// exitBtn
			this.exitBtn.ForeColor = Color.Crimson;
			this.exitBtn.Location = new Point(254, 106);
			this.exitBtn.Name = "exitBtn";
			this.exitBtn.Size = new Size(105, 25);
			this.exitBtn.TabIndex = 6;
			this.exitBtn.Text = "Exit";
			this.exitBtn.Click += new EventHandler(this.exitBtn_Click);
			// LoginWindow
			this.AcceptButton = this.activateBtn;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(380, 143);
			this.Controls.Add(this.exitBtn);
			this.Controls.Add(this.demoBtn);
			this.Controls.Add(this.activateBtn);
			this.Controls.Add(this.hideBox);
			this.Controls.Add(this.saveBox);
			this.Controls.Add(this.codeBox);
			this.Controls.Add(this.emailBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginWindow";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
