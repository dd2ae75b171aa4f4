/*
 * Lets the user set up a market or pending order by dragging entry, SL and TP lines on the main
 * chart, then places it through the shared Simulation. The constructor stores the order type and
 * sizing mode, computes default line prices from the last tick and the default pip distances, and
 * registers a refresh listener with MainWindow so that chart line moves arrive in LinesMoved. Each
 * line move or checkbox change recomputes the lot size, validates the lines through the
 * simulation's check methods and refreshes the info labels. Accept opens or places the order and
 * exposes it through NewOrder, and closing the form unregisters the listener.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Trading_Simulator.exception;
using Trading_Simulator.model;
using Trading_Simulator.pipe;

namespace Trading_Simulator
{    
    public class VisualOrderWindow : MyFormBase
    {
        /// <summary>
        /// Static, so the SL/TP checkbox state from the last accepted order carries over to the
        /// next window; only acceptBtn_Click writes them back.
        /// </summary>
        public static Boolean DEFAULT_SL_CHECKED = true;
        public static Boolean DEFAULT_TP_CHECKED = true;

        /// <summary>
        /// Market types (BUY, SELL) fill at the current Ask or Bid; the other four types are
        /// pending orders that need an entry line.
        /// </summary>
        private OrderType orderType;
        private TRADE_SIZE_MODE sizeMode;
        /// <summary>
        /// Read according to sizeMode: lots for FIXED_LOTS (scaled by 100 into internal lot units),
        /// percent of balance for PERCENT_RISK, an amount of account money for MONEY_RISK.
        /// </summary>
        private decimal sizeValue;

        private Simulation sim;
        private MainWindow mainWin;

        // position of lines on chart
        private int apLine;
        /// <summary>
        /// Line prices are integer points, in the same units as the tick Ask and Bid.
        /// </summary>
        private int slLine;
        private int tpLine;

        /// <summary>
        /// Stays null unless acceptBtn_Click succeeds; cancel also sets it back to null.
        /// </summary>
        private Order newOrder = null;

        /// <summary>
        /// Created once in the constructor, reused on every link click and disposed in FormClosing.
        /// </summary>
        private DefaultSlTpWindow changeDefaultsWin;

        private System.ComponentModel.IContainer components = null;
        private Label tpInfoLbl;
        private Label slInfoLbl;
        private Label apInfoLbl;
        private Button cancelBtn;
        private Button acceptBtn;
        private Label orderLbl;
        private CheckBox slBox;
        private CheckBox tpBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label rewardLbl;
        private Label riskLbl;
        private LinkLabel changeDefaultsLink;

        /// <summary>
        /// InitializeComponent must run before Initialize, because Initialize writes to the
        /// controls and reads sim.LastTick and the settings.
        /// </summary>
        public VisualOrderWindow(MainWindow main, OrderType ordType, TRADE_SIZE_MODE szMode, decimal szValue)
        {
            this.mainWin = main;
            this.orderType = ordType;
            this.sizeMode = szMode;
            this.sizeValue = szValue;
            this.sim = Simulation.Instance;
            this.changeDefaultsWin = new DefaultSlTpWindow();

            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Also re-run after the defaults are saved, which resets all three lines to their default
        /// prices and discards the user's moves.
        /// </summary>
        private void Initialize()
        {
            apLine = DefaultApPrice();
            slLine = DefaultSlPrice();
            tpLine = DefaultTpPrice();

            this.Text = "Visual " + Order.TypeToString(orderType);
            switch (sizeMode)
            {
                case TRADE_SIZE_MODE.FIXED_LOTS:
                    // Example: sizeValue 0.5 becomes LotsToStr(50).
                    orderLbl.Text = "Size: " + Utils.LotsToStr((int)(100 * sizeValue)) + " lots";
                    break;
                case TRADE_SIZE_MODE.PERCENT_RISK:
                    // Example: balance 10000 and sizeValue 2 give 200.00 at risk.
                    double riskedMoney = Math.Round(sim.account.balance * (double)sizeValue * 0.01, 2);
                    orderLbl.Text = "Max. Risk: " + Utils.MoneyToStr((double)sizeValue) + "% (" + Utils.MoneyToStr(riskedMoney) + " " + sim.settings.accountCurrency + ")";
                    break;
                case TRADE_SIZE_MODE.MONEY_RISK:
                    orderLbl.Text = "Max. Risk: " + Utils.MoneyToStr((double)sizeValue) + " " + sim.settings.accountCurrency;
                    break;
            }
            
            // disable SL and TP if not needed
            // in addition, change default values from previous model settings
            slBox.Checked = DEFAULT_SL_CHECKED;
            // Changing Checked raises CheckedChanged, whose handlers re-register the listener and
            // refresh the labels.
            tpBox.Checked = DEFAULT_TP_CHECKED;

            // cannot accept until lines manually changed once
            acceptBtn.Enabled = false;

            // focus on accept button (i.e. allow accepting order with Enter-key)
            this.ActiveControl = acceptBtn;

            // Risk-based sizing divides the money at risk by the SL distance, so the SL is forced
            // on and cannot be unchecked.
            if(sizeMode == TRADE_SIZE_MODE.MONEY_RISK || sizeMode == TRADE_SIZE_MODE.PERCENT_RISK) {
                slBox.Enabled = false;
                slBox.Checked = true;
            }

            // do the inital updates
            RegisterListener();
            UpdateLabels();
        }
        
        public Order NewOrder
        {
            get { return newOrder; }
        }

        private void RegisterListener()
        {
            // A hidden SL or TP line is drawn only while its box is checked; the entry line is
            // hidden for market orders because they fill at the current price. The current line
            // prices are passed so the chart draws them where they already are.
            mainWin.RegisterRefreshListener(new RefreshListener(new VisualLinesPositionsDelegate(LinesMoved), slBox.Checked ? VISUAL_MODE.LINE : VISUAL_MODE.HIDDEN, tpBox.Checked ? VISUAL_MODE.LINE : VISUAL_MODE.HIDDEN, IsMarket() ? VISUAL_MODE.HIDDEN : VISUAL_MODE.LINE, slLine, tpLine, apLine));
        }

        private void UnregisterListener()
        {
            mainWin.UnregisterRefreshListener();
        }

        /// <summary>
        /// Pending entries are offset from the market by the default pip distance converted to
        /// points. Example: Ask 11000, pipSize 10 and 20 pips give BUYLIMIT 10800 and BUYSTOP
        /// 11200; limits sit on the better side of the price and stops on the worse side.
        /// </summary>
        private int DefaultApPrice()
        {
            //we use pips for computing default pending distance
            int pipSize = sim.settings.pipSizePts;
            
            //default distance is set by user
            int pendingDist = DefaultSlTpWindow.DEFAULT_PENDING_DIST_PIPS;
            switch (orderType)
            {
                case OrderType.BUY:
                    return sim.LastTick.Ask;
                case OrderType.SELL:
                    return sim.LastTick.Bid;
                case OrderType.BUYLIMIT:
                    return sim.LastTick.Ask - pendingDist * pipSize;
                case OrderType.BUYSTOP:
                    return sim.LastTick.Ask + pendingDist * pipSize;
                case OrderType.SELLLIMIT:
                    return sim.LastTick.Bid + pendingDist * pipSize;
                case OrderType.SELLSTOP:
                    return sim.LastTick.Bid - pendingDist * pipSize;
            }
            // Fallback for any type not covered above.
            return sim.LastTick.Bid;
        }

        private int DefaultSlPrice()
        {
            // The SL sits on the losing side: below the entry for longs, above it for shorts.
            // Example: entry 11000, 30 pips, pipSize 10 give 10700 for a long.
            return DefaultApPrice() + (IsLong() ? -1 : 1) * DefaultSlTpWindow.DEFAULT_SL_TP_DIST_PIPS * sim.settings.pipSizePts;
        }

        private int DefaultTpPrice()
        {
            // Mirror of DefaultSlPrice: above the entry for longs, below it for shorts.
            return DefaultApPrice() + (IsLong() ? 1 : -1) * DefaultSlTpWindow.DEFAULT_SL_TP_DIST_PIPS * sim.settings.pipSizePts;
        }

        private void acceptBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // undefined SL or TP indicated by 0
                int sl = slBox.Checked ? slLine : 0;
                // A value of 0 tells the simulation there is no SL or TP.
                int tp = tpBox.Checked ? tpLine : 0;

                int lots;
                if(IsMarket())
                {
                    // Market orders are sized against the live Ask or Bid rather than apLine,
                    // since that is where they fill.
                    lots = GetLots(slLine, (orderType == OrderType.BUY) ? sim.LastTick.Ask : sim.LastTick.Bid);
                    newOrder = sim.OpenMarketOrder(orderType, lots, sl, tp);
                } 
                else
                {
                    lots = GetLots(slLine, apLine);
                    newOrder = sim.PlacePendingOrder(orderType, apLine, lots, sl, tp);
                }

                // The checkbox defaults are stored only after a successful placement; a thrown
                // exception skips this and keeps the form open.
                DEFAULT_SL_CHECKED = slBox.Checked;
                DEFAULT_TP_CHECKED = tpBox.Checked;
                Close();
            }
            catch (Exception exc)
            {
                // Any error from the simulation is shown, and the window stays open so the lines
                // can be adjusted.
                MessageBox.Show(exc.Message);
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Lets the caller read NewOrder as null after a cancel.
            this.newOrder = null;
            this.Close();
        }

        private void slBox_CheckedChanged(object sender, EventArgs e)
        {
            RegisterListener();
            UpdateLabels();
        }

        private void tpBox_CheckedChanged(object sender, EventArgs e)
        {
            RegisterListener();
            UpdateLabels();
        }
        
        /// <summary>
        /// Callback from the chart listener; the first call enables Accept. SL and TP are taken
        /// only while their box is checked, so a hidden line keeps its last value.
        /// </summary>
        public void LinesMoved(int ap, int sl, int tp)
        {
            acceptBtn.Enabled = true;

            apLine = ap;
            if (slBox.Checked) slLine = sl;
            if (tpBox.Checked) tpLine = tp;

            UpdateLabels();
        }

        /// <summary>
        /// Computes the lot size, rejects sizes of zero or less, then validates through CheckMarket
        /// or CheckPending, which signal invalid lines with exceptions, and only then fills the
        /// labels.
        /// </summary>
        private void UpdateLabels()
        {
            int ap = apLine;
            int sl = slBox.Checked ? slLine : 0;
            int tp = tpBox.Checked ? tpLine : 0;

            if (IsMarket())
            { 
                // Market orders always measure from the live price, not from apLine.
                ap = (orderType == OrderType.BUY) ? sim.LastTick.Ask : sim.LastTick.Bid;
            }                

            int lots = GetLots(sl, ap);

            // Example: a small risk amount with a far SL can round down to 0 lots.
            if (lots <= 0)
            {
                ShowErrorInfo("Risk too low or SL too far.");
                return;
            }

            try
            {
                if (IsMarket())
                {
                    sim.CheckMarket(orderType, sl, tp);
                }
                else
                {
                    sim.CheckPending(orderType, ap, sl, tp);
                }

                // entry price info for pending orders only, since market does not have entry line
                if (!IsMarket())
                {
                    // Also shows how far the entry is from the current market price, in pips.
                    apInfoLbl.Text = "Entry:      " + Utils.PriceAsString(ap) + "  (" + Utils.PointsToPipsString(Math.Abs(ap - (IsLong() ? sim.LastTick.Ask : sim.LastTick.Bid))) + " pips)";
                }
                else
                {
                    apInfoLbl.Text = "";
                }

                // labels for other numbers    
                if (slBox.Checked)
                {
                    // Dist is signed in the profit direction, so an SL on the losing side shows a
                    // negative pip count and a negative money value.
                    slInfoLbl.Text = Utils.PriceAsString(sl) + "  (" + Utils.PointsToPipsString(Dist(sl, ap)) + " pips,  " + Utils.MoneyToStr(PointDistanceMoneyValueForSlTp(Dist(sl, ap), lots)) + " " + sim.settings.accountCurrency + ")";
                }
                else
                {
                    slInfoLbl.Text = "";
                }

                if (tpBox.Checked)
                {
                    tpInfoLbl.Text = Utils.PriceAsString(tp) + "  (" + Utils.PointsToPipsString(Dist(tp, ap)) + " pips,  " + Utils.MoneyToStr(PointDistanceMoneyValueForSlTp(Dist(tp, ap), lots)) + " " + sim.settings.accountCurrency + ")";
                }
                else
                {
                    tpInfoLbl.Text = "";
                }

                // Ratios are shown only when the TP lies in the profit direction and the SL in the
                // loss direction, which also rules out division by zero. Example: a long with ap
                // 11000, sl 10700 and tp 11600 gives 600 / 300 = 2.00 reward-to-risk and 0.50
                // risk-to-reward.
                if (slBox.Checked && tpBox.Checked && Dist(tp, ap) > 0 && Dist(sl, ap) < 0)
                {
                    rewardLbl.Text = ((double)Dist(tp, ap) / -Dist(sl, ap)).ToString("N2", Simulation.Instance.globalSettings.cultureInfo);
                    riskLbl.Text = ((double)-Dist(sl, ap) / Dist(tp, ap)).ToString("N2", Simulation.Instance.globalSettings.cultureInfo);
                }
                else
                {
                    riskLbl.Text = "";
                    rewardLbl.Text = "";
                }
            }
            catch (PendingTooCloseException)
            {
                // Only these three validation exceptions are mapped to messages; any other
                // exception propagates out of UpdateLabels.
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
        /// Lots are in hundredths, hence the 0.01 factor. Example: 50 lots, a PointValue of 1 and
        /// 300 points give 150.00.
        /// </summary>
        private double PointDistanceMoneyValueForSlTp(int points, int lots)
        {
            return Math.Round(lots * 0.01 * sim.account.PointValue() * points, 2);
        }

        /// <summary>
        /// Signed distance of a line from the entry: positive when the line is in profit for the
        /// order's direction.
        /// </summary>
        private int Dist(int ln, int open)
        {
            if (IsLong())
            {
                return ln - open;
            }
            else
            {
                return open - ln;
            }
        }

        /// <summary>
        /// Clears the other labels so that stale figures are not shown next to the error, which
        /// goes in the entry label.
        /// </summary>
        private void ShowErrorInfo(string txt)
        {
            slInfoLbl.Text = "";
            tpInfoLbl.Text = "";
            riskLbl.Text = "";
            rewardLbl.Text = "";
            apInfoLbl.Text = txt;
        }

        private void VisualOrderWindow_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Stops the chart from sending line moves to a closed form.
            UnregisterListener();
            changeDefaultsWin.Dispose();
        }

        private Boolean IsMarket()
        {
            return orderType == OrderType.BUY || orderType == OrderType.SELL;
        }

        private void changeDefaultsLink_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {            
            UnregisterListener(); // prevent model chart from drawing additional lines
            // Shown modally, so the listener stays unregistered until the dialog closes.
            changeDefaultsWin.ShowDialog(this);
            if (changeDefaultsWin.WasSaved) Initialize(); // re-initialize with new defaults
            RegisterListener();
        }

        private Boolean IsLong()
        {
            return orderType == OrderType.BUY || orderType == OrderType.BUYLIMIT || orderType == OrderType.BUYSTOP;
        }

        /// <summary>
        /// Returns lots in hundredths. Fixed mode truncates, so 0.255 becomes 25; the risk modes
        /// pass the SL distance in points to the account's lot calculation.
        /// </summary>
        private int GetLots(int slPrice, int basePrice) //basePrice = entryPrice|market price
        {
            switch (sizeMode) {
                case TRADE_SIZE_MODE.FIXED_LOTS:
                    return (int)(sizeValue * 100);
                case TRADE_SIZE_MODE.PERCENT_RISK:
                    double riskedMoney = Math.Round(sim.account.balance * (double)sizeValue * 0.01, 2);
                    return sim.account.CalcLotsForRiskedMoney(Math.Abs(slPrice - basePrice), riskedMoney);
                case TRADE_SIZE_MODE.MONEY_RISK:
                    return sim.account.CalcLotsForRiskedMoney(Math.Abs(slPrice - basePrice), (double)sizeValue); // basePrice - orderPrice, market price - marketPrice
                // An unknown mode yields 0 lots, which UpdateLabels reports as an error.
                default: return 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this wires the click, checkbox and closing handlers that drive the
        /// whole window.
        /// </summary>
        private void InitializeComponent()
        {
            this.changeDefaultsLink = new System.Windows.Forms.LinkLabel();
            this.riskLbl = new System.Windows.Forms.Label();
            this.rewardLbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tpBox = new System.Windows.Forms.CheckBox();
            this.slBox = new System.Windows.Forms.CheckBox();
            this.tpInfoLbl = new System.Windows.Forms.Label();
            this.slInfoLbl = new System.Windows.Forms.Label();
            this.apInfoLbl = new System.Windows.Forms.Label();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.acceptBtn = new System.Windows.Forms.Button();
            this.orderLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // changeDefaultsLink
            // 
            this.changeDefaultsLink.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.changeDefaultsLink.AutoSize = true;
            this.changeDefaultsLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.changeDefaultsLink.Location = new System.Drawing.Point(21, 160);
            this.changeDefaultsLink.Name = "changeDefaultsLink";
            this.changeDefaultsLink.Size = new System.Drawing.Size(126, 13);
            this.changeDefaultsLink.TabIndex = 20;
            this.changeDefaultsLink.TabStop = true;
            this.changeDefaultsLink.Text = "change default distances";
            this.changeDefaultsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.changeDefaultsLink_LinkClicked);
            // 
            // riskLbl
            // 
            this.riskLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.riskLbl.AutoSize = true;
            this.riskLbl.Location = new System.Drawing.Point(110, 217);
            this.riskLbl.Name = "riskLbl";
            this.riskLbl.Size = new System.Drawing.Size(10, 13);
            this.riskLbl.TabIndex = 19;
            this.riskLbl.Text = "-";
            this.riskLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rewardLbl
            // 
            this.rewardLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rewardLbl.AutoSize = true;
            this.rewardLbl.Location = new System.Drawing.Point(110, 194);
            this.rewardLbl.Name = "rewardLbl";
            this.rewardLbl.Size = new System.Drawing.Size(10, 13);
            this.rewardLbl.TabIndex = 18;
            this.rewardLbl.Text = "-";
            this.rewardLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.Location = new System.Drawing.Point(7, 217);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 18);
            this.label3.TabIndex = 17;
            this.label3.Text = "Risk-to-Reward:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.Location = new System.Drawing.Point(7, 194);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 18);
            this.label2.TabIndex = 16;
            this.label2.Text = "Reward-to-Risk:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.Location = new System.Drawing.Point(21, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(295, 23);
            this.label1.TabIndex = 15;
            this.label1.Text = "(Move lines on chart to set this order)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tpBox
            // 
            this.tpBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tpBox.AutoSize = true;
            this.tpBox.Location = new System.Drawing.Point(24, 128);
            this.tpBox.Name = "tpBox";
            this.tpBox.Size = new System.Drawing.Size(43, 17);
            this.tpBox.TabIndex = 1;
            this.tpBox.Text = "TP:";
            this.tpBox.UseVisualStyleBackColor = true;
            this.tpBox.CheckedChanged += new System.EventHandler(this.tpBox_CheckedChanged);
            // 
            // slBox
            // 
            this.slBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.slBox.AutoSize = true;
            this.slBox.Location = new System.Drawing.Point(24, 101);
            this.slBox.Name = "slBox";
            this.slBox.Size = new System.Drawing.Size(42, 17);
            this.slBox.TabIndex = 0;
            this.slBox.Text = "SL:";
            this.slBox.UseVisualStyleBackColor = true;
            this.slBox.CheckedChanged += new System.EventHandler(this.slBox_CheckedChanged);
            // 
            // tpInfoLbl
            // 
            this.tpInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.tpInfoLbl.AutoSize = true;
            this.tpInfoLbl.Location = new System.Drawing.Point(72, 129);
            this.tpInfoLbl.Name = "tpInfoLbl";
            this.tpInfoLbl.Size = new System.Drawing.Size(10, 13);
            this.tpInfoLbl.TabIndex = 12;
            this.tpInfoLbl.Text = "-";
            this.tpInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slInfoLbl
            // 
            this.slInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.slInfoLbl.AutoSize = true;
            this.slInfoLbl.Location = new System.Drawing.Point(72, 102);
            this.slInfoLbl.Name = "slInfoLbl";
            this.slInfoLbl.Size = new System.Drawing.Size(10, 13);
            this.slInfoLbl.TabIndex = 11;
            this.slInfoLbl.Text = "-";
            this.slInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // apInfoLbl
            // 
            this.apInfoLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.apInfoLbl.Location = new System.Drawing.Point(21, 68);
            this.apInfoLbl.Name = "apInfoLbl";
            this.apInfoLbl.Size = new System.Drawing.Size(301, 23);
            this.apInfoLbl.TabIndex = 10;
            this.apInfoLbl.Text = "-";
            this.apInfoLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cancelBtn.ForeColor = System.Drawing.Color.Crimson;
            this.cancelBtn.Location = new System.Drawing.Point(226, 268);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(90, 25);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // acceptBtn
            // 
            this.acceptBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.acceptBtn.ForeColor = System.Drawing.Color.DarkGreen;
            this.acceptBtn.Location = new System.Drawing.Point(24, 268);
            this.acceptBtn.Name = "acceptBtn";
            this.acceptBtn.Size = new System.Drawing.Size(90, 25);
            this.acceptBtn.TabIndex = 3;
            this.acceptBtn.Text = "Accept";
            this.acceptBtn.UseVisualStyleBackColor = false;
            this.acceptBtn.Click += new System.EventHandler(this.acceptBtn_Click);
            // 
            // orderLbl
            // 
            this.orderLbl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.orderLbl.ForeColor = System.Drawing.Color.DarkGreen;
            this.orderLbl.Location = new System.Drawing.Point(18, 9);
            this.orderLbl.Name = "orderLbl";
            this.orderLbl.Size = new System.Drawing.Size(304, 23);
            this.orderLbl.TabIndex = 7;
            this.orderLbl.Text = "-";
            this.orderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // VisualOrderWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(334, 305);
            this.Controls.Add(this.changeDefaultsLink);
            this.Controls.Add(this.riskLbl);
            this.Controls.Add(this.rewardLbl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tpBox);
            this.Controls.Add(this.slBox);
            this.Controls.Add(this.tpInfoLbl);
            this.Controls.Add(this.slInfoLbl);
            this.Controls.Add(this.apInfoLbl);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.acceptBtn);
            this.Controls.Add(this.orderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VisualOrderWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Visual Order";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualOrderWindow_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
