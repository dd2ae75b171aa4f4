/*
 * Lets the user change an existing order's entry, stop-loss and take-profit by dragging chart
 * lines, and previews the result before it is applied. The constructor registers a RefreshListener
 * with the main window, with LinesMoved as its delegate. Each LinesMoved call stores the new line
 * prices and rebuilds the preview labels through UpdateLabels, which validates them against the
 * Simulation singleton. Accept sends the stored prices to the simulation and closes the form, and
 * closing the form in any way unregisters the listener.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.exception;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Trading_Simulator.pipe;

namespace Trading_Simulator
{
    public class ModifyWindow : MyFormBase
    {
        /// <summary>
        /// The order being edited; its stored prices are the fallback whenever a line value is
        /// still 0.
        /// </summary>
        private Order order;
        private MainWindow mainWin;

        /// <summary>
        /// Latest line prices from LinesMoved, all 0 until the first move; UpdateLabels treats 0 as
        /// "use the order's own price".
        /// </summary>
        int slLine = 0;
        int tpLine = 0;
        int apLine = 0;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label orderLbl;
        private System.Windows.Forms.Button acceptBtn;
        private System.Windows.Forms.Button cancelBtn;
        private Label apInfoLbl;
        private Label slInfoLbl;
        private Label tpInfoLbl;
        private Label label1;
        private Label riskLbl;
        private Label rewardLbl;
        private Label label3;
        private Label label2;

        public ModifyWindow(Order ord, MainWindow main)
        {
            mainWin = main;
            order = ord;
            InitializeComponent();
            orderLbl.Text = "Order: #" + ord.ticket.ToString() + " " + ord.TypeStr + " " + ord.LotsStr + " lots";
            // Accept stays disabled until LinesMoved has run at least once, so it cannot send the
            // initial zero line values.
            acceptBtn.Enabled = false;
            this.ActiveControl = acceptBtn;
            UpdateLabels();
            RegisterListener();
        }

        private void RegisterListener()
        {
            // A line is shown only for a value the order has: SL and TP are tracked only when
            // already above 0, and the entry line only for pending orders. The argument order here
            // is SL, TP, entry, unlike the delegate's (ap, sl, tp).
            mainWin.RegisterRefreshListener(new RefreshListener(LinesMoved,
                                                                order.stopLoss > 0 ? VISUAL_MODE.TRACK : VISUAL_MODE.HIDDEN,
                                                                order.takeProfit > 0 ? VISUAL_MODE.TRACK : VISUAL_MODE.HIDDEN,
                                                                order.IsMarket ? VISUAL_MODE.HIDDEN : VISUAL_MODE.TRACK,
                                                                order.stopLoss, order.takeProfit, order.openPrice));
        }

        public void LinesMoved(int ap, int sl, int tp)
        {
            acceptBtn.Enabled = true;
            slLine = sl;
            tpLine = tp;
            apLine = ap;

            UpdateLabels();
        }

        private void UpdateLabels()
        {
            // Example: a pending order opened at 10000 with an unmoved entry line (apLine 0) uses
            // 10000 as the reference price.
            int refOrderPrice = apLine > 0 ? apLine : order.openPrice;
            int refSL = slLine > 0 ? slLine : order.stopLoss;
            int refTP = tpLine > 0 ? tpLine : order.takeProfit;

            Simulation sim = Simulation.Instance;

            // The simulation checks throw on prices that are too close. Those three exceptions
            // replace the preview with a message, and any other exception propagates.
            try
            {
                if (order.IsMarket)
                {
                    sim.CheckMarket(order.type, refSL, refTP, 0, order);
                }
                else
                {
                    sim.CheckPending(order.type, refOrderPrice, refSL, refTP, order);
                }

                if (!order.IsMarket)
                {
                    // Entry distance is measured from the current Ask for long orders and from the
                    // Bid for short ones.
                    apInfoLbl.Text = "Entry:  " + Utils.PriceAsString(refOrderPrice) + "  (" + Utils.PointsToPipsString(Math.Abs(refOrderPrice - (order.IsLong ? sim.LastTick.Ask : sim.LastTick.Bid))) + " pips)";
                }
                else
                {
                    apInfoLbl.Text = "";
                }

                // Whether a label is shown depends on whether the order originally had an SL, not
                // on whether the line was moved.
                if (order.stopLoss > 0)
                {
                    slInfoLbl.Text = "SL:  " + Utils.PriceAsString(refSL) + "  (" + Utils.PointsToPipsString(Dist(refSL, refOrderPrice)) + " pips,  " + Utils.MoneyToStr(order.PointDistanceMoneyValue(Dist(refSL, refOrderPrice))) + " " + sim.settings.accountCurrency + ")";
                }
                else
                {
                    slInfoLbl.Text = "No SL";
                }

                if (order.takeProfit > 0)
                {
                    tpInfoLbl.Text = "TP:  " + Utils.PriceAsString(refTP) + "  (" + Utils.PointsToPipsString(Dist(refTP, refOrderPrice)) + " pips,  " + Utils.MoneyToStr(order.PointDistanceMoneyValue(Dist(refTP, refOrderPrice))) + " " + sim.settings.accountCurrency + ")";
                }
                else
                {
                    tpInfoLbl.Text = "No TP";
                }

                // Ratios need TP on the profitable side and SL on the losing side, which also
                // keeps both divisors non-zero. Example: long at 10000, TP 10050, SL 9980 gives
                // Dist +50 and -20, so reward-to-risk is 2.50 and risk-to-reward is 0.40.
                if (order.takeProfit > 0 && order.stopLoss > 0 && Dist(refTP, refOrderPrice) > 0 && Dist(refSL, refOrderPrice) < 0)
                {
                    rewardLbl.Text = ((double)Dist(refTP, refOrderPrice) / -Dist(refSL, refOrderPrice)).ToString("N2", Simulation.Instance.globalSettings.cultureInfo);
                    riskLbl.Text = ((double)-Dist(refSL, refOrderPrice) / Dist(refTP, refOrderPrice)).ToString("N2", Simulation.Instance.globalSettings.cultureInfo);
                }
                else
                {
                    riskLbl.Text = "";
                    rewardLbl.Text = "";
                }
            }
            catch (PendingTooCloseException)
            {
                ShowErrorInfo("Invalid entry price.");
            }
            catch (TpTooCloseException)
            {
                ShowErrorInfo("Invalid TP");
            }
            catch (SlTooCloseException)
            {
                ShowErrorInfo("Invalid SL");
            }
        }

        /// <summary>
        /// Signed distance in the order's favour, where positive means profit. Long uses ln - open
        /// (10050 against 10000 gives 50); short uses open - ln, so the same prices give -50.
        /// </summary>
        private int Dist(int ln, int open)
        {
            if (order.IsLong)
            {
                return ln - open;
            }
            else
            {
                return open - ln;
            }
        }

        /// <summary>
        /// Puts the message in the SL label and blanks all the others.
        /// </summary>
        private void ShowErrorInfo(string txt)
        {
            slInfoLbl.Text = txt;
            tpInfoLbl.Text = "";
            apInfoLbl.Text = "";
            riskLbl.Text = "";
            rewardLbl.Text = "";
        }

        private void ModifyWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainWin.UnregisterRefreshListener();
        }

        private void acceptBtn_Click(object sender, EventArgs e)
        {
            // On success the form closes; on any exception the message is shown and the window
            // stays open for another try. For market orders the entry line is not passed.
            try
            {
                if (order.IsMarket)
                {
                    Simulation.Instance.ModifyMarketOrder(order, slLine, tpLine);
                }
                else
                {
                    Simulation.Instance.ModifyPendingOrder(order, apLine, slLine, tpLine);
                }
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            Close();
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
            this.orderLbl = new System.Windows.Forms.Label();
            this.acceptBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.apInfoLbl = new System.Windows.Forms.Label();
            this.slInfoLbl = new System.Windows.Forms.Label();
            this.tpInfoLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.riskLbl = new System.Windows.Forms.Label();
            this.rewardLbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // orderLbl
            // 
            this.orderLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.orderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.orderLbl.Location = new System.Drawing.Point(15, 9);
            this.orderLbl.Name = "orderLbl";
            this.orderLbl.Size = new System.Drawing.Size(270, 23);
            this.orderLbl.TabIndex = 0;
            this.orderLbl.Text = "-";
            this.orderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.acceptBtn.Location = new System.Drawing.Point(32, 223);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(90, 25);
            this.acceptBtn.TabIndex = 0;
            this.acceptBtn.Text = "Accept";
            this.acceptBtn.UseVisualStyleBackColor = false;
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelBtn.ForeColor = System.Drawing.Color.Crimson;
            this.cancelBtn.Location = new System.Drawing.Point(180, 223);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(90, 25);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // apInfoLbl
            // 
            this.apInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.apInfoLbl.Location = new System.Drawing.Point(30, 63);
            this.apInfoLbl.Name = "apInfoLbl";
            this.apInfoLbl.Size = new System.Drawing.Size(233, 23);
            this.apInfoLbl.TabIndex = 4;
            this.apInfoLbl.Text = "-";
            this.apInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slInfoLbl
            // 
            this.slInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.slInfoLbl.Location = new System.Drawing.Point(30, 86);
            this.slInfoLbl.Name = "slInfoLbl";
            this.slInfoLbl.Size = new System.Drawing.Size(233, 23);
            this.slInfoLbl.TabIndex = 5;
            this.slInfoLbl.Text = "-";
            this.slInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpInfoLbl
            // 
            this.tpInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tpInfoLbl.Location = new System.Drawing.Point(30, 109);
            this.tpInfoLbl.Name = "tpInfoLbl";
            this.tpInfoLbl.Size = new System.Drawing.Size(233, 23);
            this.tpInfoLbl.TabIndex = 6;
            this.tpInfoLbl.Text = "-";
            this.tpInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(12, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(273, 23);
            this.label1.TabIndex = 7;
            this.label1.Text = "(Move lines on chart to modify this order)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // riskLbl
            // 
            this.riskLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.riskLbl.AutoSize = true;
            this.riskLbl.Location = new System.Drawing.Point(112, 167);
            this.riskLbl.Name = "riskLbl";
            this.riskLbl.Size = new System.Drawing.Size(10, 13);
            this.riskLbl.TabIndex = 23;
            this.riskLbl.Text = "-";
            this.riskLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rewardLbl
            // 
            this.rewardLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rewardLbl.AutoSize = true;
            this.rewardLbl.Location = new System.Drawing.Point(112, 144);
            this.rewardLbl.Name = "rewardLbl";
            this.rewardLbl.Size = new System.Drawing.Size(10, 13);
            this.rewardLbl.TabIndex = 22;
            this.rewardLbl.Text = "-";
            this.rewardLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.Location = new System.Drawing.Point(15, 167);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 18);
            this.label3.TabIndex = 21;
            this.label3.Text = "Risk-to-Reward:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Location = new System.Drawing.Point(15, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 18);
            this.label2.TabIndex = 20;
            this.label2.Text = "Reward-to-Risk:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ModifyWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(297, 256);
            this.Controls.Add(this.riskLbl);
            this.Controls.Add(this.rewardLbl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tpInfoLbl);
            this.Controls.Add(this.slInfoLbl);
            this.Controls.Add(this.apInfoLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.acceptBtn);
            this.Controls.Add(this.orderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify Order Visually";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ModifyWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
