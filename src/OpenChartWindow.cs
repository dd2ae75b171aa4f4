namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Drawing;

	using model;

	/// <summary>
	/// Asks MT4's main window to open the chart's offline chart by opening its File -> Open Offline
	/// list, where the chart is listed as "symbol,timeframe". Without MT4's window (handle 0) or
	/// without user32 (Mono on Linux) the attempt fails without an exception, and the last attempt
	/// tells the user to open the chart by hand. Success is true when MT4 was asked.
	/// </summary>
	public class OpenChartWindow : MyFormBase {
		private const int WM_COMMAND = 0x0111;
		/// <summary>
		/// MT4's menu command File -> Open Offline.
		/// </summary>
		private const int MT4_OPEN_OFFLINE_COMMAND = 33053;

		string chartName;
		int rootMt4Hwnd;
		bool isLastAttempt;
		bool success = false;

		private IContainer components;
		private Label textLbl;
		private Button okBtn;

		[DllImport("user32.dll")]
		private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		public OpenChartWindow(Chart chart, int rootMt4Hwnd, bool isLastAttempt) {
			this.chartName = chart == null ? null : chart.GetChartSymbol() + "," + chart.TimeframeToString(chart.GetChartPeriod());
			this.rootMt4Hwnd = rootMt4Hwnd;
			this.isLastAttempt = isLastAttempt;
			InitializeComponent();
		}

		public bool Success {
			get { return success; }
		}

		bool AskMt4() {
			if (chartName == null || rootMt4Hwnd == 0) {
				return false;
			}
			try {
				return PostMessage(new IntPtr(rootMt4Hwnd), WM_COMMAND, new IntPtr(MT4_OPEN_OFFLINE_COMMAND), IntPtr.Zero);
			} catch (Exception ex) {
				Utils.AddLog(ex.ToString());
				return false;
			}
		}

		void OpenChartWindow_Shown(object sender, EventArgs e) {
			success = AskMt4();
			if (success) {
				textLbl.Text = "Please select " + chartName + " in Metatrader's list of offline charts and press Open.";
			} else if (isLastAttempt && chartName != null) {
				textLbl.Text = "Could not open the chart automatically. Please open it in Metatrader: \nMain menu -> File -> Open Offline -> " + chartName;
			} else {
				Close();
			}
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
			this.textLbl.Size = new Size(396, 54);
			this.textLbl.Text = "Opening chart...";
			this.textLbl.TextAlign = ContentAlignment.MiddleCenter;
			// okBtn
			this.okBtn.Anchor = AnchorStyles.Bottom;
			this.okBtn.Location = new Point(158, 74);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new Size(105, 25);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "OK";
			this.okBtn.Click += new EventHandler(this.okBtn_Click);
			// OpenChartWindow
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(420, 111);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.textLbl);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenChartWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Open chart";
			this.Shown += new EventHandler(this.OpenChartWindow_Shown);
			this.ResumeLayout(false);
		}
	}
}
