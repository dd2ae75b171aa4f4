namespace Trading_Simulator
{
    partial class DataWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle updateCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle downloadCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle deleteCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.clearBtn = new System.Windows.Forms.Button();
            this.eventsLbl = new System.Windows.Forms.Label();
            this.downloadBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.sel = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.symbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.downData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.update = new System.Windows.Forms.DataGridViewLinkColumn();
            this.download = new System.Windows.Forms.DataGridViewLinkColumn();
            this.delete = new System.Windows.Forms.DataGridViewLinkColumn();
            this.progress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.selectBtn = new System.Windows.Forms.Button();
            this.clearSelBtn = new System.Windows.Forms.Button();
            this.downloadSelBtn = new System.Windows.Forms.Button();
            this.updateSelBtn = new System.Windows.Forms.Button();
            this.providerBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.browseBtn = new System.Windows.Forms.Button();
            this.folderLbl = new System.Windows.Forms.Label();
            this.tickDataWorker = new System.ComponentModel.BackgroundWorker();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.panel2 = new System.Windows.Forms.Panel();
            this.eventsWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.closeBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(10, 500);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(797, 127);
            this.panel1.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.clearBtn);
            this.groupBox2.Controls.Add(this.eventsLbl);
            this.groupBox2.Controls.Add(this.downloadBtn);
            this.groupBox2.Location = new System.Drawing.Point(6, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(782, 73);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Economic events calendar";
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearBtn.Location = new System.Drawing.Point(700, 34);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(76, 26);
            this.clearBtn.TabIndex = 1;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // eventsLbl
            // 
            this.eventsLbl.AutoSize = true;
            this.eventsLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.eventsLbl.Location = new System.Drawing.Point(13, 41);
            this.eventsLbl.Name = "eventsLbl";
            this.eventsLbl.Size = new System.Drawing.Size(10, 13);
            this.eventsLbl.TabIndex = 2;
            this.eventsLbl.Text = "-";
            // 
            // downloadBtn
            // 
            this.downloadBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.downloadBtn.Location = new System.Drawing.Point(562, 34);
            this.downloadBtn.Name = "downloadBtn";
            this.downloadBtn.Size = new System.Drawing.Size(127, 26);
            this.downloadBtn.TabIndex = 0;
            this.downloadBtn.Text = "Download";
            this.downloadBtn.UseVisualStyleBackColor = true;
            this.downloadBtn.Click += new System.EventHandler(this.downloadBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeBtn.Location = new System.Drawing.Point(337, 99);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(142, 25);
            this.closeBtn.TabIndex = 0;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.selectBtn);
            this.groupBox1.Controls.Add(this.clearSelBtn);
            this.groupBox1.Controls.Add(this.downloadSelBtn);
            this.groupBox1.Controls.Add(this.updateSelBtn);
            this.groupBox1.Controls.Add(this.providerBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.browseBtn);
            this.groupBox1.Controls.Add(this.folderLbl);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(797, 490);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Historical tick data";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.dataGridView);
            this.panel3.Location = new System.Drawing.Point(6, 111);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(784, 335);
            this.panel3.TabIndex = 10;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.sel,
            this.symbol,
            this.downData,
            this.update,
            this.download,
            this.delete,
            this.progress});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(784, 335);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.TabStop = false;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseUp);
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView1_CellValueNeeded);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // sel
            // 
            this.sel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.sel.HeaderText = "";
            this.sel.MinimumWidth = 25;
            this.sel.Name = "sel";
            this.sel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.sel.Width = 25;
            // 
            // symbol
            // 
            this.symbol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.symbol.HeaderText = "Symbol";
            this.symbol.MinimumWidth = 200;
            this.symbol.Name = "symbol";
            this.symbol.ReadOnly = true;
            this.symbol.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.symbol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.symbol.Width = 200;
            // 
            // downData
            // 
            this.downData.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.downData.HeaderText = "Downloaded Range of Data";
            this.downData.MinimumWidth = 170;
            this.downData.Name = "downData";
            this.downData.ReadOnly = true;
            this.downData.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.downData.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.downData.Width = 170;
            // 
            // update
            // 
            this.update.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            updateCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.update.DefaultCellStyle = updateCellStyle;
            this.update.HeaderText = "Update";
            this.update.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.update.MinimumWidth = 70;
            this.update.Name = "update";
            this.update.ReadOnly = true;
            this.update.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.update.ToolTipText = "Download only recent data";
            this.update.TrackVisitedState = false;
            this.update.VisitedLinkColor = System.Drawing.Color.Blue;
            this.update.Width = 70;
            // 
            // download
            // 
            this.download.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            downloadCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.download.DefaultCellStyle = downloadCellStyle;
            this.download.HeaderText = "Download";
            this.download.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.download.MinimumWidth = 80;
            this.download.Name = "download";
            this.download.ReadOnly = true;
            this.download.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.download.ToolTipText = "Download custom range of data";
            this.download.TrackVisitedState = false;
            this.download.VisitedLinkColor = System.Drawing.Color.Blue;
            this.download.Width = 80;
            // 
            // delete
            // 
            this.delete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            deleteCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.delete.DefaultCellStyle = deleteCellStyle;
            this.delete.HeaderText = "Clear";
            this.delete.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.delete.LinkColor = System.Drawing.Color.Crimson;
            this.delete.MinimumWidth = 60;
            this.delete.Name = "delete";
            this.delete.ReadOnly = true;
            this.delete.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.delete.ToolTipText = "Delete data";
            this.delete.TrackVisitedState = false;
            this.delete.VisitedLinkColor = System.Drawing.Color.Red;
            this.delete.Width = 60;
            // 
            // progress
            // 
            this.progress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.progress.HeaderText = "Progress";
            this.progress.MinimumWidth = 150;
            this.progress.Name = "progress";
            this.progress.ReadOnly = true;
            this.progress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.progress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // selectBtn
            // 
            this.selectBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectBtn.Location = new System.Drawing.Point(6, 458);
            this.selectBtn.Name = "selectBtn";
            this.selectBtn.Size = new System.Drawing.Size(150, 23);
            this.selectBtn.TabIndex = 9;
            this.selectBtn.Text = "Select/Deselect All";
            this.selectBtn.UseVisualStyleBackColor = true;
            this.selectBtn.Click += new System.EventHandler(this.deselectBtn_Click);
            // 
            // clearSelBtn
            // 
            this.clearSelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearSelBtn.Location = new System.Drawing.Point(639, 458);
            this.clearSelBtn.Name = "clearSelBtn";
            this.clearSelBtn.Size = new System.Drawing.Size(150, 23);
            this.clearSelBtn.TabIndex = 8;
            this.clearSelBtn.Text = "Clear All Selected";
            this.clearSelBtn.UseVisualStyleBackColor = true;
            this.clearSelBtn.Click += new System.EventHandler(this.clearSelBtn_Click);
            // 
            // downloadSelBtn
            // 
            this.downloadSelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.downloadSelBtn.Location = new System.Drawing.Point(339, 458);
            this.downloadSelBtn.Name = "downloadSelBtn";
            this.downloadSelBtn.Size = new System.Drawing.Size(150, 23);
            this.downloadSelBtn.TabIndex = 7;
            this.downloadSelBtn.Text = "Download All Selected";
            this.downloadSelBtn.UseVisualStyleBackColor = true;
            this.downloadSelBtn.Click += new System.EventHandler(this.downloadSelBtn_Click);
            // 
            // updateSelBtn
            // 
            this.updateSelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.updateSelBtn.Location = new System.Drawing.Point(183, 458);
            this.updateSelBtn.Name = "updateSelBtn";
            this.updateSelBtn.Size = new System.Drawing.Size(150, 23);
            this.updateSelBtn.TabIndex = 6;
            this.updateSelBtn.Text = "Update All Selected";
            this.updateSelBtn.UseVisualStyleBackColor = true;
            this.updateSelBtn.Click += new System.EventHandler(this.updateSelBtn_Click);
            // 
            // providerBox
            // 
            this.providerBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.providerBox.FormattingEnabled = true;
            this.providerBox.Location = new System.Drawing.Point(94, 72);
            this.providerBox.Name = "providerBox";
            this.providerBox.Size = new System.Drawing.Size(198, 21);
            this.providerBox.TabIndex = 0;
            this.providerBox.SelectedIndexChanged += new System.EventHandler(this.providerBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "Data provider:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(13, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(363, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "(Folder for storing history data files, saved simulations and economic events)";
            // 
            // browseBtn
            // 
            this.browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseBtn.Location = new System.Drawing.Point(648, 19);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(143, 24);
            this.browseBtn.TabIndex = 1;
            this.browseBtn.Text = "Change Folder";
            this.browseBtn.UseVisualStyleBackColor = true;
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // folderLbl
            // 
            this.folderLbl.AutoSize = true;
            this.folderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.folderLbl.Location = new System.Drawing.Point(14, 21);
            this.folderLbl.Name = "folderLbl";
            this.folderLbl.Size = new System.Drawing.Size(10, 13);
            this.folderLbl.TabIndex = 3;
            this.folderLbl.Text = "-";
            // 
            // tickDataWorker
            // 
            this.tickDataWorker.WorkerReportsProgress = true;
            this.tickDataWorker.WorkerSupportsCancellation = true;
            this.tickDataWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downloadBackgroundWorker_DoWork);
            this.tickDataWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downloadBackgroundWorker_ProgressChanged);
            this.tickDataWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downloadBackgroundWorker_RunWorkerCompleted);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(10, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(797, 490);
            this.panel2.TabIndex = 0;
            // 
            // eventsWorker
            // 
            this.eventsWorker.WorkerSupportsCancellation = true;
            this.eventsWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.eventsWorker_DoWork);
            this.eventsWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.eventsWorker_RunWorkerCompleted);
            // 
            // DataWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(817, 637);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.MaximizeBox = false;
            this.Name = "DataWindow";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Center";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataWindow_FormClosing);
            this.Load += new System.EventHandler(this.DataWindow_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button closeBtn;
        private System.ComponentModel.BackgroundWorker tickDataWorker;
        private System.Windows.Forms.Label folderLbl;
        private System.Windows.Forms.Button browseBtn;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label eventsLbl;
        private System.Windows.Forms.Button downloadBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox providerBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button clearSelBtn;
        private System.Windows.Forms.Button downloadSelBtn;
        private System.Windows.Forms.Button updateSelBtn;
        private System.Windows.Forms.Button selectBtn;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn sel;
        private System.Windows.Forms.DataGridViewTextBoxColumn symbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn downData;
        private System.Windows.Forms.DataGridViewLinkColumn update;
        private System.Windows.Forms.DataGridViewLinkColumn download;
        private System.Windows.Forms.DataGridViewLinkColumn delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn progress;
        private System.ComponentModel.BackgroundWorker eventsWorker;
    }
}
