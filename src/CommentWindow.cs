/*
 * Dialog for editing either an order's comment or a standalone comment string. In order mode,
 * Accept trims the text, checks it, writes it to the order and records a change action in the
 * simulation. In string mode, Accept only stores the text, which the caller reads through Comment
 * after the dialog closes. Rejected text shows the error message and keeps the dialog open.
 */
namespace Trading_Simulator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	using model;
	using userActions;

	public class CommentWindow : MyFormBase {
		Order order;
		string comment = "";

		private IContainer components;
		private Button acceptBtn;
		private Label label1;
		private TextBox commentBox;
		private Label orderLbl;

		public CommentWindow(Order ord) {
			order = ord;

			InitializeComponent();

			orderLbl.Text = "Order: #" + ord.ticket + " " + ord.TypeStr + " " + ord.LotsStr + " lots";

			// A null order comment is shown as an empty box.
			commentBox.Text = ord.comment == null ? "" : ord.comment;
		}
		public CommentWindow(string comm) {
			comment = comm;
			order = null;

			InitializeComponent();

			orderLbl.Text = "";
			commentBox.Text = comm;
		}

		/// <summary>
		/// In order mode this stays empty; the edited text goes to the order instead.
		/// </summary>
		public String Comment {
			get { return comment;  }
		}

		void acceptBtn_Click(object sender, EventArgs e) {
			String comm = commentBox.Text.Trim();

			String err = "";
			if (!Order.IsCommentAccepted(comm, ref err)) {
				MessageBox.Show(err);
				return;
			}

			if (order != null) {
				order.comment = comm;

				Simulation sim = Simulation.Instance;
				UserAction act = new ChangeCommentAction(sim.LastTick, order.ticket, order.comment);
				sim.AddUserAction(act);
			} else {
				this.comment = comm;
			}

			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.acceptBtn = new Button();
			this.label1 = new Label();
			this.commentBox = new TextBox();
			this.orderLbl = new Label();
			this.SuspendLayout();
			// acceptBtn
			this.acceptBtn.Anchor = AnchorStyles.Bottom;
			this.acceptBtn.ForeColor = Color.DarkGreen;
			this.acceptBtn.Location = new Point(222, 84);
			this.acceptBtn.Name = "acceptBtn";
			this.acceptBtn.Size = new Size(105, 25);
			this.acceptBtn.TabIndex = 1;
			this.acceptBtn.Text = "Accept";
			this.acceptBtn.UseVisualStyleBackColor = false;
			this.acceptBtn.Click += new EventHandler(this.acceptBtn_Click);
			// label1
			this.label1.Anchor = AnchorStyles.Top;
			this.label1.Location = new Point(16, 39);
			this.label1.Name = "label1";
			this.label1.Size = new Size(66, 18);
			this.label1.TabIndex = 4;
			this.label1.Text = "Comment:";
			this.label1.TextAlign = ContentAlignment.MiddleRight;
			// commentBox
			this.commentBox.Anchor = AnchorStyles.Top;
			this.commentBox.Location = new Point(88, 39);
			this.commentBox.MaxLength = 500;
			this.commentBox.Name = "commentBox";
			this.commentBox.Size = new Size(446, 20);
			this.commentBox.TabIndex = 0;
			this.commentBox.WordWrap = false;
			// orderLbl
			this.orderLbl.Anchor = AnchorStyles.Top;
			this.orderLbl.ForeColor = Color.DarkGreen;
			this.orderLbl.Location = new Point(122, 9);
			this.orderLbl.Name = "orderLbl";
			this.orderLbl.Size = new Size(309, 18);
			this.orderLbl.TabIndex = 5;
			this.orderLbl.Text = "---";
			this.orderLbl.TextAlign = ContentAlignment.MiddleCenter;
			// CommentWindow
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(550, 121);
			this.Controls.Add(this.orderLbl);
			this.Controls.Add(this.commentBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.acceptBtn);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommentWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Comment";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
