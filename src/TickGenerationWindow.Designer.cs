namespace Trading_Simulator
{
    partial class TickGenerationWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            this.methodBox = new System.Windows.Forms.ComboBox();
            this.methodLbl = new System.Windows.Forms.Label();
            this.mainLbl = new System.Windows.Forms.Label();
            this.helpLbl = new System.Windows.Forms.LinkLabel();
            this.generatorWorker = new System.ComponentModel.BackgroundWorker();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.startStopBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // methodBox
            // 
            this.methodBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.methodBox.FormattingEnabled = true;
            this.methodBox.Location = new System.Drawing.Point(134, 83);
            this.methodBox.Name = "methodBox";
            this.methodBox.Size = new System.Drawing.Size(192, 21);
            this.methodBox.TabIndex = 0;
            // 
            // methodLbl
            // 
            this.methodLbl.Location = new System.Drawing.Point(12, 83);
            this.methodLbl.Name = "methodLbl";
            this.methodLbl.Size = new System.Drawing.Size(119, 18);
            this.methodLbl.TabIndex = 1;
            this.methodLbl.Text = "Generation method:";
            this.methodLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mainLbl
            // 
            this.mainLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainLbl.Location = new System.Drawing.Point(12, 18);
            this.mainLbl.Name = "mainLbl";
            this.mainLbl.Size = new System.Drawing.Size(384, 50);
            this.mainLbl.TabIndex = 2;
            this.mainLbl.Text = "---";
            // 
            // helpLbl
            // 
            this.helpLbl.AutoSize = true;
            this.helpLbl.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.helpLbl.Location = new System.Drawing.Point(344, 86);
            this.helpLbl.Name = "helpLbl";
            this.helpLbl.Size = new System.Drawing.Size(13, 13);
            this.helpLbl.TabIndex = 3;
            this.helpLbl.TabStop = true;
            this.helpLbl.Text = "?";
            this.helpLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLbl_LinkClicked);
            // 
            // generatorWorker
            // 
            this.generatorWorker.WorkerReportsProgress = true;
            this.generatorWorker.WorkerSupportsCancellation = true;
            this.generatorWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.generatorWorker_DoWork);
            this.generatorWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.generatorWorker_ProgressChanged);
            this.generatorWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.generatorWorker_RunWorkerCompleted);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(15, 133);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(263, 22);
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 4;
            // 
            // startStopBtn
            // 
            this.startStopBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.startStopBtn.Location = new System.Drawing.Point(284, 132);
            this.startStopBtn.Name = "startStopBtn";
            this.startStopBtn.Size = new System.Drawing.Size(112, 24);
            this.startStopBtn.TabIndex = 1;
            this.startStopBtn.Text = "Generate";
            this.startStopBtn.UseVisualStyleBackColor = true;
            this.startStopBtn.Click += new System.EventHandler(this.startStopBtn_Click);
            // 
            // TickGenerationWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 164);
            this.Controls.Add(this.startStopBtn);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.helpLbl);
            this.Controls.Add(this.mainLbl);
            this.Controls.Add(this.methodLbl);
            this.Controls.Add(this.methodBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TickGenerationWindow";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generate ticks";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TickGenerationWindow_FormClosing);
            this.Load += new System.EventHandler(this.TickGenerationWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox methodBox;
        private System.Windows.Forms.Label methodLbl;
        private System.Windows.Forms.Label mainLbl;
        private System.Windows.Forms.LinkLabel helpLbl;
        private System.ComponentModel.BackgroundWorker generatorWorker;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button startStopBtn;
    }
}
