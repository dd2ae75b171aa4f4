/*
 * The caller shows the dialog, then reads DownloadClicked and YearsSelected. Download or Enter
 * sets the flag. Cancel, Escape or the title-bar close leave it false.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Asks how many years back to download. DownloadClicked stays false unless Download is pressed.
	/// </summary>
	public class DownloadDialog : MyFormBase {
		bool downloadClicked = false;

		private IContainer components;
		private Label label1;
		private NumericUpDown yearsBox;
		private Button downloadBtn;
		private Button cancelBtn;

		public DownloadDialog() {
			InitializeComponent();
		}

		public bool DownloadClicked {
			get { return downloadClicked; }
		}

		public int YearsSelected {
			// Read live from the box, which is limited to 1 to 30 whole years and starts at 2.
			get { return (int)yearsBox.Value; }
		}

		void downloadBtn_Click(object sender, EventArgs e) {
			downloadClicked = true;
			Close();
		}

		void cancelBtn_Click(object sender, EventArgs e) {
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label1 = new Label();
			this.yearsBox = new NumericUpDown();
			this.downloadBtn = new Button();
			this.cancelBtn = new Button();
			((ISupportInitialize)(this.yearsBox)).BeginInit();
			this.SuspendLayout();
			// label1
			this.label1.Location = new Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new Size(150, 18);
			this.label1.Text = "Years of data to download:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// yearsBox
			this.yearsBox.Location = new Point(168, 16);
			this.yearsBox.Maximum = 30;
			this.yearsBox.Minimum = 1;
			this.yearsBox.Name = "yearsBox";
			this.yearsBox.Size = new Size(60, 20);
			this.yearsBox.TabIndex = 0;
			this.yearsBox.Value = 2;
			// downloadBtn
			this.downloadBtn.ForeColor = Color.DarkGreen;
			this.downloadBtn.Location = new Point(20, 52);
			this.downloadBtn.Name = "downloadBtn";
			this.downloadBtn.Size = new Size(105, 25);
			this.downloadBtn.TabIndex = 1;
			this.downloadBtn.Text = "Download";
			this.downloadBtn.Click += new EventHandler(this.downloadBtn_Click);
			// cancelBtn
			this.cancelBtn.Location = new Point(137, 52);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new Size(105, 25);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.Click += new EventHandler(this.cancelBtn_Click);
			// DownloadDialog
			this.AcceptButton = this.downloadBtn;
			this.CancelButton = this.cancelBtn;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(262, 89);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.downloadBtn);
			this.Controls.Add(this.yearsBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Download";
			((ISupportInitialize)(this.yearsBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
