namespace Trading_Simulator
{
    partial class MainWindow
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.saveSimDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveReportDialog = new System.Windows.Forms.SaveFileDialog();
            this.sessionsBtn = new System.Windows.Forms.CheckBox();
            this.tpTypeBox = new System.Windows.Forms.ComboBox();
            this.slTypeBox = new System.Windows.Forms.ComboBox();
            this.showHistoryBox = new System.Windows.Forms.CheckBox();
            this.templateBtn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.barEndRadio = new System.Windows.Forms.RadioButton();
            this.barStartRadio = new System.Windows.Forms.RadioButton();
            this.chartPrevBarBtn = new System.Windows.Forms.Button();
            this.chartBox = new System.Windows.Forms.ComboBox();
            this.chartNextBarBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.autoPauseBtn = new System.Windows.Forms.Button();
            this.speedLbl = new System.Windows.Forms.Label();
            this.realTimeRadio = new System.Windows.Forms.RadioButton();
            this.ticksPerSecRadio = new System.Windows.Forms.RadioButton();
            this.speedSlider = new System.Windows.Forms.TrackBar();
            this.pauseBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bottomPlLbl = new System.Windows.Forms.Label();
            this.labelll = new System.Windows.Forms.Label();
            this.bottomEquityLbl = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.chartsBtn = new System.Windows.Forms.Button();
            this.visualModeBtn = new System.Windows.Forms.CheckBox();
            this.lotsBtn = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.timeLbl = new System.Windows.Forms.Label();
            this.closeLastBtn = new System.Windows.Forms.Button();
            this.closeAllBtn = new System.Windows.Forms.Button();
            this.sellBtn = new System.Windows.Forms.Button();
            this.buyBtn = new System.Windows.Forms.Button();
            this.spreadLbl = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pendingTypeBox = new System.Windows.Forms.ComboBox();
            this.delLastBtn = new System.Windows.Forms.Button();
            this.delAllBtn = new System.Windows.Forms.Button();
            this.buyStopBtn = new System.Windows.Forms.Button();
            this.sellStopBtn = new System.Windows.Forms.Button();
            this.buyLmtBtn = new System.Windows.Forms.Button();
            this.sellLmtBtn = new System.Windows.Forms.Button();
            this.pendingBox = new System.Windows.Forms.NumericUpDown();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.beLink = new System.Windows.Forms.LinkLabel();
            this.tsLink = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.commentLink = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.freeMarginLbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.equityLbl = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.balanceLbl = new System.Windows.Forms.Label();
            this.accountGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.totalPlLbl = new System.Windows.Forms.Label();
            this.realizedPlLbl = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.floatingPlLbl = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.saveReportBtn = new System.Windows.Forms.Button();
            this.showSettingsBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.eventsBtn = new System.Windows.Forms.CheckBox();
            this.showTradesListBtn = new System.Windows.Forms.CheckBox();
            this.tpBox = new System.Windows.Forms.NumericUpDown();
            this.slBox = new System.Windows.Forms.NumericUpDown();
            this.lotsBox = new System.Windows.Forms.NumericUpDown();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedSlider)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pendingBox)).BeginInit();
            this.tabPage5.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.accountGroupBox.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tpBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lotsBox)).BeginInit();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 10;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // saveSimDialog
            // 
            this.saveSimDialog.DefaultExt = "sim";
            this.saveSimDialog.Filter = "Simulation files|*.sim";
            this.saveSimDialog.Title = "Save simulation";
            // 
            // saveReportDialog
            // 
            this.saveReportDialog.DefaultExt = "html";
            this.saveReportDialog.FileName = "Statement.htm";
            this.saveReportDialog.Filter = "Html files|*.htm";
            this.saveReportDialog.Title = "Save as Report";
            // 
            // sessionsBtn
            // 
            this.sessionsBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.sessionsBtn.Location = new System.Drawing.Point(111, 123);
            this.sessionsBtn.Name = "sessionsBtn";
            this.sessionsBtn.Size = new System.Drawing.Size(72, 21);
            this.sessionsBtn.TabIndex = 12;
            this.sessionsBtn.Text = "Sessions";
            this.sessionsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.sessionsBtn.UseVisualStyleBackColor = true;
            this.sessionsBtn.CheckedChanged += new System.EventHandler(this.sessionsBtn_CheckedChanged);
            // 
            // tpTypeBox
            // 
            this.tpTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tpTypeBox.FormattingEnabled = true;
            this.tpTypeBox.Items.AddRange(new object[] {
            "TP pips:",
            "TP price:"});
            this.tpTypeBox.Location = new System.Drawing.Point(3, 53);
            this.tpTypeBox.Name = "tpTypeBox";
            this.tpTypeBox.Size = new System.Drawing.Size(79, 21);
            this.tpTypeBox.TabIndex = 4;
            this.tpTypeBox.SelectedIndexChanged += new System.EventHandler(this.tpTypeBox_SelectedIndexChanged);
            // 
            // slTypeBox
            // 
            this.slTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.slTypeBox.FormattingEnabled = true;
            this.slTypeBox.Items.AddRange(new object[] {
            "SL pips:",
            "SL price:"});
            this.slTypeBox.Location = new System.Drawing.Point(3, 30);
            this.slTypeBox.Name = "slTypeBox";
            this.slTypeBox.Size = new System.Drawing.Size(79, 21);
            this.slTypeBox.TabIndex = 2;
            this.slTypeBox.SelectedIndexChanged += new System.EventHandler(this.slTypeBox_SelectedIndexChanged);
            // 
            // showHistoryBox
            // 
            this.showHistoryBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.showHistoryBox.Checked = true;
            this.showHistoryBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showHistoryBox.Location = new System.Drawing.Point(3, 123);
            this.showHistoryBox.Name = "showHistoryBox";
            this.showHistoryBox.Size = new System.Drawing.Size(106, 21);
            this.showHistoryBox.TabIndex = 11;
            this.showHistoryBox.Text = "History on chart";
            this.showHistoryBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.showHistoryBox.UseVisualStyleBackColor = true;
            this.showHistoryBox.CheckedChanged += new System.EventHandler(this.showHistoryBox_CheckedChanged);
            // 
            // templateBtn
            // 
            this.templateBtn.Location = new System.Drawing.Point(106, 77);
            this.templateBtn.Name = "templateBtn";
            this.templateBtn.Size = new System.Drawing.Size(77, 21);
            this.templateBtn.TabIndex = 7;
            this.templateBtn.Text = "Templates";
            this.templateBtn.UseVisualStyleBackColor = true;
            this.templateBtn.Click += new System.EventHandler(this.templateBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.barEndRadio);
            this.groupBox2.Controls.Add(this.barStartRadio);
            this.groupBox2.Controls.Add(this.chartPrevBarBtn);
            this.groupBox2.Controls.Add(this.chartBox);
            this.groupBox2.Controls.Add(this.chartNextBarBtn);
            this.groupBox2.Location = new System.Drawing.Point(3, 209);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(398, 56);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Navigation";
            // 
            // barEndRadio
            // 
            this.barEndRadio.AutoSize = true;
            this.barEndRadio.Location = new System.Drawing.Point(5, 34);
            this.barEndRadio.Name = "barEndRadio";
            this.barEndRadio.Size = new System.Drawing.Size(63, 17);
            this.barEndRadio.TabIndex = 1;
            this.barEndRadio.Text = "Bar End";
            this.barEndRadio.UseVisualStyleBackColor = true;
            // 
            // barStartRadio
            // 
            this.barStartRadio.AutoSize = true;
            this.barStartRadio.Checked = true;
            this.barStartRadio.Location = new System.Drawing.Point(5, 15);
            this.barStartRadio.Name = "barStartRadio";
            this.barStartRadio.Size = new System.Drawing.Size(66, 17);
            this.barStartRadio.TabIndex = 0;
            this.barStartRadio.TabStop = true;
            this.barStartRadio.Text = "Bar Start";
            this.barStartRadio.UseVisualStyleBackColor = true;
            this.barStartRadio.CheckedChanged += new System.EventHandler(this.barStartRadio_CheckedChanged);
            // 
            // chartPrevBarBtn
            // 
            this.chartPrevBarBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chartPrevBarBtn.Location = new System.Drawing.Point(312, 32);
            this.chartPrevBarBtn.Name = "chartPrevBarBtn";
            this.chartPrevBarBtn.Size = new System.Drawing.Size(82, 21);
            this.chartPrevBarBtn.TabIndex = 4;
            this.chartPrevBarBtn.Text = "|< Prev. Bar";
            this.chartPrevBarBtn.UseVisualStyleBackColor = true;
            this.chartPrevBarBtn.Click += new System.EventHandler(this.prevBarBtn_Click);
            // 
            // chartBox
            // 
            this.chartBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.chartBox.FormattingEnabled = true;
            this.chartBox.Location = new System.Drawing.Point(92, 21);
            this.chartBox.Name = "chartBox";
            this.chartBox.Size = new System.Drawing.Size(213, 21);
            this.chartBox.TabIndex = 2;
            // 
            // chartNextBarBtn
            // 
            this.chartNextBarBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.chartNextBarBtn.Location = new System.Drawing.Point(312, 9);
            this.chartNextBarBtn.Name = "chartNextBarBtn";
            this.chartNextBarBtn.Size = new System.Drawing.Size(82, 21);
            this.chartNextBarBtn.TabIndex = 3;
            this.chartNextBarBtn.Text = "Next Bar >|";
            this.chartNextBarBtn.UseVisualStyleBackColor = true;
            this.chartNextBarBtn.Click += new System.EventHandler(this.chartNextBarBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.autoPauseBtn);
            this.groupBox1.Controls.Add(this.speedLbl);
            this.groupBox1.Controls.Add(this.realTimeRadio);
            this.groupBox1.Controls.Add(this.ticksPerSecRadio);
            this.groupBox1.Controls.Add(this.speedSlider);
            this.groupBox1.Controls.Add(this.pauseBtn);
            this.groupBox1.Location = new System.Drawing.Point(3, 148);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(396, 57);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Speed";
            // 
            // autoPauseBtn
            // 
            this.autoPauseBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.autoPauseBtn.Location = new System.Drawing.Point(368, 22);
            this.autoPauseBtn.Name = "autoPauseBtn";
            this.autoPauseBtn.Size = new System.Drawing.Size(24, 24);
            this.autoPauseBtn.TabIndex = 4;
            this.autoPauseBtn.Text = "...";
            this.autoPauseBtn.UseVisualStyleBackColor = true;
            this.autoPauseBtn.Click += new System.EventHandler(this.autoPauseBtn_Click);
            // 
            // speedLbl
            // 
            this.speedLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.speedLbl.Location = new System.Drawing.Point(105, 8);
            this.speedLbl.Name = "speedLbl";
            this.speedLbl.Size = new System.Drawing.Size(218, 16);
            this.speedLbl.TabIndex = 13;
            this.speedLbl.Text = "124 ticks/sec";
            this.speedLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // realTimeRadio
            // 
            this.realTimeRadio.AutoSize = true;
            this.realTimeRadio.Location = new System.Drawing.Point(5, 35);
            this.realTimeRadio.Name = "realTimeRadio";
            this.realTimeRadio.Size = new System.Drawing.Size(69, 17);
            this.realTimeRadio.TabIndex = 1;
            this.realTimeRadio.Text = "Real-time";
            this.realTimeRadio.UseVisualStyleBackColor = true;
            // 
            // ticksPerSecRadio
            // 
            this.ticksPerSecRadio.AutoSize = true;
            this.ticksPerSecRadio.Checked = true;
            this.ticksPerSecRadio.Location = new System.Drawing.Point(5, 17);
            this.ticksPerSecRadio.Name = "ticksPerSecRadio";
            this.ticksPerSecRadio.Size = new System.Drawing.Size(73, 17);
            this.ticksPerSecRadio.TabIndex = 0;
            this.ticksPerSecRadio.TabStop = true;
            this.ticksPerSecRadio.Text = "Ticks/sec";
            this.ticksPerSecRadio.UseVisualStyleBackColor = true;
            this.ticksPerSecRadio.CheckedChanged += new System.EventHandler(this.ticksPerSecRadio_CheckedChanged);
            // 
            // speedSlider
            // 
            this.speedSlider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.speedSlider.AutoSize = false;
            this.speedSlider.LargeChange = 10;
            this.speedSlider.Location = new System.Drawing.Point(85, 27);
            this.speedSlider.Maximum = 44;
            this.speedSlider.Minimum = 1;
            this.speedSlider.Name = "speedSlider";
            this.speedSlider.Size = new System.Drawing.Size(251, 25);
            this.speedSlider.TabIndex = 2;
            this.speedSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.speedSlider.Value = 1;
            this.speedSlider.Scroll += new System.EventHandler(this.speedSlider_Scroll);
            // 
            // pauseBtn
            // 
            this.pauseBtn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pauseBtn.Location = new System.Drawing.Point(342, 22);
            this.pauseBtn.Name = "pauseBtn";
            this.pauseBtn.Size = new System.Drawing.Size(24, 24);
            this.pauseBtn.TabIndex = 3;
            this.pauseBtn.Text = "||";
            this.pauseBtn.UseVisualStyleBackColor = true;
            this.pauseBtn.Click += new System.EventHandler(this.pauseBtn_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.bottomPlLbl);
            this.panel1.Controls.Add(this.labelll);
            this.panel1.Controls.Add(this.bottomEquityLbl);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 271);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(404, 20);
            this.panel1.TabIndex = 41;
            // 
            // bottomPlLbl
            // 
            this.bottomPlLbl.AutoSize = true;
            this.bottomPlLbl.Location = new System.Drawing.Point(248, 1);
            this.bottomPlLbl.Name = "bottomPlLbl";
            this.bottomPlLbl.Size = new System.Drawing.Size(10, 13);
            this.bottomPlLbl.TabIndex = 40;
            this.bottomPlLbl.Text = "-";
            // 
            // labelll
            // 
            this.labelll.AutoSize = true;
            this.labelll.Location = new System.Drawing.Point(2, 1);
            this.labelll.Name = "labelll";
            this.labelll.Size = new System.Drawing.Size(39, 13);
            this.labelll.TabIndex = 37;
            this.labelll.Text = "Equity:";
            // 
            // bottomEquityLbl
            // 
            this.bottomEquityLbl.AutoSize = true;
            this.bottomEquityLbl.Location = new System.Drawing.Point(41, 1);
            this.bottomEquityLbl.Name = "bottomEquityLbl";
            this.bottomEquityLbl.Size = new System.Drawing.Size(10, 13);
            this.bottomEquityLbl.TabIndex = 39;
            this.bottomEquityLbl.Text = "-";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(180, 1);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "Floating P/L:";
            // 
            // chartsBtn
            // 
            this.chartsBtn.Location = new System.Drawing.Point(127, 100);
            this.chartsBtn.Name = "chartsBtn";
            this.chartsBtn.Size = new System.Drawing.Size(56, 21);
            this.chartsBtn.TabIndex = 10;
            this.chartsBtn.Text = "Charts";
            this.chartsBtn.UseVisualStyleBackColor = true;
            this.chartsBtn.Click += new System.EventHandler(this.chartsBtn_Click);
            // 
            // visualModeBtn
            // 
            this.visualModeBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.visualModeBtn.Location = new System.Drawing.Point(3, 77);
            this.visualModeBtn.Name = "visualModeBtn";
            this.visualModeBtn.Size = new System.Drawing.Size(100, 21);
            this.visualModeBtn.TabIndex = 6;
            this.visualModeBtn.Text = "Visual Mode";
            this.visualModeBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.visualModeBtn.UseVisualStyleBackColor = true;
            this.visualModeBtn.CheckedChanged += new System.EventHandler(this.visualModeBtn_CheckedChanged);
            // 
            // lotsBtn
            // 
            this.lotsBtn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lotsBtn.FormattingEnabled = true;
            this.lotsBtn.Items.AddRange(new object[] {
            "Lots:",
            "Risk %:",
            "Risk $:"});
            this.lotsBtn.Location = new System.Drawing.Point(3, 5);
            this.lotsBtn.Name = "lotsBtn";
            this.lotsBtn.Size = new System.Drawing.Size(79, 21);
            this.lotsBtn.TabIndex = 0;
            this.lotsBtn.SelectedIndexChanged += new System.EventHandler(this.lotsBtn_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(185, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(3, 3);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(216, 143);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.timeLbl);
            this.tabPage1.Controls.Add(this.closeLastBtn);
            this.tabPage1.Controls.Add(this.closeAllBtn);
            this.tabPage1.Controls.Add(this.sellBtn);
            this.tabPage1.Controls.Add(this.buyBtn);
            this.tabPage1.Controls.Add(this.spreadLbl);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(208, 117);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Market";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // timeLbl
            // 
            this.timeLbl.AutoSize = true;
            this.timeLbl.Location = new System.Drawing.Point(9, 52);
            this.timeLbl.Name = "timeLbl";
            this.timeLbl.Size = new System.Drawing.Size(26, 13);
            this.timeLbl.TabIndex = 13;
            this.timeLbl.Text = "time";
            // 
            // closeLastBtn
            // 
            this.closeLastBtn.ForeColor = System.Drawing.Color.Crimson;
            this.closeLastBtn.Location = new System.Drawing.Point(6, 87);
            this.closeLastBtn.Name = "closeLastBtn";
            this.closeLastBtn.Size = new System.Drawing.Size(90, 23);
            this.closeLastBtn.TabIndex = 2;
            this.closeLastBtn.Text = "Close Last";
            this.closeLastBtn.UseVisualStyleBackColor = false;
            this.closeLastBtn.Click += new System.EventHandler(this.closeLastBtn_Click);
            // 
            // closeAllBtn
            // 
            this.closeAllBtn.ForeColor = System.Drawing.Color.Crimson;
            this.closeAllBtn.Location = new System.Drawing.Point(102, 87);
            this.closeAllBtn.Name = "closeAllBtn";
            this.closeAllBtn.Size = new System.Drawing.Size(90, 23);
            this.closeAllBtn.TabIndex = 3;
            this.closeAllBtn.Text = "Close All";
            this.closeAllBtn.UseVisualStyleBackColor = false;
            this.closeAllBtn.Click += new System.EventHandler(this.closeAllBtn_Click);
            // 
            // sellBtn
            // 
            this.sellBtn.BackColor = System.Drawing.Color.Red;
            this.sellBtn.ForeColor = System.Drawing.Color.White;
            this.sellBtn.Location = new System.Drawing.Point(96, 6);
            this.sellBtn.Name = "sellBtn";
            this.sellBtn.Size = new System.Drawing.Size(90, 40);
            this.sellBtn.TabIndex = 1;
            this.sellBtn.Text = "Sell";
            this.sellBtn.UseVisualStyleBackColor = false;
            this.sellBtn.Click += new System.EventHandler(this.sellBtn_Click);
            // 
            // buyBtn
            // 
            this.buyBtn.BackColor = System.Drawing.Color.YellowGreen;
            this.buyBtn.Location = new System.Drawing.Point(6, 6);
            this.buyBtn.Name = "buyBtn";
            this.buyBtn.Size = new System.Drawing.Size(90, 40);
            this.buyBtn.TabIndex = 0;
            this.buyBtn.Text = "Buy";
            this.buyBtn.UseVisualStyleBackColor = false;
            this.buyBtn.Click += new System.EventHandler(this.buyBtn_Click);
            // 
            // spreadLbl
            // 
            this.spreadLbl.AutoSize = true;
            this.spreadLbl.Location = new System.Drawing.Point(8, 69);
            this.spreadLbl.Name = "spreadLbl";
            this.spreadLbl.Size = new System.Drawing.Size(53, 13);
            this.spreadLbl.TabIndex = 12;
            this.spreadLbl.Text = "Spread: 0";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.pendingTypeBox);
            this.tabPage2.Controls.Add(this.delLastBtn);
            this.tabPage2.Controls.Add(this.delAllBtn);
            this.tabPage2.Controls.Add(this.buyStopBtn);
            this.tabPage2.Controls.Add(this.sellStopBtn);
            this.tabPage2.Controls.Add(this.buyLmtBtn);
            this.tabPage2.Controls.Add(this.sellLmtBtn);
            this.tabPage2.Controls.Add(this.pendingBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(208, 117);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Pending";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // pendingTypeBox
            // 
            this.pendingTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pendingTypeBox.FormattingEnabled = true;
            this.pendingTypeBox.Items.AddRange(new object[] {
            "Distance pips:",
            "Price:"});
            this.pendingTypeBox.Location = new System.Drawing.Point(7, 57);
            this.pendingTypeBox.Name = "pendingTypeBox";
            this.pendingTypeBox.Size = new System.Drawing.Size(102, 21);
            this.pendingTypeBox.TabIndex = 4;
            this.pendingTypeBox.SelectedIndexChanged += new System.EventHandler(this.pendingTypeBox_SelectedIndexChanged);
            // 
            // delLastBtn
            // 
            this.delLastBtn.ForeColor = System.Drawing.Color.Crimson;
            this.delLastBtn.Location = new System.Drawing.Point(7, 87);
            this.delLastBtn.Name = "delLastBtn";
            this.delLastBtn.Size = new System.Drawing.Size(90, 23);
            this.delLastBtn.TabIndex = 6;
            this.delLastBtn.Text = "Delete Last";
            this.delLastBtn.UseVisualStyleBackColor = false;
            this.delLastBtn.Click += new System.EventHandler(this.delLastBtn_Click);
            // 
            // delAllBtn
            // 
            this.delAllBtn.ForeColor = System.Drawing.Color.Crimson;
            this.delAllBtn.Location = new System.Drawing.Point(99, 87);
            this.delAllBtn.Name = "delAllBtn";
            this.delAllBtn.Size = new System.Drawing.Size(90, 23);
            this.delAllBtn.TabIndex = 7;
            this.delAllBtn.Text = "Delete All";
            this.delAllBtn.UseVisualStyleBackColor = false;
            this.delAllBtn.Click += new System.EventHandler(this.delAllBtn_Click);
            // 
            // buyStopBtn
            // 
            this.buyStopBtn.BackColor = System.Drawing.Color.YellowGreen;
            this.buyStopBtn.Location = new System.Drawing.Point(7, 4);
            this.buyStopBtn.Name = "buyStopBtn";
            this.buyStopBtn.Size = new System.Drawing.Size(90, 23);
            this.buyStopBtn.TabIndex = 0;
            this.buyStopBtn.Text = "Buy Stop";
            this.buyStopBtn.UseVisualStyleBackColor = false;
            this.buyStopBtn.Click += new System.EventHandler(this.buyStopBtn_Click);
            // 
            // sellStopBtn
            // 
            this.sellStopBtn.BackColor = System.Drawing.Color.Red;
            this.sellStopBtn.ForeColor = System.Drawing.Color.White;
            this.sellStopBtn.Location = new System.Drawing.Point(98, 29);
            this.sellStopBtn.Name = "sellStopBtn";
            this.sellStopBtn.Size = new System.Drawing.Size(90, 23);
            this.sellStopBtn.TabIndex = 3;
            this.sellStopBtn.Text = "Sell Stop";
            this.sellStopBtn.UseVisualStyleBackColor = false;
            this.sellStopBtn.Click += new System.EventHandler(this.sellStopBtn_Click);
            // 
            // buyLmtBtn
            // 
            this.buyLmtBtn.BackColor = System.Drawing.Color.YellowGreen;
            this.buyLmtBtn.Location = new System.Drawing.Point(7, 30);
            this.buyLmtBtn.Name = "buyLmtBtn";
            this.buyLmtBtn.Size = new System.Drawing.Size(90, 23);
            this.buyLmtBtn.TabIndex = 1;
            this.buyLmtBtn.Text = "Buy Limit";
            this.buyLmtBtn.UseVisualStyleBackColor = false;
            this.buyLmtBtn.Click += new System.EventHandler(this.buyLmtBtn_Click);
            // 
            // sellLmtBtn
            // 
            this.sellLmtBtn.BackColor = System.Drawing.Color.Red;
            this.sellLmtBtn.ForeColor = System.Drawing.Color.White;
            this.sellLmtBtn.Location = new System.Drawing.Point(98, 3);
            this.sellLmtBtn.Name = "sellLmtBtn";
            this.sellLmtBtn.Size = new System.Drawing.Size(90, 23);
            this.sellLmtBtn.TabIndex = 2;
            this.sellLmtBtn.Text = "Sell Limit";
            this.sellLmtBtn.UseVisualStyleBackColor = false;
            this.sellLmtBtn.Click += new System.EventHandler(this.sellLmtBtn_Click);
            // 
            // pendingBox
            // 
            this.pendingBox.Location = new System.Drawing.Point(115, 58);
            this.pendingBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.pendingBox.Name = "pendingBox";
            this.pendingBox.Size = new System.Drawing.Size(73, 20);
            this.pendingBox.TabIndex = 5;
            this.pendingBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.pendingBox.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.pendingBox.ValueChanged += new System.EventHandler(this.pendingBox_ValueChanged);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.beLink);
            this.tabPage5.Controls.Add(this.tsLink);
            this.tabPage5.Controls.Add(this.label14);
            this.tabPage5.Controls.Add(this.label11);
            this.tabPage5.Controls.Add(this.commentLink);
            this.tabPage5.Controls.Add(this.label6);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(208, 117);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Presets";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // beLink
            // 
            this.beLink.ActiveLinkColor = System.Drawing.Color.Blue;
            this.beLink.AutoSize = true;
            this.beLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.beLink.Location = new System.Drawing.Point(110, 57);
            this.beLink.Name = "beLink";
            this.beLink.Size = new System.Drawing.Size(23, 13);
            this.beLink.TabIndex = 2;
            this.beLink.TabStop = true;
            this.beLink.Text = "Set";
            this.beLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.beLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.beLink_LinkClicked);
            // 
            // tsLink
            // 
            this.tsLink.ActiveLinkColor = System.Drawing.Color.Blue;
            this.tsLink.AutoSize = true;
            this.tsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.tsLink.Location = new System.Drawing.Point(89, 35);
            this.tsLink.Name = "tsLink";
            this.tsLink.Size = new System.Drawing.Size(23, 13);
            this.tsLink.TabIndex = 1;
            this.tsLink.TabStop = true;
            this.tsLink.Text = "Set";
            this.tsLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.tsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.tsLink_LinkClicked);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 57);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 13);
            this.label14.TabIndex = 3;
            this.label14.Text = "Auto Break/Even:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 35);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Trailing Stop:";
            // 
            // commentLink
            // 
            this.commentLink.ActiveLinkColor = System.Drawing.Color.Blue;
            this.commentLink.AutoEllipsis = true;
            this.commentLink.AutoSize = true;
            this.commentLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.commentLink.Location = new System.Drawing.Point(74, 13);
            this.commentLink.Name = "commentLink";
            this.commentLink.Size = new System.Drawing.Size(23, 13);
            this.commentLink.TabIndex = 0;
            this.commentLink.TabStop = true;
            this.commentLink.Text = "Set";
            this.commentLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.commentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.commentLink_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(54, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Comment:";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.freeMarginLbl);
            this.tabPage4.Controls.Add(this.label3);
            this.tabPage4.Controls.Add(this.equityLbl);
            this.tabPage4.Controls.Add(this.label4);
            this.tabPage4.Controls.Add(this.balanceLbl);
            this.tabPage4.Controls.Add(this.accountGroupBox);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(208, 117);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Account";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoEllipsis = true;
            this.label13.Location = new System.Drawing.Point(0, 96);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(79, 13);
            this.label13.TabIndex = 32;
            this.label13.Text = "Free margin:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // freeMarginLbl
            // 
            this.freeMarginLbl.AutoSize = true;
            this.freeMarginLbl.Location = new System.Drawing.Point(79, 96);
            this.freeMarginLbl.Name = "freeMarginLbl";
            this.freeMarginLbl.Size = new System.Drawing.Size(58, 13);
            this.freeMarginLbl.TabIndex = 33;
            this.freeMarginLbl.Text = "100000.00";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Balance:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // equityLbl
            // 
            this.equityLbl.AutoSize = true;
            this.equityLbl.Location = new System.Drawing.Point(79, 70);
            this.equityLbl.Name = "equityLbl";
            this.equityLbl.Size = new System.Drawing.Size(58, 13);
            this.equityLbl.TabIndex = 31;
            this.equityLbl.Text = "100000.00";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "Equity:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // balanceLbl
            // 
            this.balanceLbl.AutoSize = true;
            this.balanceLbl.Location = new System.Drawing.Point(79, 83);
            this.balanceLbl.Name = "balanceLbl";
            this.balanceLbl.Size = new System.Drawing.Size(58, 13);
            this.balanceLbl.TabIndex = 30;
            this.balanceLbl.Text = "100000.00";
            // 
            // accountGroupBox
            // 
            this.accountGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.accountGroupBox.Controls.Add(this.label5);
            this.accountGroupBox.Controls.Add(this.totalPlLbl);
            this.accountGroupBox.Controls.Add(this.realizedPlLbl);
            this.accountGroupBox.Controls.Add(this.label12);
            this.accountGroupBox.Controls.Add(this.label10);
            this.accountGroupBox.Controls.Add(this.floatingPlLbl);
            this.accountGroupBox.Location = new System.Drawing.Point(3, 3);
            this.accountGroupBox.Name = "accountGroupBox";
            this.accountGroupBox.Size = new System.Drawing.Size(203, 64);
            this.accountGroupBox.TabIndex = 25;
            this.accountGroupBox.TabStop = false;
            this.accountGroupBox.Text = "Profit/Loss";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(15, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Realized:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // totalPlLbl
            // 
            this.totalPlLbl.AutoSize = true;
            this.totalPlLbl.Location = new System.Drawing.Point(76, 45);
            this.totalPlLbl.Name = "totalPlLbl";
            this.totalPlLbl.Size = new System.Drawing.Size(13, 13);
            this.totalPlLbl.TabIndex = 24;
            this.totalPlLbl.Text = "0";
            // 
            // realizedPlLbl
            // 
            this.realizedPlLbl.AutoSize = true;
            this.realizedPlLbl.Location = new System.Drawing.Point(76, 16);
            this.realizedPlLbl.Name = "realizedPlLbl";
            this.realizedPlLbl.Size = new System.Drawing.Size(13, 13);
            this.realizedPlLbl.TabIndex = 20;
            this.realizedPlLbl.Text = "0";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(17, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 23;
            this.label12.Text = "Total:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(15, 31);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 21;
            this.label10.Text = "Floating:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // floatingPlLbl
            // 
            this.floatingPlLbl.AutoSize = true;
            this.floatingPlLbl.Location = new System.Drawing.Point(76, 31);
            this.floatingPlLbl.Name = "floatingPlLbl";
            this.floatingPlLbl.Size = new System.Drawing.Size(13, 13);
            this.floatingPlLbl.TabIndex = 22;
            this.floatingPlLbl.Text = "0";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.saveReportBtn);
            this.tabPage3.Controls.Add(this.showSettingsBtn);
            this.tabPage3.Controls.Add(this.saveBtn);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(208, 117);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Save";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // saveReportBtn
            // 
            this.saveReportBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.saveReportBtn.Location = new System.Drawing.Point(31, 40);
            this.saveReportBtn.Name = "saveReportBtn";
            this.saveReportBtn.Size = new System.Drawing.Size(155, 25);
            this.saveReportBtn.TabIndex = 1;
            this.saveReportBtn.Text = "Export to MT4 Report";
            this.saveReportBtn.UseVisualStyleBackColor = true;
            this.saveReportBtn.Click += new System.EventHandler(this.saveReportBtn_Click);
            // 
            // showSettingsBtn
            // 
            this.showSettingsBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.showSettingsBtn.Location = new System.Drawing.Point(31, 76);
            this.showSettingsBtn.Name = "showSettingsBtn";
            this.showSettingsBtn.Size = new System.Drawing.Size(155, 25);
            this.showSettingsBtn.TabIndex = 2;
            this.showSettingsBtn.Text = "Show Settings";
            this.showSettingsBtn.UseVisualStyleBackColor = true;
            this.showSettingsBtn.Click += new System.EventHandler(this.showSettingsBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.saveBtn.Location = new System.Drawing.Point(31, 9);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(155, 25);
            this.saveBtn.TabIndex = 0;
            this.saveBtn.Text = "Save Simulation";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // eventsBtn
            // 
            this.eventsBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.eventsBtn.Location = new System.Drawing.Point(68, 100);
            this.eventsBtn.Name = "eventsBtn";
            this.eventsBtn.Size = new System.Drawing.Size(57, 21);
            this.eventsBtn.TabIndex = 9;
            this.eventsBtn.Text = "News";
            this.eventsBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.eventsBtn.UseVisualStyleBackColor = true;
            this.eventsBtn.CheckedChanged += new System.EventHandler(this.eventsBtn_CheckedChanged);
            // 
            // showTradesListBtn
            // 
            this.showTradesListBtn.Appearance = System.Windows.Forms.Appearance.Button;
            this.showTradesListBtn.Location = new System.Drawing.Point(3, 100);
            this.showTradesListBtn.Name = "showTradesListBtn";
            this.showTradesListBtn.Size = new System.Drawing.Size(63, 21);
            this.showTradesListBtn.TabIndex = 8;
            this.showTradesListBtn.Text = "Trades";
            this.showTradesListBtn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.showTradesListBtn.UseVisualStyleBackColor = true;
            this.showTradesListBtn.CheckedChanged += new System.EventHandler(this.showTradesListBtn_CheckedChanged);
            // 
            // tpBox
            // 
            this.tpBox.Location = new System.Drawing.Point(88, 54);
            this.tpBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.tpBox.Name = "tpBox";
            this.tpBox.Size = new System.Drawing.Size(86, 20);
            this.tpBox.TabIndex = 5;
            this.tpBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tpBox.ValueChanged += new System.EventHandler(this.tpBox_ValueChanged);
            // 
            // slBox
            // 
            this.slBox.Location = new System.Drawing.Point(88, 31);
            this.slBox.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.slBox.Name = "slBox";
            this.slBox.Size = new System.Drawing.Size(86, 20);
            this.slBox.TabIndex = 3;
            this.slBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.slBox.ValueChanged += new System.EventHandler(this.slBox_ValueChanged);
            // 
            // lotsBox
            // 
            this.lotsBox.DecimalPlaces = 2;
            this.lotsBox.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBox.Location = new System.Drawing.Point(88, 6);
            this.lotsBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBox.Name = "lotsBox";
            this.lotsBox.Size = new System.Drawing.Size(86, 20);
            this.lotsBox.TabIndex = 1;
            this.lotsBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lotsBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBox.ValueChanged += new System.EventHandler(this.lotsBox_ValueChanged);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 292);
            this.Controls.Add(this.sessionsBtn);
            this.Controls.Add(this.tpTypeBox);
            this.Controls.Add(this.slTypeBox);
            this.Controls.Add(this.showHistoryBox);
            this.Controls.Add(this.templateBtn);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chartsBtn);
            this.Controls.Add(this.visualModeBtn);
            this.Controls.Add(this.lotsBtn);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.eventsBtn);
            this.Controls.Add(this.showTradesListBtn);
            this.Controls.Add(this.tpBox);
            this.Controls.Add(this.slBox);
            this.Controls.Add(this.lotsBox);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(420, 331);
            this.Name = "MainWindow";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Forex Simulator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainWindow_FormClosed);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedSlider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pendingBox)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.accountGroupBox.ResumeLayout(false);
            this.accountGroupBox.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tpBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lotsBox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button buyBtn;
        private System.Windows.Forms.Button sellBtn;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.TrackBar speedSlider;
        private System.Windows.Forms.Button buyStopBtn;
        private System.Windows.Forms.Button sellStopBtn;
        private System.Windows.Forms.Button buyLmtBtn;
        private System.Windows.Forms.Button sellLmtBtn;
        private System.Windows.Forms.Button pauseBtn;
        private System.Windows.Forms.Label spreadLbl;
        private System.Windows.Forms.NumericUpDown lotsBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label realizedPlLbl;
        private System.Windows.Forms.NumericUpDown pendingBox;
        private System.Windows.Forms.NumericUpDown slBox;
        private System.Windows.Forms.NumericUpDown tpBox;
        private System.Windows.Forms.CheckBox showTradesListBtn;
        private System.Windows.Forms.CheckBox eventsBtn;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ComboBox lotsBtn;
        private System.Windows.Forms.CheckBox visualModeBtn;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button closeLastBtn;
        private System.Windows.Forms.Button closeAllBtn;
        private System.Windows.Forms.Button delLastBtn;
        private System.Windows.Forms.Button delAllBtn;
        private System.Windows.Forms.SaveFileDialog saveSimDialog;
        private System.Windows.Forms.Button chartsBtn;
        private System.Windows.Forms.Button showSettingsBtn;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox accountGroupBox;
        private System.Windows.Forms.Label totalPlLbl;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label floatingPlLbl;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label freeMarginLbl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label equityLbl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label balanceLbl;
        private System.Windows.Forms.Label labelll;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label bottomEquityLbl;
        private System.Windows.Forms.Label bottomPlLbl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label speedLbl;
        private System.Windows.Forms.RadioButton realTimeRadio;
        private System.Windows.Forms.RadioButton ticksPerSecRadio;
        private System.Windows.Forms.Button saveReportBtn;
        private System.Windows.Forms.SaveFileDialog saveReportDialog;
        private System.Windows.Forms.Button chartNextBarBtn;
        private System.Windows.Forms.ComboBox chartBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button chartPrevBarBtn;
        private System.Windows.Forms.Label timeLbl;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button templateBtn;
        private System.Windows.Forms.Button autoPauseBtn;
        private System.Windows.Forms.CheckBox showHistoryBox;
        private System.Windows.Forms.LinkLabel beLink;
        private System.Windows.Forms.LinkLabel tsLink;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.LinkLabel commentLink;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox slTypeBox;
        private System.Windows.Forms.ComboBox tpTypeBox;
        private System.Windows.Forms.ComboBox pendingTypeBox;
        private System.Windows.Forms.CheckBox sessionsBtn;
        private System.Windows.Forms.RadioButton barEndRadio;
        private System.Windows.Forms.RadioButton barStartRadio;
    }
}
