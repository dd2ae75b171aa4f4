namespace Trading_Simulator {
    partial class AddSlTpWindow {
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
            this.cancelBtn = new System.Windows.Forms.Button();
            this.acceptBtn = new System.Windows.Forms.Button();
            this.orderLbl = new System.Windows.Forms.Label();
            this.pipsRadio = new System.Windows.Forms.RadioButton();
            this.priceRadio = new System.Windows.Forms.RadioButton();
            this.visualRadio = new System.Windows.Forms.RadioButton();
            this.pipsBox = new System.Windows.Forms.NumericUpDown();
            this.priceBox = new System.Windows.Forms.NumericUpDown();
            this.infoLbl = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pipsBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelBtn.ForeColor = System.Drawing.Color.Crimson;
            this.cancelBtn.Location = new System.Drawing.Point(171, 172);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(80, 25);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.acceptBtn.Location = new System.Drawing.Point(41, 172);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(80, 25);
            this.acceptBtn.TabIndex = 1;
            this.acceptBtn.Text = "Accept";
            this.acceptBtn.UseVisualStyleBackColor = false;
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // orderLbl
            // 
            this.orderLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.orderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.orderLbl.Location = new System.Drawing.Point(4, 9);
            this.orderLbl.Name = "orderLbl";
            this.orderLbl.Size = new System.Drawing.Size(285, 23);
            this.orderLbl.TabIndex = 6;
            this.orderLbl.Text = "-";
            this.orderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pipsRadio
            // 
            this.pipsRadio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pipsRadio.AutoSize = true;
            this.pipsRadio.Checked = true;
            this.pipsRadio.Location = new System.Drawing.Point(42, 21);
            this.pipsRadio.Name = "pipsRadio";
            this.pipsRadio.Size = new System.Drawing.Size(97, 17);
            this.pipsRadio.TabIndex = 0;
            this.pipsRadio.TabStop = true;
            this.pipsRadio.Text = "Pips from entry:";
            this.pipsRadio.UseVisualStyleBackColor = true;
            this.pipsRadio.CheckedChanged += new System.EventHandler(this.pipsRadio_CheckedChanged);
            // 
            // priceRadio
            // 
            this.priceRadio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.priceRadio.AutoSize = true;
            this.priceRadio.Location = new System.Drawing.Point(42, 48);
            this.priceRadio.Name = "priceRadio";
            this.priceRadio.Size = new System.Drawing.Size(52, 17);
            this.priceRadio.TabIndex = 1;
            this.priceRadio.TabStop = true;
            this.priceRadio.Text = "Price:";
            this.priceRadio.UseVisualStyleBackColor = true;
            this.priceRadio.CheckedChanged += new System.EventHandler(this.priceRadio_CheckedChanged);
            // 
            // visualRadio
            // 
            this.visualRadio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.visualRadio.AutoSize = true;
            this.visualRadio.Location = new System.Drawing.Point(42, 75);
            this.visualRadio.Name = "visualRadio";
            this.visualRadio.Size = new System.Drawing.Size(154, 17);
            this.visualRadio.TabIndex = 2;
            this.visualRadio.TabStop = true;
            this.visualRadio.Text = "Visual (move lines on chart)";
            this.visualRadio.UseVisualStyleBackColor = true;
            this.visualRadio.CheckedChanged += new System.EventHandler(this.visualRadio_CheckedChanged);
            // 
            // pipsBox
            // 
            this.pipsBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pipsBox.Location = new System.Drawing.Point(160, 19);
            this.pipsBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.pipsBox.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.pipsBox.Name = "pipsBox";
            this.pipsBox.Size = new System.Drawing.Size(86, 20);
            this.pipsBox.TabIndex = 3;
            this.pipsBox.ValueChanged += new System.EventHandler(this.pipsBox_ValueChanged);
            // 
            // priceBox
            // 
            this.priceBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.priceBox.Enabled = false;
            this.priceBox.Location = new System.Drawing.Point(160, 47);
            this.priceBox.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.priceBox.Name = "priceBox";
            this.priceBox.Size = new System.Drawing.Size(86, 20);
            this.priceBox.TabIndex = 4;
            this.priceBox.ValueChanged += new System.EventHandler(this.priceBox_ValueChanged);
            // 
            // infoLbl
            // 
            this.infoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.infoLbl.Location = new System.Drawing.Point(8, 102);
            this.infoLbl.Name = "infoLbl";
            this.infoLbl.Size = new System.Drawing.Size(269, 23);
            this.infoLbl.TabIndex = 12;
            this.infoLbl.Text = "-";
            this.infoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.priceBox);
            this.groupBox1.Controls.Add(this.infoLbl);
            this.groupBox1.Controls.Add(this.pipsBox);
            this.groupBox1.Controls.Add(this.visualRadio);
            this.groupBox1.Controls.Add(this.priceRadio);
            this.groupBox1.Controls.Add(this.pipsRadio);
            this.groupBox1.Location = new System.Drawing.Point(4, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(285, 134);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // AddSlTpWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(293, 205);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.orderLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.acceptBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddSlTpWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add SL";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddSlTpWindow_FormClosing);
            this.Load += new System.EventHandler(this.AddSlTpWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pipsBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button acceptBtn;
        private System.Windows.Forms.Label orderLbl;
        private System.Windows.Forms.RadioButton pipsRadio;
        private System.Windows.Forms.RadioButton priceRadio;
        private System.Windows.Forms.RadioButton visualRadio;
        private System.Windows.Forms.NumericUpDown pipsBox;
        private System.Windows.Forms.NumericUpDown priceBox;
        private System.Windows.Forms.Label infoLbl;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
