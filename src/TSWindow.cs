/*
 * A fixed-size dialog edits a trailing stop, given as a stop distance and a start threshold in
 * pips, either for an existing order or as bare values. With an order, the boxes start from the
 * order's fields, and Accept or Remove writes the new values back to the order and queues a
 * ModTrailingStopAction stamped with the simulation's last tick. Without an order, only the form's
 * own fields change, and the caller reads them through Stop and Start after the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.model;
using Trading_Simulator.userActions;
namespace Trading_Simulator {
    public class TSWindow : MyFormBase {
        private Order order;
        /// <summary>
        /// These hold the last accepted values. In the order constructor they stay 0 until Accept
        /// or Remove sets them.
        /// </summary>
        private int stop, start;
        private IContainer components;
        private Button removeBtn;
        private Button acceptBtn;
        private Label label4;
        private Label label3;
        private NumericUpDown stopBox;
        private NumericUpDown startBox;
        private Label label2;
        private Label label1;
        private Label orderLbl;
        public TSWindow(Order ord) {
            order = ord;
            InitializeComponent();

            orderLbl.Text = "Order: #" + ord.ticket.ToString() + " " + ord.TypeStr + " " + ord.LotsStr + " lots";
            // Assigning a Value outside the box's Minimum..Maximum throws. stopBox allows 0 to
            // 1,000,000 and startBox allows -1,000,000 to 1,000,000.
            stopBox.Value = ord.trailingStop;
            startBox.Value = ord.trailingStart;
        }

        public TSWindow(int stop, int start) {
            order = null;
            this.start = start;
            this.stop = stop;
            InitializeComponent();

            orderLbl.Text = "";
            stopBox.Value = stop;
            startBox.Value = start;
        }

        public int Stop {
            get {
                return stop;
            }
        }

        public int Start {
            get {
                return start;
            }
        }

        private void acceptBtn_Click(object sender, EventArgs e) {
            int newStart = (int)startBox.Value;
            int newStop = (int)stopBox.Value;

            // The stop must be at least 1 pip, because Remove uses 0 to mean no trailing stop.
            // Start is not checked and may be zero or negative.
            if (newStop < 1) {
                MessageBox.Show("Invalid stop distance.");
                return;
            }

            start = newStart;
            stop = newStop;

            if (order != null) {
                order.trailingStart = newStart;
                order.trailingStop = newStop;

                Simulation sim = Simulation.Instance;
                UserAction ua = new ModTrailingStopAction(sim.LastTick, order.ticket, newStop, newStart);
                sim.AddUserAction(ua);
            }

            this.Close();
        }

        private void removeBtn_Click(object sender, EventArgs e) {
            // Setting both values to zero clears the trailing stop, both on the order and in the
            // queued action.
            start = 0;
            stop = 0;

            if (order != null) {
                order.trailingStart = 0;
                order.trailingStop = 0;

                Simulation sim = Simulation.Instance;
                UserAction ua = new ModTrailingStopAction(sim.LastTick, order.ticket, 0, 0);
                sim.AddUserAction(ua);
            }

            this.Close();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.removeBtn = new System.Windows.Forms.Button();
            this.acceptBtn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.stopBox = new System.Windows.Forms.NumericUpDown();
            this.startBox = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.orderLbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.stopBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.startBox)).BeginInit();
            this.SuspendLayout();
            // 
            // removeBtn
            // 
            this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.removeBtn.ForeColor = System.Drawing.Color.Crimson;
            this.removeBtn.Location = new System.Drawing.Point(153, 130);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(137, 25);
            this.removeBtn.TabIndex = 3;
            this.removeBtn.Text = "Remove Trailing Stop";
            this.removeBtn.UseVisualStyleBackColor = false;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.acceptBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.acceptBtn.Location = new System.Drawing.Point(12, 130);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(135, 25);
            this.acceptBtn.TabIndex = 2;
            this.acceptBtn.Text = "Accept";
            this.acceptBtn.UseVisualStyleBackColor = false;
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(192, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "pips in profit";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(192, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "pips";
            // 
            // stopBox
            // 
            this.stopBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.stopBox.Location = new System.Drawing.Point(122, 56);
            this.stopBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.stopBox.Name = "stopBox";
            this.stopBox.Size = new System.Drawing.Size(64, 20);
            this.stopBox.TabIndex = 0;
            this.stopBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // startBox
            // 
            this.startBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.startBox.Location = new System.Drawing.Point(122, 82);
            this.startBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.startBox.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.startBox.Name = "startBox";
            this.startBox.Size = new System.Drawing.Size(64, 20);
            this.startBox.TabIndex = 1;
            this.startBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label2.Location = new System.Drawing.Point(9, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 18);
            this.label2.TabIndex = 11;
            this.label2.Text = "when order is";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.label1.Location = new System.Drawing.Point(13, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 18);
            this.label1.TabIndex = 10;
            this.label1.Text = "Trail stop at";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // orderLbl
            // 
            this.orderLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.orderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.orderLbl.Location = new System.Drawing.Point(12, 20);
            this.orderLbl.Name = "orderLbl";
            this.orderLbl.Size = new System.Drawing.Size(278, 18);
            this.orderLbl.TabIndex = 9;
            this.orderLbl.Text = "---";
            this.orderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TSWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 166);
            this.Controls.Add(this.removeBtn);
            this.Controls.Add(this.acceptBtn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.stopBox);
            this.Controls.Add(this.startBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.orderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TSWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trailing Stop";
            ((System.ComponentModel.ISupportInitialize)(this.stopBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.startBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
