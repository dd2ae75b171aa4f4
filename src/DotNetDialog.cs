/*
 * Shows a fixed notice with one button. OK, which is also the accept button so Enter works, only
 * closes the window and returns no result.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Tells that downloads need .NET Framework 4.5 or later.
	/// </summary>
	public class DotNetDialog : MyFormBase {
		private IContainer components;
		private Label textLbl;
		private Button okBtn;

		public DotNetDialog() {
			InitializeComponent();
		}

		void okBtn_Click(object sender, EventArgs e) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.textLbl = new Label();
			this.okBtn = new Button();
			this.SuspendLayout();
			// textLbl
			this.textLbl.Location = new Point(12, 12);
			this.textLbl.Name = "textLbl";
			this.textLbl.Size = new Size(336, 40);
			this.textLbl.Text = "Data Center needs .NET Framework 4.5 or later. \nPlease install it before downloading data.";
			this.textLbl.TextAlign = ContentAlignment.MiddleCenter;
			// okBtn
			this.okBtn.Anchor = AnchorStyles.Bottom;
			this.okBtn.Location = new Point(128, 62);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new Size(105, 25);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "OK";
			this.okBtn.Click += new EventHandler(this.okBtn_Click);
			// DotNetDialog
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(360, 99);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.textLbl);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DotNetDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = ".NET Framework";
			this.ResumeLayout(false);
		}
	}
}
