/*
 * The constructor fills the read-only box with the agreement text. Accept sets Accepted to true.
 * Decline, or closing from the title bar, leaves it false. Because no accept or cancel button is
 * set, Enter and Escape choose neither.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Shows the licence agreement on the first start. Accepted stays false unless Accept is
	/// pressed.
	/// </summary>
	public class LicenseDialog : MyFormBase {
		private const string AGREEMENT =
			"FOREX SIMULATOR - END USER LICENSE AGREEMENT\r\n\r\n" +
			"1. The program simulates trading on recorded market data. It does not trade on a real account and gives no investment advice.\r\n\r\n" +
			"2. Results obtained in the simulator do not guarantee results in real trading. Trading foreign exchange carries a high level of risk.\r\n\r\n" +
			"3. The demo version may be used free of charge within its limits. The full version may be used only on the number of MetaTrader accounts that your license allows.\r\n\r\n" +
			"4. You may not copy, modify, decompile or distribute the program, nor pass on your activation code.\r\n\r\n" +
			"5. The program is provided \"as is\", without warranty of any kind. The authors are not liable for any loss arising from its use.\r\n\r\n" +
			"By pressing Accept you agree to these terms.";

		bool accepted = false;

		private IContainer components;
		private TextBox agreementBox;
		private Button acceptBtn;
		private Button declineBtn;

		public LicenseDialog() {
			InitializeComponent();
			agreementBox.Text = AGREEMENT;
			// Puts the caret at the start with nothing selected, so the text opens at the top
			// without any highlighting.
			agreementBox.Select(0, 0);
		}

		public bool Accepted {
			get { return accepted; }
		}

		void acceptBtn_Click(object sender, EventArgs e) {
			// This is the only place the flag becomes true.
			accepted = true;
			Close();
		}

		void declineBtn_Click(object sender, EventArgs e) {
			accepted = false;
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.agreementBox = new TextBox();
			this.acceptBtn = new Button();
			this.declineBtn = new Button();
			this.SuspendLayout();
			// agreementBox
			this.agreementBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.agreementBox.Location = new Point(12, 12);
			this.agreementBox.Multiline = true;
			this.agreementBox.Name = "agreementBox";
			this.agreementBox.ReadOnly = true;
			this.agreementBox.ScrollBars = ScrollBars.Vertical;
			this.agreementBox.Size = new Size(476, 300);
			this.agreementBox.TabIndex = 2;
			// acceptBtn
			this.acceptBtn.Anchor = AnchorStyles.Bottom;
			this.acceptBtn.ForeColor = Color.DarkGreen;
			this.acceptBtn.Location = new Point(138, 324);
			this.acceptBtn.Name = "acceptBtn";
			this.acceptBtn.Size = new Size(105, 25);
			this.acceptBtn.TabIndex = 0;
			this.acceptBtn.Text = "Accept";
			this.acceptBtn.Click += new EventHandler(this.acceptBtn_Click);
			// declineBtn
			this.declineBtn.Anchor = AnchorStyles.Bottom;
			this.declineBtn.ForeColor = Color.Crimson;
			this.declineBtn.Location = new Point(257, 324);
			this.declineBtn.Name = "declineBtn";
			this.declineBtn.Size = new Size(105, 25);
			this.declineBtn.TabIndex = 1;
			this.declineBtn.Text = "Decline";
			this.declineBtn.Click += new EventHandler(this.declineBtn_Click);
			// LicenseDialog
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(500, 361);
			this.Controls.Add(this.declineBtn);
			this.Controls.Add(this.acceptBtn);
			this.Controls.Add(this.agreementBox);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LicenseDialog";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "License Agreement";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
