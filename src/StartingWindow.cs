/*
 * Startup form that takes the user through license acceptance and login, then opens an
 * asynchronous server connection and keeps its three action buttons disabled until ServerConnected
 * reports success. The buttons then start a new simulation, load a saved one, or open the data
 * dialog. New and load each build a TickFileReader placed at the right point in the tick file and
 * hand it to a MainWindow, hiding this form. The static server is pinged by the timer while no
 * main window is showing, and it is told to quit, disconnected and disposed when the form closes.
 * A failed connection or a broken pipe closes any open child window and then this form.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Windows.Forms;

using Trading_Simulator.io;
using Trading_Simulator.model;
using Trading_Simulator.pipe;

namespace Trading_Simulator
{
	public class StartingWindow : MyFormBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button newSimBtn;
		private System.Windows.Forms.Button loadSimBtn;
		private System.Windows.Forms.Button dataCenterBtn;
		private System.Windows.Forms.Label statusLbl;
		/// <summary>
		/// Child windows are kept in fields so CloseOtherWindows can close whichever are still
		/// visible.
		/// </summary>
		private NewSimulationWindow newSimWin;
		private MainWindow mainWin;
		private DataWindow dataWin;
		/// <summary>
		/// Public and static, so it can be reached outside this form; it is created in
		/// StartingWindow_Load.
		/// </summary>
		public static MT4Server server;
		private System.Windows.Forms.OpenFileDialog loadSimDialog;
		/// <summary>
		/// Enabled only after a successful connection. No Interval is set, so the WinForms default
		/// of 100 ms applies.
		/// </summary>
		private Timer timer;
		private Label updateLbl1;
		private LinkLabel updateLbl2;
		private Label activationsLbl;
		/// <summary>
		/// Set when the license is declined or the login dialog reports Exited. The form still
		/// connects, then closes itself as soon as ServerConnected(true) arrives.
		/// </summary>
		private bool exitAfterConnecting;

		public StartingWindow()
		{
			InitializeComponent();

			if(SystemInformation.HighContrast)
			{
				// In high-contrast mode the open-file dialog falls back to the older dialog style.
				loadSimDialog.AutoUpgradeEnabled = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.newSimBtn = new System.Windows.Forms.Button();
			this.loadSimBtn = new System.Windows.Forms.Button();
			this.dataCenterBtn = new System.Windows.Forms.Button();
			this.statusLbl = new System.Windows.Forms.Label();
			this.loadSimDialog = new System.Windows.Forms.OpenFileDialog();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.updateLbl1 = new System.Windows.Forms.Label();
			this.updateLbl2 = new System.Windows.Forms.LinkLabel();
			this.activationsLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// newSimBtn
			// 
			this.newSimBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.newSimBtn.AutoEllipsis = true;
			this.newSimBtn.Location = new System.Drawing.Point(15, 81);
			this.newSimBtn.Margin = new System.Windows.Forms.Padding(5);
			this.newSimBtn.Name = "newSimBtn";
			this.newSimBtn.Size = new System.Drawing.Size(285, 35);
			this.newSimBtn.TabIndex = 1;
			this.newSimBtn.Text = "New simulation";
			this.newSimBtn.UseVisualStyleBackColor = true;
			this.newSimBtn.Click += new System.EventHandler(this.newSimBtn_Click);
			// 
			// loadSimBtn
			// 
			this.loadSimBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.loadSimBtn.AutoEllipsis = true;
			this.loadSimBtn.Location = new System.Drawing.Point(15, 126);
			this.loadSimBtn.Margin = new System.Windows.Forms.Padding(5);
			this.loadSimBtn.Name = "loadSimBtn";
			this.loadSimBtn.Size = new System.Drawing.Size(285, 35);
			this.loadSimBtn.TabIndex = 2;
			this.loadSimBtn.Text = "Load simulation";
			this.loadSimBtn.UseVisualStyleBackColor = true;
			this.loadSimBtn.Click += new System.EventHandler(this.loadSimBtn_Click);
			// 
			// dataCenterBtn
			// 
			this.dataCenterBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dataCenterBtn.AutoEllipsis = true;
			this.dataCenterBtn.Location = new System.Drawing.Point(15, 185);
			this.dataCenterBtn.Margin = new System.Windows.Forms.Padding(5);
			this.dataCenterBtn.Name = "dataCenterBtn";
			this.dataCenterBtn.Size = new System.Drawing.Size(285, 35);
			this.dataCenterBtn.TabIndex = 3;
			this.dataCenterBtn.Text = "Data Center";
			this.dataCenterBtn.UseVisualStyleBackColor = true;
			this.dataCenterBtn.Click += new System.EventHandler(this.dataCenterBtn_Click);
			// 
			// statusLbl
			// 
			this.statusLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.statusLbl.AutoEllipsis = true;
			this.statusLbl.ForeColor = System.Drawing.Color.DarkRed;
			this.statusLbl.Location = new System.Drawing.Point(14, 17);
			this.statusLbl.Margin = new System.Windows.Forms.Padding(5);
			this.statusLbl.Name = "statusLbl";
			this.statusLbl.Size = new System.Drawing.Size(286, 18);
			this.statusLbl.TabIndex = 0;
			this.statusLbl.Text = "Connecting to MT4...";
			this.statusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// loadSimDialog
			// 
			this.loadSimDialog.AddExtension = false;
			this.loadSimDialog.DefaultExt = "sim";
			this.loadSimDialog.Filter = "Simulation files|*.sim";
			this.loadSimDialog.Title = "Load simulation";
			// 
			// timer
			// 
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// updateLbl1
			// 
			this.updateLbl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.updateLbl1.AutoEllipsis = true;
			this.updateLbl1.ForeColor = System.Drawing.Color.Crimson;
			this.updateLbl1.Location = new System.Drawing.Point(14, 283);
			this.updateLbl1.Margin = new System.Windows.Forms.Padding(5);
			this.updateLbl1.Name = "updateLbl1";
			this.updateLbl1.Size = new System.Drawing.Size(285, 18);
			this.updateLbl1.TabIndex = 4;
			this.updateLbl1.Text = "New version is available!";
			this.updateLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// updateLbl2
			// 
			this.updateLbl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.updateLbl2.AutoEllipsis = true;
			this.updateLbl2.Location = new System.Drawing.Point(13, 306);
			this.updateLbl2.Margin = new System.Windows.Forms.Padding(5);
			this.updateLbl2.Name = "updateLbl2";
			this.updateLbl2.Size = new System.Drawing.Size(286, 18);
			this.updateLbl2.TabIndex = 5;
			this.updateLbl2.TabStop = true;
			this.updateLbl2.Text = "Check v.1.2";
			this.updateLbl2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.updateLbl2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updateLbl2_LinkClicked);
			// 
			// activationsLbl
			// 
			this.activationsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.activationsLbl.AutoEllipsis = true;
			this.activationsLbl.ForeColor = System.Drawing.Color.Black;
			this.activationsLbl.Location = new System.Drawing.Point(14, 45);
			this.activationsLbl.Margin = new System.Windows.Forms.Padding(5);
			this.activationsLbl.Name = "activationsLbl";
			this.activationsLbl.Size = new System.Drawing.Size(286, 18);
			this.activationsLbl.TabIndex = 6;
			this.activationsLbl.Text = "Used activations: 0 / 2";
			this.activationsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// StartingWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(312, 331);
			this.Controls.Add(this.activationsLbl);
			this.Controls.Add(this.updateLbl2);
			this.Controls.Add(this.statusLbl);
			this.Controls.Add(this.updateLbl1);
			this.Controls.Add(this.newSimBtn);
			this.Controls.Add(this.dataCenterBtn);
			this.Controls.Add(this.loadSimBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MaximizeBox = false;
			this.Name = "StartingWindow";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Forex Simulator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StartingWindow_FormClosing);
			this.Load += new System.EventHandler(this.StartingWindow_Load);
			this.ResumeLayout(false);
		}

		private void StartingWindow_Load(object sender, EventArgs e)
		{
			Utils.SetFormAboveMT4Window(this);

			GlobalSettings gv = Simulation.Instance.globalSettings;

			// The login dialog only appears once the license is accepted, so declining it skips
			// login and sets the exit flag.
			if(!gv.licenseAccepted)
			{
				LicenseDialog ld = new LicenseDialog();
				ld.ShowDialog(this);
				if(ld.Accepted)
				{
					gv.licenseAccepted = true;
					gv.SaveSettings();
				}
				else
				{
					exitAfterConnecting = true;
				}
			}

			if(gv.licenseAccepted)
			{
				LoginWindow lw = new LoginWindow();
				lw.ShowDialog(this);
				exitAfterConnecting = lw.Exited;
			}

			// The buttons stay disabled until ServerConnected(true) re-enables them.
			EnableButtons(false);
			// Every label is hidden first; the branches below re-show the ones that apply to the
			// mode.
			ShowLabels(false);

			statusLbl.Visible = true;
			statusLbl.Text = "Connecting to MT4...";

			if(gv.isDemo)
			{
				activationsLbl.Visible = false;
				updateLbl1.Visible = true;
				updateLbl1.Text = "Demo mode";
				updateLbl1.ForeColor = Color.Crimson;
				updateLbl2.Visible = false;
			}
			else
			{
				bool noUpdate = !gv.updateAvailable;
				activationsLbl.Visible = true;
				// With 1 of 2 activations used, this reads "Used activations: 1 / 2".
				activationsLbl.Text = "Used activations: "+gv.usedActivations+" / "+gv.activationsLimit;
				updateLbl1.Visible = true;
				updateLbl1.Text = noUpdate ? "Program is up to date." : "New version is available!";
				updateLbl1.ForeColor = noUpdate ? Color.Green : Color.Crimson;
				updateLbl2.Visible = !noUpdate;
				updateLbl2.Text = "Check what's new";
			}

			// Any exception while creating the server or starting the connect closes the form at
			// once.
			try
			{
				server = new MT4Server(this);
				server.SetDelegates(new ConnectedDelegate(this.ServerConnected), new PipeBrokenDelegate(this.PipeBroken));
				server.AsyncConnect();
			}
			catch (Exception ex)
			{
				Utils.AddLog(ex.ToString());
				CloseOtherWindows();

				MessageBox.Show(this, "Could not connect to Metatrader! \nSimulator will be closed now. \n\n"+ex.Message);
				Close();
			}
		}

		private void ShowLabels(bool show)
		{
			statusLbl.Visible = show;
			activationsLbl.Visible = show;
			updateLbl1.Visible = show;
			updateLbl2.Visible = show;
		}

		private void newSimBtn_Click(object sender, System.EventArgs e)
		{
			// If the server is not connected, the click does nothing.
			if(server != null && server.IsConnected())
			{
				newSimWin = new NewSimulationWindow();
				newSimWin.ShowDialog(this);

				if(newSimWin.StartClicked)
				{
					bool completed = false;

					Utils.PrepareTimeZoneShifts();

					if(Simulation.Instance.settings.isImportedFromMT4)
					{
						// The false argument here contrasts with true in loadSimBtn_Click.
						TickGenerationWindow twin = new TickGenerationWindow(false);
						twin.ShowDialog(this);
						completed = twin.Completed;
					}
					else
					{
						completed = true;
					}

					if(completed)
					{
						TickFileReader tfr = null;
						// The previous main window reference is dropped and memory is collected
						// before a new reader is opened.
						mainWin = null;
						GC.Collect();

						try
						{
							tfr = new TickFileReader(Simulation.Instance.settings.tickDataFile);
							tfr.Open();

							tfr.MoveToDayStart(Simulation.Instance.settings.startingDay);

							mainWin = new MainWindow(this, tfr, false);
							Simulation.Instance.mainWin = mainWin;

							// StartFeed returning false means the chosen range holds no ticks, so
							// the reader is closed and the window disposed.
							if(tfr.StartFeed())
							{
								this.Hide();
								mainWin.Show(this);
							}
							else
							{
								tfr.Close();
								mainWin.Dispose();
								Simulation.Instance.mainWin = mainWin = null;
								MessageBox.Show(this, "Selected time range appears to be empty. Cannot start the simulation.");
							}
						}
						catch(Exception ex)
						{
							// tfr is still null if the TickFileReader constructor threw.
							if(tfr != null)
							{
								tfr.Close();
							}

							Utils.AddLog(ex.ToString());
							MessageBox.Show(this, "Could not start the simulation! \n\n"+ex.Message);
						}
					}
				}
			}
		}

		private void loadSimBtn_Click(object sender, System.EventArgs e)
		{
			if(Simulation.Instance.globalSettings.isDemo)
			{
				MessageBox.Show(this, "Loading is not possible in demo version. \nPlease buy full version.");
				return;
			}

			if(server != null && server.IsConnected())
			{
				TickFileReader tfr = null;

				loadSimDialog.InitialDirectory = Simulation.Instance.globalSettings.dataFolder;
				DialogResult dr = loadSimDialog.ShowDialog(this);
				try
				{
					if(dr == DialogResult.OK)
					{
						mainWin = null;
						GC.Collect();

						Simulation s = Simulation.Instance;
						s.Load(loadSimDialog.FileName);

						// The saved tick path is rebased onto the current data folder, keeping
						// only its file name. For example, "D:\old\EURUSD.dat" with dataFolder
						// "C:\data" becomes "C:\data\EURUSD.dat".
						s.settings.tickDataFile = Path.Combine(s.globalSettings.dataFolder, Path.GetFileName(s.settings.tickDataFile));
						s.settings.saveLoadFileName = Path.GetFileName(loadSimDialog.FileName);

						Utils.PrepareTimeZoneShifts();
						bool completed = false;

						if(s.settings.isImportedFromMT4)
						{
							TickGenerationWindow twin = new TickGenerationWindow(true);
							twin.ShowDialog(this);
							completed = twin.Completed;
						}
						else
						{
							completed = true;
						}

						if(completed)
						{
							// This return is inside the try block, so no reader has been opened
							// yet.
							if(!File.Exists(s.settings.tickDataFile))
							{
								MessageBox.Show(this, "Coulnd not open required "+s.settings.symbol+" data file: \n"+s.settings.tickDataFile);
								return;
							}

							tfr = new TickFileReader(s.settings.tickDataFile);
							tfr.Open();

							// The reader must land on the exact saved last tick, including its
							// index within that second. If it cannot, nothing is shown.
							if(!tfr.MoveToExactTime(s.LastTick.Time, s.LastTick.TickInSecond))
							{
								tfr.Close();
								MessageBox.Show(this, "Data file does not contain required time range! \nUnable to load "+s.settings.symbol+" simulation saved on "+Utils.FromUnixTime(s.LastTick.Time).ToString("dd/MM/yyyy", s.globalSettings.cultureInfo));
							}
							else
							{
								// Unlike the new-simulation path, this form is hidden before the
								// main window is built.
								this.Hide();
								mainWin = new MainWindow(this, tfr, true);
								Simulation.Instance.mainWin = mainWin;

								mainWin.Show(this);
							}
						}
					}
				}
				catch(Exception ex)
				{
					if(tfr != null)
					{
						tfr.Close();
					}

					Utils.AddLog(ex.ToString());
					MessageBox.Show(this, "Could not load the simulation! \n\n"+ex.Message);
				}
			}
		}

		private void dataCenterBtn_Click(object sender, EventArgs e)
		{
			if(server != null && server.IsConnected())
			{
				dataWin = new DataWindow();
				dataWin.ShowDialog(this);
				// The dialog is modal, so once it returns the reference is cleared and
				// CloseOtherWindows skips it.
				dataWin = null;
			}
		}

		private void CloseOtherWindows()
		{
			if(mainWin != null && mainWin.Visible)
			{
				mainWin.Close();
			}
			if(dataWin  != null && dataWin.Visible)
			{
				dataWin.Close();
			}
			if(newSimWin != null && newSimWin.Visible)
			{
				newSimWin.Close();
			}
		}

		private void EnableButtons(bool enabled)
		{
			dataCenterBtn.Enabled = enabled;
			loadSimBtn.Enabled = enabled;
			newSimBtn.Enabled = enabled;
		}

		/// <summary>
		/// Registered through SetDelegates as the connection callback. The connected flag is false
		/// when the asynchronous connect failed.
		/// </summary>
		public void ServerConnected(bool connected)
		{
			if(connected)
			{
				if(exitAfterConnecting)
				{
					CloseOtherWindows();
					this.Close();
					return;
				}

				EnableButtons(true);
				
				statusLbl.Text = (Simulation.Instance.globalSettings.isDemo ? "Connected to account #" : "Activated on account #")+Simulation.Instance.globalSettings.accountNumber;
				statusLbl.ForeColor = Color.Green;

				timer.Enabled = true;
			}
			else
			{
				CloseOtherWindows();

				MessageBox.Show(this, "Could not connect to Metatrader! \nSimulator will be closed now.");
				this.Close();
			}
		}

		/// <summary>
		/// Registered through SetDelegates and called when the pipe to the server breaks.
		/// </summary>
		public void PipeBroken()
		{
			CloseOtherWindows();

			MessageBox.Show(this, "Lost connection with Metatrader! \nSimulator will be closed now.");
			this.Close();
		}

		private void StartingWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(server != null)
			{
				// The quit message and disconnect are sent only while connected, but the server is
				// disposed whenever it exists.
				if(server.IsConnected())
				{
					server.Send(new QuitMessage(true));
					server.Disconnect();
				}

				server.Dispose();
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// Pings are sent only while no main window exists or it is hidden.
			if(mainWin == null || !mainWin.Visible)
			{
				if(server.IsConnected())
				{
					server.Send(new PingMessage());
				}
			}
		}

		private void updateLbl2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens the release-notes page in the default browser.
			System.Diagnostics.Process.Start("http://vendor.example/software/forex-simulator-whats-new.php");
		}
	}
}
