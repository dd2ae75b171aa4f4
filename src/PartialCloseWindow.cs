/*
 * Order lots are stored in hundredths, so the box range runs from 0.01 to the order's full size in
 * lots. Close converts the chosen amount back to hundredths and passes it to the simulation. For
 * example, an order with 150 allows at most 1.50, and choosing 0.25 closes 25.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	using model;

	/// <summary>
	/// Closes part of a market order: from 0.01 lots up to all of it.
	/// </summary>
	public class PartialCloseWindow : MyFormBase {
		Order order;

		private IContainer components;
		private Label orderLbl;
		private Label label1;
		private NumericUpDown lotsBox;
		private Button closeBtn;

		public PartialCloseWindow(Order ord) {
			order = ord;

			InitializeComponent();

			orderLbl.Text = "Order: #" + ord.ticket + " " + ord.TypeStr + " " + ord.LotsStr + " lots";
			lotsBox.Maximum = ord.lots / 100m;
			// Starts at the smallest close, 0.01 lots.
			lotsBox.Value = lotsBox.Minimum;
		}

		void closeBtn_Click(object sender, EventArgs e) {
			// Multiplies by 100 back into hundredths. For example, 0.25 becomes 25.
			Simulation.Instance.ClosePartiallyMarketOrder(order, (int)(lotsBox.Value * 100), OperationType.PARTIAL_CLOSE);
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.orderLbl = new Label();
			this.label1 = new Label();
			this.lotsBox = new NumericUpDown();
			this.closeBtn = new Button();
			((ISupportInitialize)(this.lotsBox)).BeginInit();
			this.SuspendLayout();
			// orderLbl
			this.orderLbl.ForeColor = Color.DarkGreen;
			this.orderLbl.Location = new Point(12, 9);
			this.orderLbl.Name = "orderLbl";
			this.orderLbl.Size = new Size(276, 18);
			this.orderLbl.Text = "---";
			this.orderLbl.TextAlign = ContentAlignment.MiddleCenter;
			// label1
			this.label1.Location = new Point(12, 39);
			this.label1.Name = "label1";
			this.label1.Size = new Size(130, 18);
			this.label1.Text = "Lots to close:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// lotsBox
			this.lotsBox.DecimalPlaces = 2;
			this.lotsBox.Increment = 0.01m;
			this.lotsBox.Location = new Point(148, 39);
			this.lotsBox.Minimum = 0.01m;
			this.lotsBox.Name = "lotsBox";
			this.lotsBox.Size = new Size(80, 20);
			this.lotsBox.TabIndex = 0;
			// closeBtn
			this.closeBtn.Anchor = AnchorStyles.Bottom;
			this.closeBtn.ForeColor = Color.Crimson;
			this.closeBtn.Location = new Point(98, 74);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new Size(105, 25);
			this.closeBtn.TabIndex = 1;
			this.closeBtn.Text = "Close";
			this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
			// PartialCloseWindow
			this.AcceptButton = this.closeBtn;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(300, 111);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.lotsBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.orderLbl);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PartialCloseWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Partial close";
			((ISupportInitialize)(this.lotsBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
