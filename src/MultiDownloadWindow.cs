/*
 * Downloads tick data for a list of requests on a BackgroundWorker while showing per-item and
 * overall progress. Loading the form starts the worker. DoWork runs each request in order through
 * one CloudDownloader, handing it the worker, and records the current index in curNumber, which
 * the progress handler reads on the UI thread. Stop only requests cancellation, and the form
 * refuses to close while the worker is busy, so the window closes itself from the completion
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;

namespace Trading_Simulator
{
    public class MultiDownloadWindow : MyFormBase
    {
        private IProviderInfo providerInfo;
        private List<DownloadParams> downloadParamsList;
        /// <summary>
        /// Index of the request being downloaded; written on the worker thread and read in
        /// ProgressChanged.
        /// </summary>
        private int curNumber = 0;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label progressLbl;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label totalProgressLbl;
        private System.Windows.Forms.Button stopBtn;
        private System.ComponentModel.BackgroundWorker downloadWorker;

        private CloudDownloader downloader = new CloudDownloader();

        public MultiDownloadWindow(IProviderInfo info, List<DownloadParams> parList)
        {
            InitializeComponent();
            providerInfo = info;
            downloadParamsList = parList;
        }

        private void stopBtn_Click(object sender, EventArgs e)
        {
            stopBtn.Text = "Stopping...";
            // Cancellation is only a request: the loop checks it after the current download
            // returns.
            downloadWorker.CancelAsync();
        }

        private void MultiDownloadWindow_Load(object sender, EventArgs e)
        {
            downloadWorker.RunWorkerAsync();
        }

        private void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int countNoNewData = 0;
            for (int i = 0; i < downloadParamsList.Count; i++)
            {
                curNumber = i;
                DOWNLOAD_RESULT res = downloader.DownloadTickData(downloadParamsList[i], downloadWorker);

                if (downloadWorker.CancellationPending)
                {
                    break;
                }
                else if (res == DOWNLOAD_RESULT.NO_NEW_DATA)
                {
                    countNoNewData++;
                }
            }

            // The result is NO_NEW_DATA only when every request reported it; an empty list also
            // lands here, since 0 >= 0.
            if (countNoNewData >= downloadParamsList.Count)
            {
                e.Result = DOWNLOAD_RESULT.NO_NEW_DATA;
            }
            else
            {
                e.Result = DOWNLOAD_RESULT.OK;
            }
        }

        private void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ! Be careful - this is not thread safe - state may instantly change !
            MyProgress progressInfo = (MyProgress)e.UserState;

            // get UI text
            progressLbl.Text = providerInfo.AvailableSymbols()[progressInfo.row] + ": " + progressInfo.ToString();
            // Negative progress values are shown as 0.
            progressBar1.Value = progressInfo.progress >= 0 ? (int)progressInfo.progress : 0;

            double totalCount = downloadParamsList.Count;
            // Finished items count fully, plus the current item's share. Example: with 4 requests,
            // on index 1 at 50%, the total is 1/4*100 + 50/4 = 37.5%.
            double totalProgress = ((double)curNumber) / totalCount * 100d + (progressInfo.progress >= 0 ? progressInfo.progress / totalCount : 0);
            totalProgressLbl.Text = "Total progress: " + String.Format(Simulation.Instance.globalSettings.cultureInfo, "{0:0.00}%", totalProgress);
            progressBar2.Value = (int)totalProgress;
        }

        private void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, "Error occurred! Please try again.\n\n" + e.Error.ToString());
            }
            else if (!e.Cancelled && ((DOWNLOAD_RESULT)e.Result) == DOWNLOAD_RESULT.NO_NEW_DATA)
            {
                MessageBox.Show(this, "There is no new available data.");
            }

            // By the time this handler runs the worker is no longer busy, so FormClosing lets this
            // Close through.
            Close();
        }

        private void MultiDownloadWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (downloadWorker.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show(this, "Download is in progress. \nPlease stop it first.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressLbl = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.totalProgressLbl = new System.Windows.Forms.Label();
            this.stopBtn = new System.Windows.Forms.Button();
            this.downloadWorker = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressLbl
            // 
            this.progressLbl.AutoSize = true;
            this.progressLbl.Location = new System.Drawing.Point(12, 18);
            this.progressLbl.Name = "progressLbl";
            this.progressLbl.Size = new System.Drawing.Size(69, 13);
            this.progressLbl.TabIndex = 0;
            this.progressLbl.Text = "Downloading";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(15, 44);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(333, 23);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 1;
            // 
            // progressBar2
            // 
            this.progressBar2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar2.Location = new System.Drawing.Point(15, 108);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(333, 23);
            this.progressBar2.Step = 1;
            this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar2.TabIndex = 2;
            // 
            // totalProgressLbl
            // 
            this.totalProgressLbl.AutoSize = true;
            this.totalProgressLbl.Location = new System.Drawing.Point(12, 85);
            this.totalProgressLbl.Name = "totalProgressLbl";
            this.totalProgressLbl.Size = new System.Drawing.Size(77, 13);
            this.totalProgressLbl.TabIndex = 3;
            this.totalProgressLbl.Text = "Total progress:";
            // 
            // stopBtn
            // 
            this.stopBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.stopBtn.Location = new System.Drawing.Point(131, 163);
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.Size = new System.Drawing.Size(89, 30);
            this.stopBtn.TabIndex = 0;
            this.stopBtn.Text = "Stop";
            this.stopBtn.UseVisualStyleBackColor = true;
            this.stopBtn.Click += new System.EventHandler(this.stopBtn_Click);
            // 
            // downloadWorker
            // 
            this.downloadWorker.WorkerReportsProgress = true;
            this.downloadWorker.WorkerSupportsCancellation = true;
            this.downloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downloadWorker_DoWork);
            this.downloadWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downloadWorker_ProgressChanged);
            this.downloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downloadWorker_RunWorkerCompleted);
            // 
            // MultiDownloadWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 204);
            this.Controls.Add(this.stopBtn);
            this.Controls.Add(this.totalProgressLbl);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.progressLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiDownloadWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Downloading tick data...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MultiDownloadWindow_FormClosing);
            this.Load += new System.EventHandler(this.MultiDownloadWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
