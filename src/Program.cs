using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Trading_Simulator.model;

namespace Trading_Simulator
{
    static class Program
    {
        /// <summary>
        /// MT4's side starts the program as "Trading_Simulator.exe &lt;pipeName&gt; &lt;accountNumber&gt;".
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            GlobalSettings settings = Simulation.Instance.globalSettings;
            settings.LoadSettings();
            settings.pipeName = args.Length > 0 ? args[0] : null;
            settings.accountNumber = args.Length > 1 ? int.Parse(args[1]) : 0;
            // The build's version, e.g. 1.60: simulations started above 1.59 can rewind.
            settings.myVersion = double.Parse(Assembly.GetExecutingAssembly().GetName().Version.ToString(2), CultureInfo.InvariantCulture);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new StartingWindow());
        }
    }
}
