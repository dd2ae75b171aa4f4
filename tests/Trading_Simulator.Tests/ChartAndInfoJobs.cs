using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Jobs G33 and H34-H38: charts, calendar, sessions, settings, report and quit. The ticks run
    /// from 00:00 to 02:00 GMT on Saturday 8 January 2022.
    /// </summary>
    public class ChartAndInfoJobs : IDisposable
    {
        const int DAY = 19000;
        readonly Mt4 mt4 = new Mt4();
        readonly Simulation sim = Simulation.Instance;

        public ChartAndInfoJobs()
        {
            mt4.WriteTicks("EURUSD", DAY, 2);
        }

        public void Dispose()
        {
            mt4.Dispose();
        }

        [Fact]
        public void Job33_AddOpenAndRemoveAChart()
        {
            string hst = Path.Combine(mt4.HistoryFolder, "!STD_EURUSD1.hst");
            mt4.StartSimulation(charts: w =>
            {
                UI.Click(w, "addBtn_Click");
                Assert.True(File.Exists(hst));
                mt4.WaitFor("CHART REGISTER id=" + sim.charts.Single().Id + " !STD_EURUSD !STD period=1 \"Standard chart - M1\"");
                var opened = new string[1];
                UI.Expect<OpenChartWindow>(o =>
                {
                    opened[0] = UI.Get<Label>(o, "textLbl").Text;
                    UI.Click(o, "okBtn_Click");
                });
                UI.Call(w, "dataGridView_CellContentClick", null, new DataGridViewCellEventArgs(3, 0));
                Assert.EndsWith("File -> Open Offline -> !STD_EURUSD,M1", opened[0]);
                UI.Call(w, "dataGridView_CellContentClick", null, new DataGridViewCellEventArgs(4, 0));
                w.Close();
            });
            mt4.WaitFor("CHART UNREGISTER");
            Assert.Empty(sim.charts);
            Assert.False(File.Exists(hst));
        }

        [Fact]
        public void Job34_EconomicCalendarWindowWithFilters()
        {
            using (Cloud cloud = new Cloud())
            {
                cloud.HasEvents("2022-01-08 01:00:00,USD,1,Payrolls,,,", "2022-01-08 03:00:00,EUR,2,Ifo,,,", "2022-01-08 04:00:00,JPY,3,Tankan,,,");
                File.Copy(Path.Combine(cloud.Folder, "simulator_ff_events.bin"), CloudDownloader.FullEventsFilePath());
            }
            MainWindow main = mt4.StartSimulation();
            mt4.WaitFor("SETTINGS digits=5 symbol=EURUSD pipSize=10 news=1");
            UI.Get<CheckBox>(main, "eventsBtn").Checked = true;
            CalendarWindow calendar = UI.Get<CalendarWindow>(main, "calendarWindow");
            Assert.True(calendar.Visible);
            main.UpdateAll(true);
            Assert.Equal(3, UI.Get<DataGridView>(calendar, "newsGrid").RowCount);
            Assert.Equal("1 hr 0 sec", UI.Get<Label>(calendar, "time2Lbl").Text);
            mt4.WaitFor("EVENTS count=3");

            UI.Get<CheckBox>(calendar, "lowImpBox").Checked = false;
            Assert.Equal(2, UI.Get<DataGridView>(calendar, "newsGrid").RowCount);
            CheckedComboBox currencies = UI.Get<CheckedComboBox>(calendar, "currFilter");
            currencies.SetItemChecked(0, false);
            currencies.SetItemChecked(currencies.Items.IndexOf("EUR"), true);
            UI.Call(calendar, "currFilter_DropDownClosed", null, EventArgs.Empty);
            Assert.Equal("Ifo", UI.Get<System.Collections.Generic.List<EconomicEvent>>(calendar, "displayedEvents").Single().name);
            mt4.WaitFor("EVENTS count=1");
        }

        [Fact]
        public void Job35_SessionsClockFollowsDaylightSaving()
        {
            MainWindow main = mt4.StartSimulation();
            UI.Get<CheckBox>(main, "sessionsBtn").Checked = true;
            SessionsWindow sessions = UI.Get<SessionsWindow>(main, "sessionsWindow");
            Assert.True(sessions.Visible);
            Panel panel = UI.Get<Panel>(sessions, "drawingPanel");
            using (Bitmap bitmap = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(bitmap, new Rectangle(0, 0, panel.Width, panel.Height));
                Func<double, int, Color> at = (hour, row) => bitmap.GetPixel((int)(75 + 16 * hour), 35 + 24 * row + 12);
                // January: Sydney is on summer time (21-6 GMT), London is not (8-17 GMT).
                Assert.Equal(Color.Aqua.ToArgb(), at(21.5, 0).ToArgb());
                Assert.Equal(Color.PaleGreen.ToArgb(), at(7.5 + 1, 2).ToArgb());
                Assert.NotEqual(Color.PaleGreen.ToArgb(), at(7.5, 2).ToArgb());
            }
        }

        [Fact]
        public void Job36_ShowTheSimulationSettings()
        {
            MainWindow main = mt4.StartSimulation();
            var shown = UI.ExpectMessage();
            UI.Click(main, "showSettingsBtn_Click");
            Assert.Contains("Symbol: EURUSD", shown.Single());
            Assert.Contains("Data provider: Dukascopy", shown[0]);
            Assert.Contains("Last day: 09/01/2022", shown[0]);
            Assert.Contains("Rewinding: On", shown[0]);
        }

        [Fact]
        public void Job37_ExportTheHtmlReportWithGraph()
        {
            MainWindow main = mt4.StartSimulation();
            sim.OpenMarketOrder(OrderType.BUY, 25, 0, 0);
            sim.CloseAllMarketOrders();
            string report = Path.Combine(mt4.Folder, "Statement.htm");
            UI.ExpectFile(report);
            UI.ExpectMessage(DialogResult.Yes);
            var saved = UI.ExpectMessage();
            UI.Click(main, "saveReportBtn_Click");
            Assert.Equal("Report saved.", saved.Single());
            string html = File.ReadAllText(report);
            Assert.Contains("EURUSD", html);
            Assert.Contains("Statement.gif", html);
            Assert.True(new FileInfo(Path.Combine(mt4.Folder, "Statement.gif")).Length > 0);
        }

        [Fact]
        public void Job38_QuitTheSimulation()
        {
            MainWindow main = mt4.StartSimulation(charts: Mt4.AddM1Chart);
            Assert.NotEmpty(Directory.GetFiles(mt4.HistoryFolder, "*.hst"));
            UI.ExpectMessage(DialogResult.Yes);
            main.Close();
            mt4.WaitFor("QUIT 0");
            Assert.Empty(Directory.GetFiles(mt4.HistoryFolder));
            Assert.True(mt4.Window.Visible);
        }
    }
}
