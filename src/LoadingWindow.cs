/*
 * Each public constructor turns its argument into one work delegate that receives the
 * BackgroundWorker, and the private constructor stores it. Load starts the worker. The delegate
 * runs off the UI thread and reports progress through the worker, and the progress and completion
 * handlers update the window. Completion sets Success, reports any error and closes the window.
 * FormClosing refuses to close while the worker runs, and there is no control box.
 */
namespace Trading_Simulator
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	using model;

	/// <summary>
	/// Runs chart preparation on a BackgroundWorker, shows its progress and closes by itself.
	/// Success is true when the work ended without an exception; an exception is logged and shown.
	/// </summary>
	public class LoadingWindow : MyFormBase {
		string text;
		Action<BackgroundWorker> work;
		bool success = false;

		private IContainer components;
		private Label textLbl;
		private ProgressBar progressBar;
		private BackgroundWorker worker;

		/// <summary>
		/// A single chart is wrapped in a one-element list and takes the same path as several
		/// charts.
		/// </summary>
		public LoadingWindow(string text, Chart chart) : this(text, new List<Chart>() { chart }) {
		}

		public LoadingWindow(string text, List<Chart> charts) : this(text, w => ChartsSelectionWindow.AddCharts(charts, w)) {
		}

		public LoadingWindow(string text, MainWindow mainWin) : this(text, w => mainWin.PrepareCharts(w)) {
		}

		private LoadingWindow(string text, Action<BackgroundWorker> work) {
			this.text = text;
			this.work = work;
			InitializeComponent();
			textLbl.Text = text;
		}

		public bool Success {
			get { return success; }
		}

		void LoadingWindow_Load(object sender, EventArgs e) {
			worker.RunWorkerAsync();
		}

		void worker_DoWork(object sender, DoWorkEventArgs e) {
			work(worker);
		}

		void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// Clamped because ProgressBar.Value throws outside 0 to 100. For example, 130 shows as
			// 100 and -5 as 0.
			int percent = Math.Max(0, Math.Min(100, e.ProgressPercentage));
			progressBar.Value = percent;
			// The percentage is appended to the text as given. For example, "Loading " and 42 give
			// "Loading 42%".
			textLbl.Text = text + percent + "%";
		}

		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			// An exception thrown by the work is caught by the worker and arrives here as e.Error.
			success = e.Error == null;
			if (e.Error != null) {
				Utils.AddLog(e.Error.ToString());
				MessageBox.Show(this, "Could not prepare the charts! \n\n" + e.Error.Message);
			}
			// IsBusy is already false when this handler runs, so the FormClosing guard lets this
			// Close through.
			Close();
		}

		void LoadingWindow_FormClosing(object sender, FormClosingEventArgs e) {
			// The window closes only when the work is over.
			e.Cancel = worker.IsBusy;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.textLbl = new Label();
			this.progressBar = new ProgressBar();
			this.worker = new BackgroundWorker();
			this.SuspendLayout();
			// textLbl
			this.textLbl.Location = new Point(12, 12);
			this.textLbl.Name = "textLbl";
			this.textLbl.Size = new Size(336, 18);
			this.textLbl.Text = "---";
			this.textLbl.TextAlign = ContentAlignment.MiddleCenter;
			// progressBar
			this.progressBar.Location = new Point(15, 40);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(330, 23);
			this.progressBar.Style = ProgressBarStyle.Continuous;
			// worker
			this.worker.WorkerReportsProgress = true;
			this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
			this.worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
			this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
			// LoadingWindow
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(360, 78);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.textLbl);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Name = "LoadingWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Please wait";
			this.FormClosing += new FormClosingEventHandler(this.LoadingWindow_FormClosing);
			this.Load += new EventHandler(this.LoadingWindow_Load);
			this.ResumeLayout(false);
		}
	}
}
