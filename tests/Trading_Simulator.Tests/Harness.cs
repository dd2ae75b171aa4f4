using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    /// <summary>
    /// Drives the program's forms as a user does: reads and sets their members, calls their
    /// handlers, and answers the modal dialogs they open.
    /// </summary>
    static class UI
    {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();

        /// <summary>
        /// Exceptions thrown by answers and event handlers, and dialogs left unanswered; Mt4.Dispose
        /// throws them.
        /// </summary>
        public static readonly List<Exception> Failures = new List<Exception>();

        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, ALL);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            MethodInfo m = o.GetType().GetMethods(ALL).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Calls an event handler of the form, e.g. "buyBtn_Click".
        /// </summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Answers the next dialog of type T once it is shown; the answer closes it.
        /// </summary>
        public static void Expect<T>(Action<T> answer) where T : Form
        {
            Enqueue(f => f is T, f => answer((T)f));
        }

        /// <summary>
        /// Answers the next message box; its text is in the returned list once shown.
        /// </summary>
        public static List<string> ExpectMessage(DialogResult answer = DialogResult.OK)
        {
            List<string> text = new List<string>();
            Enqueue(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                text.Add(Get<string>(f, "msgbox_text"));
                f.DialogResult = answer;
            });
            return text;
        }

        /// <summary>
        /// Answers the next open or save file dialog with the path.
        /// </summary>
        public static void ExpectFile(string path)
        {
            Enqueue(f => f.GetType().Name == "DialogForm" && f.Controls.OfType<Button>().Any(b => b.Text == "Save" || b.Text == "Open"), f =>
            {
                // Mono's dialog fills itself in after it shows, so the name is typed again until
                // the dialog takes it.
                Label label = f.Controls.OfType<Label>().First(l => l.Text == "File name:");
                for (int i = 0; i < 10 && f.Visible && Application.OpenForms.Cast<Form>().Last() == f; i++)
                {
                    Pump(() => false, 200, false);
                    f.Controls.OfType<ComboBox>().First(c => Math.Abs(c.Top - label.Top) < 10).Text = path;
                    f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
            });
        }

        /// <summary>
        /// Answers the next folder dialog of the given FolderBrowserDialog with the path.
        /// </summary>
        public static void ExpectFolder(FolderBrowserDialog dialog, string path)
        {
            Enqueue(f => f.GetType().Name == "DialogForm" && f.Controls.OfType<Button>().Any(b => b.Text == "Make New Folder"), f =>
            {
                dialog.SelectedPath = path;
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>
        /// Each answer has its own timer, as a timer does not tick while its own handler runs, and
        /// is taken off the queue before it runs, so an answer that opens another dialog lets the
        /// next answer handle that one.
        /// </summary>
        static void Enqueue(Func<Form, bool> match, Action<Form> answer)
        {
            Watch();
            KeyValuePair<Func<Form, bool>, Action<Form>> entry = new KeyValuePair<Func<Form, bool>, Action<Form>>(match, answer);
            answers.Enqueue(entry);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                if (!answers.Contains(entry))
                {
                    timer.Dispose();
                    return;
                }
                if (!answers.Peek().Equals(entry)) return;
                Form form = Application.OpenForms.Cast<Form>().Reverse().FirstOrDefault(f => f.Visible && f.Modal && match(f));
                if (form != null)
                {
                    answers.Dequeue();
                    timer.Dispose();
                    try
                    {
                        answer(form);
                    }
                    catch (Exception ex)
                    {
                        // A failed answer closes its dialog, so the test ends instead of waiting.
                        Failures.Add(ex);
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        static System.Windows.Forms.Timer watchdog;
        static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();

        /// <summary>
        /// Closes a dialog that nothing answered for 15 s, so the test fails instead of waiting.
        /// </summary>
        static void Watch()
        {
            if (watchdog != null) return;
            // An exception in an event handler would otherwise open Mono's exception dialog.
            Application.ThreadException += (s, e) => Failures.Add(e.Exception);
            watchdog = new System.Windows.Forms.Timer { Interval = 500 };
            watchdog.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (!seen.ContainsKey(f)) seen[f] = DateTime.Now;
                    if (DateTime.Now - seen[f] > TimeSpan.FromSeconds(15))
                    {
                        Failures.Add(new TimeoutException("Unanswered dialog " + f.GetType().Name + ": " + f.Text));
                        f.DialogResult = DialogResult.Cancel;
                        f.Close();
                    }
                }
            };
            watchdog.Start();
        }

        /// <summary>
        /// Expected dialogs not shown yet.
        /// </summary>
        public static int Pending
        {
            get { return answers.Count; }
        }

        /// <summary>
        /// True when every expected dialog was shown and answered; forgets any that were not.
        /// </summary>
        public static bool AllAnswered()
        {
            bool all = answers.Count == 0;
            answers.Clear();
            return all;
        }

        /// <summary>
        /// Runs the message loop until the condition holds.
        /// </summary>
        public static void Pump(Func<bool> until, int timeoutMs = 20000, bool mustHold = true)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end)
                {
                    if (mustHold) throw new TimeoutException("Condition not met in time.");
                    return;
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }

    /// <summary>
    /// The program as MT4 starts it: the start window, its pipe server and, on the other end, the
    /// MT4 stand-in of stubs/, with its history and templates folders and a data folder in a temp
    /// folder. The stand-in's printed lines are in Log.
    /// </summary>
    sealed class Mt4 : IDisposable
    {
        /// <summary>
        /// The program keeps its settings beside its exe, found through the entry assembly, which
        /// the test host lacks: the tests' own exe stands in.
        /// </summary>
        static Mt4()
        {
            if (Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(Mt4).Assembly.Location);
            }
            // The report and the exports start their file dialogs on the desktop, as a user has.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        }

        public static string SettingsFile
        {
            get { return Path.Combine(GlobalSettings.GetSettingsPath(), "simulator_settings.txt"); }
        }

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "simtest" + Guid.NewGuid().ToString("N").Substring(0, 8));
        public readonly string DataFolder, HistoryFolder, TemplatesFolder;
        public readonly Mt4Terminal.Mt4Terminal Terminal;
        public StartingWindow Window;
        readonly StringWriter log = new StringWriter();
        readonly TextWriter output;
        readonly TextWriter console = Console.Out;
        NamedPipeClientStream client;
        Thread serving;

        public Mt4(bool licenseAccepted = true, bool connect = true)
        {
            DataFolder = Directory.CreateDirectory(Path.Combine(Folder, "data")).FullName;
            HistoryFolder = Path.Combine(Folder, "history");
            TemplatesFolder = Path.Combine(Folder, "templates");
            Terminal = new Mt4Terminal.Mt4Terminal(HistoryFolder, TemplatesFolder);
            output = TextWriter.Synchronized(log);
            Console.SetOut(output);
            Simulation sim = Simulation.Instance;
            sim.globalSettings.pipeName = "simtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            sim.globalSettings.accountNumber = 12345;
            sim.globalSettings.licenseAccepted = licenseAccepted;
            sim.globalSettings.dataFolder = DataFolder;
            sim.globalSettings.myVersion = 1.6;
            sim.globalSettings.isDemo = true;
            if (connect)
            {
                UI.Expect<LoginWindow>(w => UI.Click(w, "demoBtn_Click"));
                Open();
                UI.Pump(() => Window.Controls.OfType<Button>().All(b => b.Enabled));
            }
        }

        /// <summary>
        /// Shows the start window, whose Load asks for the licence and the login (answers
        /// expected before), and connects the stand-in to its pipe.
        /// </summary>
        public void Open()
        {
            Window = new StartingWindow();
            Window.Show();
            client = new NamedPipeClientStream(".", Simulation.Instance.globalSettings.pipeName, PipeDirection.InOut);
            Task connecting = Task.Run(() => client.Connect(10000));
            UI.Pump(() => connecting.IsCompleted);
            serving = new Thread(() => Terminal.Serve(client)) { IsBackground = true };
            serving.Start();
        }

        public string Log
        {
            get
            {
                lock (output)
                {
                    return log.ToString();
                }
            }
        }

        /// <summary>
        /// Waits until the stand-in printed a line starting with the text.
        /// </summary>
        public void WaitFor(string lineStart)
        {
            UI.Pump(() => Log.Split('\n').Any(l => l.StartsWith(lineStart)));
        }

        /// <summary>
        /// A Dukascopy tick file in the data folder: one tick every 10 s for two hours each day,
        /// the bid going up and down 40 points, the ask 10 points above.
        /// </summary>
        public void WriteTicks(string symbol, int firstDay, int days)
        {
            WriteTickFile(Path.Combine(DataFolder, TickFileUtils.SymbolToFileName(symbol, TICK_PROVIDER.Dukascopy)), firstDay, days);
        }

        public static void WriteTickFile(string path, int firstDay, int days)
        {
            TickFileBuilder builder = new TickFileBuilder(path, 5, false);
            builder.Create();
            for (int day = firstDay; day < firstDay + days; day++)
            {
                builder.AddDay(Enumerable.Range(0, 720).Select(i => new Tick(Bid(i), Bid(i) + 10, day * Utils.DAY_SECONDS + i * 10, 0)).ToList());
            }
            builder.Close();
        }

        static int Bid(int i)
        {
            return 110000 + 2 * (i % 40 < 20 ? i % 40 : 40 - i % 40);
        }

        /// <summary>
        /// New simulation from the start window on the first instrument of the data folder;
        /// setup changes the new simulation window before Start, charts answers the chart
        /// selection that opens on the first run (closed by default). Returns the simulation
        /// window, paused at the first tick.
        /// </summary>
        public MainWindow StartSimulation(Action<NewSimulationWindow> setup = null, Action<ChartsSelectionWindow> charts = null)
        {
            UI.Expect<NewSimulationWindow>(w =>
            {
                if (setup != null) setup(w);
                UI.Click(w, "startSimBtn_Click");
            });
            UI.Click(Window, "newSimBtn_Click");
            Assert.True(UI.AllAnswered());
            MainWindow main = UI.Get<MainWindow>(Window, "mainWin");
            UI.Expect<ChartsSelectionWindow>(charts ?? (w => w.Close()));
            UI.Pump(() => UI.Pending == 0);
            return main;
        }

        /// <summary>
        /// Answers the chart selection by adding the standard M1 chart.
        /// </summary>
        public static void AddM1Chart(ChartsSelectionWindow w)
        {
            UI.Click(w, "addBtn_Click");
            w.Close();
        }

        public void Dispose()
        {
            if (StartingWindow.server != null)
            {
                StartingWindow.server.Dispose();
            }
            // The newest first: the simulation window shows the start window again as it closes.
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                f.Close();
                f.Dispose();
            }
            if (client != null)
            {
                client.Dispose();
                serving.Join(5000);
            }
            UI.AllAnswered();
            Console.SetOut(console);
            Simulation.Instance.charts.Clear();
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException) { }
            List<Exception> failures = UI.Failures.ToList();
            UI.Failures.Clear();
            if (failures.Count > 0)
            {
                throw new AggregateException("A dialog failed.", failures);
            }
        }
    }

    /// <summary>
    /// The vendor's cloud stand-in of stubs/ on a free port of this machine, with the program's
    /// download address pointed at it.
    /// </summary>
    sealed class Cloud : IDisposable
    {
        public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "cloudtest" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        public readonly CloudServer.CloudServer Server;

        public Cloud()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new CloudServer.CloudServer(Folder, port);
            Server.Start();
            Simulation.Instance.globalSettings.downloadUrl = "http://127.0.0.1:" + port + "/get-signed-url.php";
        }

        /// <summary>
        /// Two ticks at 01:00:00 and 01:00:01 of each day, as the cloud's CSV turned into its file.
        /// </summary>
        public void HasDays(string symbol, int fromDay, int toDay)
        {
            List<string> rows = new List<string>();
            for (int day = fromDay; day <= toDay; day++)
            {
                rows.Add(Utils.FromUnixTime(day * 86400L + 3600).ToString("yyyy-MM-dd HH:mm:ss") + ",1.10" + (day % 100).ToString("000") + ",1.10" + (day % 100 + 5).ToString("000"));
                rows.Add(Utils.FromUnixTime(day * 86400L + 3601).ToString("yyyy-MM-dd HH:mm:ss") + ",1.09900,1.10100");
            }
            File.WriteAllLines(Path.Combine(Folder, TickFileUtils.SymbolToFileName(symbol, TICK_PROVIDER.Dukascopy) + ".csv"), rows);
            Server.MakeFilesFromCsv();
        }

        public void HasEvents(params string[] rows)
        {
            File.WriteAllLines(Path.Combine(Folder, "simulator_ff_events.csv"), rows);
            Server.MakeFilesFromCsv();
        }

        public void Dispose()
        {
            Server.Stop();
            Simulation.Instance.globalSettings.downloadUrl = null;
            Directory.Delete(Folder, true);
        }
    }
}
