namespace Trading_Simulator {
    partial class ChartsSelectionWindow {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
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
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxBars = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.open = new System.Windows.Forms.DataGridViewLinkColumn();
            this.del = new System.Windows.Forms.DataGridViewLinkColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.maxBarsBox = new System.Windows.Forms.NumericUpDown();
            this.maxBarsLbl = new System.Windows.Forms.Label();
            this.period1Box = new System.Windows.Forms.ComboBox();
            this.period1Lbl = new System.Windows.Forms.Label();
            this.wicksBox = new System.Windows.Forms.CheckBox();
            this.addBtn = new System.Windows.Forms.Button();
            this.period2Lbl = new System.Windows.Forms.Label();
            this.typeLbl = new System.Windows.Forms.Label();
            this.period2Box = new System.Windows.Forms.NumericUpDown();
            this.typeBox = new System.Windows.Forms.ComboBox();
            this.closeBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxBarsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.period2Box)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.type,
            this.name,
            this.maxBars,
            this.open,
            this.del});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new System.Drawing.Size(452, 199);
            this.dataGridView.TabIndex = 2;
            this.dataGridView.TabStop = false;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // type
            // 
            this.type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.type.HeaderText = "Type";
            this.type.MinimumWidth = 150;
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.name.FillWeight = 180F;
            this.name.HeaderText = "Offline chart name";
            this.name.MinimumWidth = 130;
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.name.Width = 130;
            // 
            // maxBars
            // 
            this.maxBars.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.maxBars.HeaderText = "Bars on chart";
            this.maxBars.MinimumWidth = 80;
            this.maxBars.Name = "maxBars";
            this.maxBars.ReadOnly = true;
            this.maxBars.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.maxBars.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.maxBars.Width = 80;
            // 
            // open
            // 
            this.open.ActiveLinkColor = System.Drawing.Color.Blue;
            this.open.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.open.DefaultCellStyle = dataGridViewCellStyle3;
            this.open.HeaderText = "Open";
            this.open.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.open.LinkColor = System.Drawing.Color.Blue;
            this.open.MinimumWidth = 50;
            this.open.Name = "open";
            this.open.ReadOnly = true;
            this.open.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.open.TrackVisitedState = false;
            this.open.Width = 50;
            // 
            // del
            // 
            this.del.ActiveLinkColor = System.Drawing.Color.Crimson;
            this.del.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.del.DefaultCellStyle = dataGridViewCellStyle4;
            this.del.HeaderText = "";
            this.del.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.del.LinkColor = System.Drawing.Color.Crimson;
            this.del.MinimumWidth = 20;
            this.del.Name = "del";
            this.del.ReadOnly = true;
            this.del.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.del.TrackVisitedState = false;
            this.del.Width = 20;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.maxBarsBox);
            this.groupBox1.Controls.Add(this.maxBarsLbl);
            this.groupBox1.Controls.Add(this.period1Box);
            this.groupBox1.Controls.Add(this.period1Lbl);
            this.groupBox1.Controls.Add(this.wicksBox);
            this.groupBox1.Controls.Add(this.addBtn);
            this.groupBox1.Controls.Add(this.period2Lbl);
            this.groupBox1.Controls.Add(this.typeLbl);
            this.groupBox1.Controls.Add(this.period2Box);
            this.groupBox1.Controls.Add(this.typeBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 270);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(452, 156);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Add chart";
            // 
            // maxBarsBox
            // 
            this.maxBarsBox.Enabled = false;
            this.maxBarsBox.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.maxBarsBox.Location = new System.Drawing.Point(88, 121);
            this.maxBarsBox.Maximum = new decimal(new int[] {
            200000,
            0,
            0,
            0});
            this.maxBarsBox.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.maxBarsBox.Name = "maxBarsBox";
            this.maxBarsBox.Size = new System.Drawing.Size(79, 20);
            this.maxBarsBox.TabIndex = 4;
            this.maxBarsBox.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // maxBarsLbl
            // 
            this.maxBarsLbl.Location = new System.Drawing.Point(10, 120);
            this.maxBarsLbl.Name = "maxBarsLbl";
            this.maxBarsLbl.Size = new System.Drawing.Size(72, 18);
            this.maxBarsLbl.TabIndex = 8;
            this.maxBarsLbl.Text = "Bars:";
            this.maxBarsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // period1Box
            // 
            this.period1Box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.period1Box.Enabled = false;
            this.period1Box.FormattingEnabled = true;
            this.period1Box.Location = new System.Drawing.Point(88, 55);
            this.period1Box.Name = "period1Box";
            this.period1Box.Size = new System.Drawing.Size(248, 21);
            this.period1Box.TabIndex = 1;
            this.period1Box.SelectedIndexChanged += new System.EventHandler(this.period1Box_SelectedIndexChanged);
            // 
            // period1Lbl
            // 
            this.period1Lbl.Enabled = false;
            this.period1Lbl.Location = new System.Drawing.Point(13, 55);
            this.period1Lbl.Name = "period1Lbl";
            this.period1Lbl.Size = new System.Drawing.Size(69, 18);
            this.period1Lbl.TabIndex = 7;
            this.period1Lbl.Text = "Period:";
            this.period1Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // wicksBox
            // 
            this.wicksBox.AutoSize = true;
            this.wicksBox.Location = new System.Drawing.Point(196, 90);
            this.wicksBox.Name = "wicksBox";
            this.wicksBox.Size = new System.Drawing.Size(53, 17);
            this.wicksBox.TabIndex = 3;
            this.wicksBox.Text = "wicks";
            this.wicksBox.UseVisualStyleBackColor = true;
            // 
            // addBtn
            // 
            this.addBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addBtn.Location = new System.Drawing.Point(342, 112);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(101, 34);
            this.addBtn.TabIndex = 5;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // period2Lbl
            // 
            this.period2Lbl.Enabled = false;
            this.period2Lbl.Location = new System.Drawing.Point(13, 87);
            this.period2Lbl.Name = "period2Lbl";
            this.period2Lbl.Size = new System.Drawing.Size(69, 18);
            this.period2Lbl.TabIndex = 3;
            this.period2Lbl.Text = "Period:";
            this.period2Lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // typeLbl
            // 
            this.typeLbl.Location = new System.Drawing.Point(13, 24);
            this.typeLbl.Name = "typeLbl";
            this.typeLbl.Size = new System.Drawing.Size(69, 18);
            this.typeLbl.TabIndex = 2;
            this.typeLbl.Text = "Type:";
            this.typeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // period2Box
            // 
            this.period2Box.Enabled = false;
            this.period2Box.Location = new System.Drawing.Point(88, 88);
            this.period2Box.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.period2Box.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.period2Box.Name = "period2Box";
            this.period2Box.Size = new System.Drawing.Size(79, 20);
            this.period2Box.TabIndex = 2;
            this.period2Box.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // typeBox
            // 
            this.typeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeBox.FormattingEnabled = true;
            this.typeBox.Location = new System.Drawing.Point(88, 24);
            this.typeBox.Name = "typeBox";
            this.typeBox.Size = new System.Drawing.Size(248, 21);
            this.typeBox.TabIndex = 0;
            this.typeBox.SelectedIndexChanged += new System.EventHandler(this.typeBox_SelectedIndexChanged);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeBtn.Location = new System.Drawing.Point(180, 432);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(117, 29);
            this.closeBtn.TabIndex = 1;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DarkRed;
            this.label1.Location = new System.Drawing.Point(12, 222);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(348, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "If automatic chart opening fails, open your charts manually in Metatrader:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DarkRed;
            this.label2.Location = new System.Drawing.Point(12, 241);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(164, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Main menu -> File -> Open Offline";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.dataGridView);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(452, 199);
            this.panel1.TabIndex = 5;
            // 
            // ChartsSelectionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 469);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartsSelectionWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Charts Selection";
            this.Load += new System.EventHandler(this.ChartsSelectionWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxBarsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.period2Box)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.Label period2Lbl;
        private System.Windows.Forms.Label typeLbl;
        private System.Windows.Forms.NumericUpDown period2Box;
        private System.Windows.Forms.ComboBox typeBox;
        private System.Windows.Forms.CheckBox wicksBox;
        private System.Windows.Forms.ComboBox period1Box;
        private System.Windows.Forms.Label period1Lbl;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown maxBarsBox;
        private System.Windows.Forms.Label maxBarsLbl;
        private System.Windows.Forms.DataGridViewTextBoxColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxBars;
        private System.Windows.Forms.DataGridViewLinkColumn open;
        private System.Windows.Forms.DataGridViewLinkColumn del;
        private System.Windows.Forms.Panel panel1;
    }
}
