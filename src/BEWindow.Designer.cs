namespace Trading_Simulator {
    partial class BEWindow {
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
            this.orderLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.beToBox = new System.Windows.Forms.NumericUpDown();
            this.beAtBox = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.acceptBtn = new System.Windows.Forms.Button();
            this.removeBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.beToBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.beAtBox)).BeginInit();
            this.SuspendLayout();
            // 
            // orderLbl
            // 
            this.orderLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.orderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.orderLbl.Location = new System.Drawing.Point(15, 19);
            this.orderLbl.Name = "orderLbl";
            this.orderLbl.Size = new System.Drawing.Size(267, 18);
            this.orderLbl.TabIndex = 0;
            this.orderLbl.Text = "---";
            this.orderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(22, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "move SL to";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Location = new System.Drawing.Point(22, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 18);
            this.label2.TabIndex = 2;
            this.label2.Text = "When order is";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // beToBox
            // 
            this.beToBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beToBox.Location = new System.Drawing.Point(122, 84);
            this.beToBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.beToBox.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.beToBox.Name = "beToBox";
            this.beToBox.Size = new System.Drawing.Size(72, 20);
            this.beToBox.TabIndex = 1;
            this.beToBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // beAtBox
            // 
            this.beAtBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.beAtBox.Location = new System.Drawing.Point(122, 56);
            this.beAtBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.beAtBox.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.beAtBox.Name = "beAtBox";
            this.beAtBox.Size = new System.Drawing.Size(73, 20);
            this.beAtBox.TabIndex = 0;
            this.beAtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(200, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "pips of profit";
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(201, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "pips in profit";
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.acceptBtn.Location = new System.Drawing.Point(15, 128);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(120, 25);
            this.acceptBtn.TabIndex = 2;
            this.acceptBtn.Text = "Accept";
            this.acceptBtn.UseVisualStyleBackColor = false;
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // removeBtn
            // 
            this.removeBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.removeBtn.ForeColor = System.Drawing.Color.Crimson;
            this.removeBtn.Location = new System.Drawing.Point(159, 128);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(120, 25);
            this.removeBtn.TabIndex = 3;
            this.removeBtn.Text = "Remove auto B/E";
            this.removeBtn.UseVisualStyleBackColor = false;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // BEWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(296, 163);
            this.Controls.Add(this.removeBtn);
            this.Controls.Add(this.acceptBtn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.beAtBox);
            this.Controls.Add(this.beToBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.orderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BEWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Break/Even";
            ((System.ComponentModel.ISupportInitialize)(this.beToBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.beAtBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label orderLbl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown beToBox;
        private System.Windows.Forms.NumericUpDown beAtBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button acceptBtn;
        private System.Windows.Forms.Button removeBtn;
    }
}
