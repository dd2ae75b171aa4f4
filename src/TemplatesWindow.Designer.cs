namespace Trading_Simulator
{
    partial class TemplatesWindow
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
            this.tabControl = new System.Windows.Forms.TabControl();
            this.applyPage = new System.Windows.Forms.TabPage();
            this.editBtn = new System.Windows.Forms.Button();
            this.commentLbl = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pendingLbl = new System.Windows.Forms.Label();
            this.tpLbl = new System.Windows.Forms.Label();
            this.slLbl = new System.Windows.Forms.Label();
            this.lotsLbl = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.applyBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.beAtLbl = new System.Windows.Forms.Label();
            this.beToLbl = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tsStartLbl = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tsStopLbl = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.templatesList = new System.Windows.Forms.ListBox();
            this.newPage = new System.Windows.Forms.TabPage();
            this.pendingBtnNew = new System.Windows.Forms.ComboBox();
            this.tpBtnNew = new System.Windows.Forms.ComboBox();
            this.slBtnNew = new System.Windows.Forms.ComboBox();
            this.commentBoxNew = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.resetBtn = new System.Windows.Forms.Button();
            this.useLastBtn = new System.Windows.Forms.Button();
            this.pendingBoxNew = new System.Windows.Forms.NumericUpDown();
            this.saveBtn = new System.Windows.Forms.Button();
            this.nameBox = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.beAtBoxNew = new System.Windows.Forms.NumericUpDown();
            this.beToBoxNew = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tsStartBoxNew = new System.Windows.Forms.NumericUpDown();
            this.tsStopBoxNew = new System.Windows.Forms.NumericUpDown();
            this.lotsBtnNew = new System.Windows.Forms.ComboBox();
            this.tpBoxNew = new System.Windows.Forms.NumericUpDown();
            this.slBoxNew = new System.Windows.Forms.NumericUpDown();
            this.lotsBoxNew = new System.Windows.Forms.NumericUpDown();
            this.tabControl.SuspendLayout();
            this.applyPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.newPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pendingBoxNew)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beAtBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beToBoxNew)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tsStartBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsStopBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.slBoxNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lotsBoxNew)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.applyPage);
            this.tabControl.Controls.Add(this.newPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(489, 378);
            this.tabControl.TabIndex = 0;
            // 
            // applyPage
            // 
            this.applyPage.Controls.Add(this.editBtn);
            this.applyPage.Controls.Add(this.commentLbl);
            this.applyPage.Controls.Add(this.label6);
            this.applyPage.Controls.Add(this.pendingLbl);
            this.applyPage.Controls.Add(this.tpLbl);
            this.applyPage.Controls.Add(this.slLbl);
            this.applyPage.Controls.Add(this.lotsLbl);
            this.applyPage.Controls.Add(this.label22);
            this.applyPage.Controls.Add(this.applyBtn);
            this.applyPage.Controls.Add(this.removeBtn);
            this.applyPage.Controls.Add(this.groupBox2);
            this.applyPage.Controls.Add(this.groupBox1);
            this.applyPage.Controls.Add(this.label7);
            this.applyPage.Controls.Add(this.label2);
            this.applyPage.Controls.Add(this.templatesList);
            this.applyPage.Location = new System.Drawing.Point(4, 22);
            this.applyPage.Name = "applyPage";
            this.applyPage.Padding = new System.Windows.Forms.Padding(3);
            this.applyPage.Size = new System.Drawing.Size(481, 352);
            this.applyPage.TabIndex = 0;
            this.applyPage.Text = "Apply Template";
            this.applyPage.UseVisualStyleBackColor = true;
            // 
            // editBtn
            // 
            this.editBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.editBtn.ForeColor = System.Drawing.Color.Black;
            this.editBtn.Location = new System.Drawing.Point(191, 318);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(83, 26);
            this.editBtn.TabIndex = 2;
            this.editBtn.Text = "Edit";
            this.editBtn.UseVisualStyleBackColor = true;
            this.editBtn.Click += new System.EventHandler(this.editBtn_Click);
            // 
            // commentLbl
            // 
            this.commentLbl.AutoSize = true;
            this.commentLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.commentLbl.Location = new System.Drawing.Point(271, 94);
            this.commentLbl.Name = "commentLbl";
            this.commentLbl.Size = new System.Drawing.Size(41, 13);
            this.commentLbl.TabIndex = 48;
            this.commentLbl.Text = "label11";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(163, 94);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(105, 18);
            this.label6.TabIndex = 47;
            this.label6.Text = "Comment:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pendingLbl
            // 
            this.pendingLbl.AutoSize = true;
            this.pendingLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.pendingLbl.Location = new System.Drawing.Point(271, 123);
            this.pendingLbl.Name = "pendingLbl";
            this.pendingLbl.Size = new System.Drawing.Size(41, 13);
            this.pendingLbl.TabIndex = 46;
            this.pendingLbl.Text = "label26";
            // 
            // tpLbl
            // 
            this.tpLbl.AutoSize = true;
            this.tpLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.tpLbl.Location = new System.Drawing.Point(271, 71);
            this.tpLbl.Name = "tpLbl";
            this.tpLbl.Size = new System.Drawing.Size(41, 13);
            this.tpLbl.TabIndex = 45;
            this.tpLbl.Text = "label25";
            // 
            // slLbl
            // 
            this.slLbl.AutoSize = true;
            this.slLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.slLbl.Location = new System.Drawing.Point(271, 48);
            this.slLbl.Name = "slLbl";
            this.slLbl.Size = new System.Drawing.Size(41, 13);
            this.slLbl.TabIndex = 44;
            this.slLbl.Text = "label24";
            // 
            // lotsLbl
            // 
            this.lotsLbl.AutoSize = true;
            this.lotsLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.lotsLbl.Location = new System.Drawing.Point(245, 20);
            this.lotsLbl.Name = "lotsLbl";
            this.lotsLbl.Size = new System.Drawing.Size(54, 13);
            this.lotsLbl.TabIndex = 43;
            this.lotsLbl.Text = "Lots: 0.01";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(160, 123);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(108, 18);
            this.label22.TabIndex = 42;
            this.label22.Text = "Pending orders:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.applyBtn.Location = new System.Drawing.Point(389, 318);
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.Size = new System.Drawing.Size(83, 26);
            this.applyBtn.TabIndex = 3;
            this.applyBtn.Text = "Apply";
            this.applyBtn.UseVisualStyleBackColor = true;
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // removeBtn
            // 
            this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeBtn.ForeColor = System.Drawing.Color.Crimson;
            this.removeBtn.Location = new System.Drawing.Point(4, 318);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(83, 26);
            this.removeBtn.TabIndex = 1;
            this.removeBtn.Text = "Remove";
            this.removeBtn.UseVisualStyleBackColor = true;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.beAtLbl);
            this.groupBox2.Controls.Add(this.beToLbl);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Location = new System.Drawing.Point(166, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(286, 77);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Auto Break/Even";
            // 
            // beAtLbl
            // 
            this.beAtLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beAtLbl.AutoSize = true;
            this.beAtLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.beAtLbl.Location = new System.Drawing.Point(129, 26);
            this.beAtLbl.Name = "beAtLbl";
            this.beAtLbl.Size = new System.Drawing.Size(63, 13);
            this.beAtLbl.TabIndex = 19;
            this.beAtLbl.Text = "pips in profit";
            // 
            // beToLbl
            // 
            this.beToLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beToLbl.AutoSize = true;
            this.beToLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.beToLbl.Location = new System.Drawing.Point(128, 50);
            this.beToLbl.Name = "beToLbl";
            this.beToLbl.Size = new System.Drawing.Size(64, 13);
            this.beToLbl.TabIndex = 18;
            this.beToLbl.Text = "pips of profit";
            // 
            // label19
            // 
            this.label19.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label19.Location = new System.Drawing.Point(6, 26);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(117, 18);
            this.label19.TabIndex = 17;
            this.label19.Text = "When order is";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label20
            // 
            this.label20.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label20.Location = new System.Drawing.Point(18, 50);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(105, 18);
            this.label20.TabIndex = 16;
            this.label20.Text = "move SL to";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.tsStartLbl);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tsStopLbl);
            this.groupBox1.Location = new System.Drawing.Point(165, 149);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(287, 77);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Trailing Stop";
            // 
            // label15
            // 
            this.label15.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label15.Location = new System.Drawing.Point(17, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(107, 18);
            this.label15.TabIndex = 43;
            this.label15.Text = "Ttrail stop at";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tsStartLbl
            // 
            this.tsStartLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tsStartLbl.AutoSize = true;
            this.tsStartLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.tsStartLbl.Location = new System.Drawing.Point(130, 52);
            this.tsStartLbl.Name = "tsStartLbl";
            this.tsStartLbl.Size = new System.Drawing.Size(63, 13);
            this.tsStartLbl.TabIndex = 46;
            this.tsStartLbl.Text = "pips in profit";
            // 
            // label14
            // 
            this.label14.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label14.Location = new System.Drawing.Point(20, 52);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(104, 18);
            this.label14.TabIndex = 44;
            this.label14.Text = "when order is";
            this.label14.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tsStopLbl
            // 
            this.tsStopLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tsStopLbl.AutoSize = true;
            this.tsStopLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.tsStopLbl.Location = new System.Drawing.Point(130, 28);
            this.tsStopLbl.Name = "tsStopLbl";
            this.tsStopLbl.Size = new System.Drawing.Size(26, 13);
            this.tsStopLbl.TabIndex = 45;
            this.tsStopLbl.Text = "pips";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(217, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 18);
            this.label7.TabIndex = 40;
            this.label7.Text = "TP:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(217, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 18);
            this.label2.TabIndex = 39;
            this.label2.Text = "SL:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // templatesList
            // 
            this.templatesList.FormattingEnabled = true;
            this.templatesList.Location = new System.Drawing.Point(4, 7);
            this.templatesList.Name = "templatesList";
            this.templatesList.Size = new System.Drawing.Size(151, 303);
            this.templatesList.TabIndex = 0;
            this.templatesList.SelectedIndexChanged += new System.EventHandler(this.templatesList_SelectedIndexChanged);
            // 
            // newPage
            // 
            this.newPage.Controls.Add(this.pendingBtnNew);
            this.newPage.Controls.Add(this.tpBtnNew);
            this.newPage.Controls.Add(this.slBtnNew);
            this.newPage.Controls.Add(this.commentBoxNew);
            this.newPage.Controls.Add(this.label11);
            this.newPage.Controls.Add(this.resetBtn);
            this.newPage.Controls.Add(this.useLastBtn);
            this.newPage.Controls.Add(this.pendingBoxNew);
            this.newPage.Controls.Add(this.saveBtn);
            this.newPage.Controls.Add(this.nameBox);
            this.newPage.Controls.Add(this.label21);
            this.newPage.Controls.Add(this.groupBox3);
            this.newPage.Controls.Add(this.groupBox4);
            this.newPage.Controls.Add(this.lotsBtnNew);
            this.newPage.Controls.Add(this.tpBoxNew);
            this.newPage.Controls.Add(this.slBoxNew);
            this.newPage.Controls.Add(this.lotsBoxNew);
            this.newPage.Location = new System.Drawing.Point(4, 22);
            this.newPage.Name = "newPage";
            this.newPage.Padding = new System.Windows.Forms.Padding(3);
            this.newPage.Size = new System.Drawing.Size(481, 352);
            this.newPage.TabIndex = 1;
            this.newPage.Text = "Create New Template";
            this.newPage.UseVisualStyleBackColor = true;
            // 
            // pendingBtnNew
            // 
            this.pendingBtnNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pendingBtnNew.FormattingEnabled = true;
            this.pendingBtnNew.Items.AddRange(new object[] {
            "Pending distance pips:",
            "Pending price:"});
            this.pendingBtnNew.Location = new System.Drawing.Point(8, 157);
            this.pendingBtnNew.Name = "pendingBtnNew";
            this.pendingBtnNew.Size = new System.Drawing.Size(153, 21);
            this.pendingBtnNew.TabIndex = 8;
            this.pendingBtnNew.SelectedIndexChanged += new System.EventHandler(this.pendingBtnNew_SelectedIndexChanged);
            // 
            // tpBtnNew
            // 
            this.tpBtnNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tpBtnNew.FormattingEnabled = true;
            this.tpBtnNew.Items.AddRange(new object[] {
            "TP pips:",
            "TP price:"});
            this.tpBtnNew.Location = new System.Drawing.Point(49, 96);
            this.tpBtnNew.Name = "tpBtnNew";
            this.tpBtnNew.Size = new System.Drawing.Size(70, 21);
            this.tpBtnNew.TabIndex = 5;
            this.tpBtnNew.SelectedIndexChanged += new System.EventHandler(this.tpBtnNew_SelectedIndexChanged);
            // 
            // slBtnNew
            // 
            this.slBtnNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.slBtnNew.FormattingEnabled = true;
            this.slBtnNew.Items.AddRange(new object[] {
            "SL pips:",
            "SL price:"});
            this.slBtnNew.Location = new System.Drawing.Point(49, 73);
            this.slBtnNew.Name = "slBtnNew";
            this.slBtnNew.Size = new System.Drawing.Size(70, 21);
            this.slBtnNew.TabIndex = 3;
            this.slBtnNew.SelectedIndexChanged += new System.EventHandler(this.slBtnNew_SelectedIndexChanged);
            // 
            // commentBoxNew
            // 
            this.commentBoxNew.Location = new System.Drawing.Point(103, 127);
            this.commentBoxNew.MaxLength = 27;
            this.commentBoxNew.Name = "commentBoxNew";
            this.commentBoxNew.Size = new System.Drawing.Size(229, 20);
            this.commentBoxNew.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(7, 127);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(92, 18);
            this.label11.TabIndex = 54;
            this.label11.Text = "Comment:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // resetBtn
            // 
            this.resetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resetBtn.Location = new System.Drawing.Point(340, 42);
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.Size = new System.Drawing.Size(133, 26);
            this.resetBtn.TabIndex = 13;
            this.resetBtn.Text = "Reset";
            this.resetBtn.UseVisualStyleBackColor = true;
            this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
            // 
            // useLastBtn
            // 
            this.useLastBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.useLastBtn.Location = new System.Drawing.Point(340, 10);
            this.useLastBtn.Name = "useLastBtn";
            this.useLastBtn.Size = new System.Drawing.Size(133, 26);
            this.useLastBtn.TabIndex = 12;
            this.useLastBtn.Text = "Use Last Settings";
            this.useLastBtn.UseVisualStyleBackColor = true;
            this.useLastBtn.Click += new System.EventHandler(this.useLastBtn_Click);
            // 
            // pendingBoxNew
            // 
            this.pendingBoxNew.Location = new System.Drawing.Point(164, 158);
            this.pendingBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.pendingBoxNew.Name = "pendingBoxNew";
            this.pendingBoxNew.Size = new System.Drawing.Size(80, 20);
            this.pendingBoxNew.TabIndex = 9;
            this.pendingBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.pendingBoxNew.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.pendingBoxNew.ValueChanged += new System.EventHandler(this.pendingBoxNew_ValueChanged);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.saveBtn.Location = new System.Drawing.Point(340, 323);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(133, 26);
            this.saveBtn.TabIndex = 14;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // nameBox
            // 
            this.nameBox.Location = new System.Drawing.Point(49, 10);
            this.nameBox.MaxLength = 16;
            this.nameBox.Name = "nameBox";
            this.nameBox.Size = new System.Drawing.Size(174, 20);
            this.nameBox.TabIndex = 0;
            this.nameBox.Text = "New Template";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(4, 10);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(47, 18);
            this.label21.TabIndex = 49;
            this.label21.Text = "Name:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.beAtBoxNew);
            this.groupBox3.Controls.Add(this.beToBoxNew);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(6, 271);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(255, 77);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Auto Break/Even";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(165, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 19;
            this.label1.Text = "pips in profit";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(164, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "pips of profit";
            // 
            // beAtBoxNew
            // 
            this.beAtBoxNew.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beAtBoxNew.Location = new System.Drawing.Point(100, 22);
            this.beAtBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.beAtBoxNew.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.beAtBoxNew.Name = "beAtBoxNew";
            this.beAtBoxNew.Size = new System.Drawing.Size(64, 20);
            this.beAtBoxNew.TabIndex = 0;
            this.beAtBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // beToBoxNew
            // 
            this.beToBoxNew.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beToBoxNew.Location = new System.Drawing.Point(100, 47);
            this.beToBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.beToBoxNew.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.beToBoxNew.Name = "beToBoxNew";
            this.beToBoxNew.Size = new System.Drawing.Size(64, 20);
            this.beToBoxNew.TabIndex = 1;
            this.beToBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.Location = new System.Drawing.Point(-2, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 18);
            this.label4.TabIndex = 17;
            this.label4.Text = "When order is";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.Location = new System.Drawing.Point(10, 45);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 18);
            this.label5.TabIndex = 16;
            this.label5.Text = "move SL to";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label9);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.tsStartBoxNew);
            this.groupBox4.Controls.Add(this.tsStopBoxNew);
            this.groupBox4.Location = new System.Drawing.Point(6, 188);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(255, 77);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Trailing Stop";
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label8.Location = new System.Drawing.Point(6, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 18);
            this.label8.TabIndex = 43;
            this.label8.Text = "Trail stop at";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(165, 52);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(63, 13);
            this.label9.TabIndex = 46;
            this.label9.Text = "pips in profit";
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label10.Location = new System.Drawing.Point(1, 49);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(98, 18);
            this.label10.TabIndex = 44;
            this.label10.Text = "when order is";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(165, 28);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(26, 13);
            this.label12.TabIndex = 45;
            this.label12.Text = "pips";
            // 
            // tsStartBoxNew
            // 
            this.tsStartBoxNew.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tsStartBoxNew.Location = new System.Drawing.Point(100, 50);
            this.tsStartBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.tsStartBoxNew.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.tsStartBoxNew.Name = "tsStartBoxNew";
            this.tsStartBoxNew.Size = new System.Drawing.Size(64, 20);
            this.tsStartBoxNew.TabIndex = 1;
            this.tsStartBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tsStopBoxNew
            // 
            this.tsStopBoxNew.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tsStopBoxNew.Location = new System.Drawing.Point(100, 24);
            this.tsStopBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.tsStopBoxNew.Name = "tsStopBoxNew";
            this.tsStopBoxNew.Size = new System.Drawing.Size(64, 20);
            this.tsStopBoxNew.TabIndex = 0;
            this.tsStopBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lotsBtnNew
            // 
            this.lotsBtnNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lotsBtnNew.FormattingEnabled = true;
            this.lotsBtnNew.Items.AddRange(new object[] {
            "Lots:",
            "Risk %:",
            "Risk $:"});
            this.lotsBtnNew.Location = new System.Drawing.Point(49, 48);
            this.lotsBtnNew.Name = "lotsBtnNew";
            this.lotsBtnNew.Size = new System.Drawing.Size(70, 21);
            this.lotsBtnNew.TabIndex = 1;
            this.lotsBtnNew.SelectedIndexChanged += new System.EventHandler(this.lotsBtnNew_SelectedIndexChanged);
            // 
            // tpBoxNew
            // 
            this.tpBoxNew.Location = new System.Drawing.Point(120, 97);
            this.tpBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.tpBoxNew.Name = "tpBoxNew";
            this.tpBoxNew.Size = new System.Drawing.Size(80, 20);
            this.tpBoxNew.TabIndex = 6;
            this.tpBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tpBoxNew.ValueChanged += new System.EventHandler(this.tpBoxNew_ValueChanged);
            // 
            // slBoxNew
            // 
            this.slBoxNew.Location = new System.Drawing.Point(120, 74);
            this.slBoxNew.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.slBoxNew.Name = "slBoxNew";
            this.slBoxNew.Size = new System.Drawing.Size(80, 20);
            this.slBoxNew.TabIndex = 4;
            this.slBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.slBoxNew.ValueChanged += new System.EventHandler(this.slBoxNew_ValueChanged);
            // 
            // lotsBoxNew
            // 
            this.lotsBoxNew.DecimalPlaces = 2;
            this.lotsBoxNew.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBoxNew.Location = new System.Drawing.Point(120, 48);
            this.lotsBoxNew.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBoxNew.Name = "lotsBoxNew";
            this.lotsBoxNew.Size = new System.Drawing.Size(80, 20);
            this.lotsBoxNew.TabIndex = 2;
            this.lotsBoxNew.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lotsBoxNew.Value = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.lotsBoxNew.ValueChanged += new System.EventHandler(this.lotsBoxNew_ValueChanged);
            // 
            // TemplatesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 378);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplatesWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Order Templates";
            this.Load += new System.EventHandler(this.TemplatesWindow_Load);
            this.tabControl.ResumeLayout(false);
            this.applyPage.ResumeLayout(false);
            this.applyPage.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.newPage.ResumeLayout(false);
            this.newPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pendingBoxNew)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.beAtBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beToBoxNew)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tsStartBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsStopBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.slBoxNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lotsBoxNew)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage applyPage;
        private System.Windows.Forms.ListBox templatesList;
        private System.Windows.Forms.TabPage newPage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label tsStartLbl;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label tsStopLbl;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button applyBtn;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.Label beAtLbl;
        private System.Windows.Forms.Label beToLbl;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.TextBox nameBox;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown beAtBoxNew;
        private System.Windows.Forms.NumericUpDown beToBoxNew;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown tsStartBoxNew;
        private System.Windows.Forms.NumericUpDown tsStopBoxNew;
        private System.Windows.Forms.ComboBox lotsBtnNew;
        private System.Windows.Forms.NumericUpDown tpBoxNew;
        private System.Windows.Forms.NumericUpDown slBoxNew;
        private System.Windows.Forms.NumericUpDown lotsBoxNew;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button resetBtn;
        private System.Windows.Forms.Button useLastBtn;
        private System.Windows.Forms.NumericUpDown pendingBoxNew;
        private System.Windows.Forms.Label pendingLbl;
        private System.Windows.Forms.Label tpLbl;
        private System.Windows.Forms.Label slLbl;
        private System.Windows.Forms.Label lotsLbl;
        private System.Windows.Forms.Label commentLbl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox commentBoxNew;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox tpBtnNew;
        private System.Windows.Forms.ComboBox slBtnNew;
        private System.Windows.Forms.Button editBtn;
        private System.Windows.Forms.ComboBox pendingBtnNew;
    }
}
