/*
 * Lets the user choose when the simulation pauses by itself: on SL/TP, on a pending order
 * executing, or on the bid reaching a set price. The constructor copies the current auto-pause
 * settings of the shared Simulation instance into the controls. The FormClosing handler writes
 * them back, so any way of closing the dialog commits the edits, and there is no cancel path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Trading_Simulator.model;

namespace Trading_Simulator
{
    public class AutoPauseDialog : MyFormBase
    {
        private IContainer components;
        private Label label1;
        private CheckBox slTpCheckBox;
        private CheckBox pendingCheckBox;
        private CheckBox priceCheckBox;
        private NumericUpDown priceBox;
        private Button okBtn;

        private Simulation sim;

        public AutoPauseDialog()
        {
            InitializeComponent();

            sim = Simulation.Instance;
            priceBox.Increment = Utils.ToDecimal(1);
            // The price box shows as many decimals as the instrument's digits setting.
            priceBox.DecimalPlaces = sim.settings.digits;

            // With price pausing off, the box starts at the last tick's bid instead of the stored
            // price, giving a nearby starting value.
            priceBox.Value = Utils.ToDecimal(sim.settings.autoPause.onBidPrice ? sim.settings.autoPause.bidPrice : sim.LastTick.Bid);
            slTpCheckBox.Checked = sim.settings.autoPause.onSlTp;
            pendingCheckBox.Checked = sim.settings.autoPause.onPendingExecution;
            priceCheckBox.Checked = sim.settings.autoPause.onBidPrice;
            priceBox.Enabled = sim.settings.autoPause.onBidPrice;
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void priceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            priceBox.Enabled = priceCheckBox.Checked;
        }

        private void AutoPauseDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            sim.settings.autoPause.onSlTp = slTpCheckBox.Checked;
            sim.settings.autoPause.onPendingExecution = pendingCheckBox.Checked;
            sim.settings.autoPause.onBidPrice = priceCheckBox.Checked;
            // The price is stored even when price pausing is unchecked, converted back to the
            // integer price form by Utils.PriceToInt.
            sim.settings.autoPause.bidPrice = Utils.PriceToInt(priceBox.Value);
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.slTpCheckBox = new System.Windows.Forms.CheckBox();
            this.pendingCheckBox = new System.Windows.Forms.CheckBox();
            this.priceCheckBox = new System.Windows.Forms.CheckBox();
            this.priceBox = new System.Windows.Forms.NumericUpDown();
            this.okBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.priceBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.ForeColor = System.Drawing.Color.DarkGreen;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(273, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Pause the simulation automatically on:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // slTpCheckBox
            // 
            this.slTpCheckBox.AutoSize = true;
            this.slTpCheckBox.Location = new System.Drawing.Point(15, 55);
            this.slTpCheckBox.Name = "slTpCheckBox";
            this.slTpCheckBox.Size = new System.Drawing.Size(64, 17);
            this.slTpCheckBox.TabIndex = 0;
            this.slTpCheckBox.Text = "SL / TP";
            this.slTpCheckBox.UseVisualStyleBackColor = true;
            // 
            // pendingCheckBox
            // 
            this.pendingCheckBox.AutoSize = true;
            this.pendingCheckBox.Location = new System.Drawing.Point(15, 91);
            this.pendingCheckBox.Name = "pendingCheckBox";
            this.pendingCheckBox.Size = new System.Drawing.Size(152, 17);
            this.pendingCheckBox.TabIndex = 1;
            this.pendingCheckBox.Text = "execution of pending order";
            this.pendingCheckBox.UseVisualStyleBackColor = true;
            // 
            // priceCheckBox
            // 
            this.priceCheckBox.AutoSize = true;
            this.priceCheckBox.Location = new System.Drawing.Point(15, 127);
            this.priceCheckBox.Name = "priceCheckBox";
            this.priceCheckBox.Size = new System.Drawing.Size(96, 17);
            this.priceCheckBox.TabIndex = 2;
            this.priceCheckBox.Text = "reaching price:";
            this.priceCheckBox.UseVisualStyleBackColor = true;
            this.priceCheckBox.CheckedChanged += new System.EventHandler(this.priceCheckBox_CheckedChanged);
            // 
            // priceBox
            // 
            this.priceBox.Location = new System.Drawing.Point(129, 126);
            this.priceBox.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.priceBox.Name = "priceBox";
            this.priceBox.Size = new System.Drawing.Size(95, 20);
            this.priceBox.TabIndex = 3;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.okBtn.Location = new System.Drawing.Point(90, 173);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(107, 24);
            this.okBtn.TabIndex = 4;
            this.okBtn.Text = "Close";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // AutoPauseDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(297, 209);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.priceBox);
            this.Controls.Add(this.priceCheckBox);
            this.Controls.Add(this.pendingCheckBox);
            this.Controls.Add(this.slTpCheckBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoPauseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automatic Pause";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoPauseDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.priceBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
