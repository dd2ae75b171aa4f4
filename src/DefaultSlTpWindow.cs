/*
 * Load copies the two static distances into the boxes. Save writes the boxes back into the statics
 * and sets WasSaved before closing, so the caller can tell a save from a plain close.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Edits the distances in pips at which visual orders place their lines at first. The values
	/// are static, so they are shared by every visual order window; MainWindow saves and loads them
	/// with the simulation.
	/// </summary>
	public class DefaultSlTpWindow : MyFormBase {
		public static int DEFAULT_SL_TP_DIST_PIPS = 20;
		public static int DEFAULT_PENDING_DIST_PIPS = 20;

		bool wasSaved = false;

		private IContainer components;
		private Label label1;
		private Label label2;
		private NumericUpDown slTpBox;
		private NumericUpDown pendingBox;
		private Button saveBtn;

		public DefaultSlTpWindow() {
			InitializeComponent();
		}

		public bool WasSaved {
			get { return wasSaved; }
		}

		void DefaultSlTpWindow_Load(object sender, EventArgs e) {
			wasSaved = false;
			// Both statics must lie within the boxes' range of 1 to 100000, or assigning Value
			// throws.
			slTpBox.Value = DEFAULT_SL_TP_DIST_PIPS;
			pendingBox.Value = DEFAULT_PENDING_DIST_PIPS;
		}

		void saveBtn_Click(object sender, EventArgs e) {
			// The boxes have no decimal places, so the cast keeps the whole value shown.
			DEFAULT_SL_TP_DIST_PIPS = (int)slTpBox.Value;
			DEFAULT_PENDING_DIST_PIPS = (int)pendingBox.Value;
			wasSaved = true;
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
			this.label2 = new Label();
			this.slTpBox = new NumericUpDown();
			this.pendingBox = new NumericUpDown();
			this.saveBtn = new Button();
			((ISupportInitialize)(this.slTpBox)).BeginInit();
			((ISupportInitialize)(this.pendingBox)).BeginInit();
			this.SuspendLayout();
			// label1
			this.label1.Location = new Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new Size(170, 18);
			this.label1.Text = "SL / TP distance (pips):";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// label2
			this.label2.Location = new Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new Size(170, 18);
			this.label2.Text = "Pending order distance (pips):";
			this.label2.TextAlign = ContentAlignment.MiddleRight;
			// slTpBox
			this.slTpBox.Location = new Point(188, 14);
			this.slTpBox.Maximum = 100000;
			this.slTpBox.Minimum = 1;
			this.slTpBox.Name = "slTpBox";
			this.slTpBox.Size = new Size(70, 20);
			this.slTpBox.TabIndex = 0;
			this.slTpBox.Value = 1;
			// pendingBox
			this.pendingBox.Location = new Point(188, 42);
			this.pendingBox.Maximum = 100000;
			this.pendingBox.Minimum = 1;
			this.pendingBox.Name = "pendingBox";
			this.pendingBox.Size = new Size(70, 20);
			this.pendingBox.TabIndex = 1;
			this.pendingBox.Value = 1;
			// saveBtn
			this.saveBtn.Anchor = AnchorStyles.Bottom;
			this.saveBtn.ForeColor = Color.DarkGreen;
			this.saveBtn.Location = new Point(88, 76);
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.Size = new Size(105, 25);
			this.saveBtn.TabIndex = 2;
			this.saveBtn.Text = "Save";
			this.saveBtn.Click += new EventHandler(this.saveBtn_Click);
			// DefaultSlTpWindow
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(280, 113);
			this.Controls.Add(this.saveBtn);
			this.Controls.Add(this.pendingBox);
			this.Controls.Add(this.slTpBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DefaultSlTpWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Default distances";
			this.Load += new EventHandler(this.DefaultSlTpWindow_Load);
			((ISupportInitialize)(this.slTpBox)).EndInit();
			((ISupportInitialize)(this.pendingBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
