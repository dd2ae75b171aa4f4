using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Trading_Simulator.model;

namespace Trading_Simulator
{
    /// <summary>
    /// Shared helpers. Prices are int points (price x 10^digits of the current settings), times are
    /// Unix seconds and lots are hundredths.
    /// </summary>
    public static class Utils
    {
        public const int DAY_SECONDS = 86400;
        private const string LOG_FILE_NAME = "simulator_log.txt";
        private const int GWL_HWNDPARENT = -8;
        private static readonly DateTime EPOCH = new DateTime(1970, 1, 1);
        private static readonly object logLock = new object();

        /// <summary>
        /// Shift in seconds for each hour from shiftsFromHour on; filled by PrepareTimeZoneShifts.
        /// </summary>
        private static int[] hourShifts = new int[0];
        private static int shiftsFromHour;
        private static TimeZoneInfo simulationZone;
        private static bool newYorkClose;

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private static SimulationSettings Settings
        {
            get { return Simulation.Instance.settings; }
        }

        private static CultureInfo Culture
        {
            get { return Simulation.Instance.globalSettings.cultureInfo; }
        }

        /// <summary>
        /// Appends a time-stamped line to the log file beside the settings. Never throws.
        /// </summary>
        public static void AddLog(string text)
        {
            try
            {
                string folder = GlobalSettings.GetSettingsPath() ?? Path.GetTempPath();
                lock (logLock)
                {
                    File.AppendAllText(Path.Combine(folder, LOG_FILE_NAME), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + text + Environment.NewLine);
                }
            }
            catch { }
        }

        public static string GetExecutableDirectory()
        {
            Assembly exe = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return Path.GetDirectoryName(exe.Location);
        }

        public static void DoubleBuffered(Control control, bool enabled)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, enabled, null);
        }

        /// <summary>
        /// Makes MT4's main window the owner of the form, so the form stays above it. Nothing
        /// happens before MT4's window is known or where there is no user32 (Mono on Linux).
        /// </summary>
        public static void SetFormAboveMT4Window(Form form)
        {
            int mt4Hwnd = Simulation.Instance.globalSettings.rootMt4Hwnd;
            if (mt4Hwnd == 0)
            {
                return;
            }
            try
            {
                SetWindowLong(form.Handle, GWL_HWNDPARENT, mt4Hwnd);
            }
            catch (Exception e)
            {
                AddLog(e.ToString());
            }
        }

        public static DateTime FromUnixTime(long time)
        {
            return EPOCH.AddSeconds(time);
        }

        /// <summary>
        /// The kind of the date is ignored: its calendar fields are read as they are.
        /// </summary>
        public static int ToUnixTime(DateTime time)
        {
            return (int)((time.Ticks - EPOCH.Ticks) / TimeSpan.TicksPerSecond);
        }

        public static int DateToDayNumber(int day, int month, int year)
        {
            return ToUnixTime(new DateTime(year, month, day)) / DAY_SECONDS;
        }

        /// <summary>
        /// Works out the simulation zone's shift from GMT for every hour of the simulated range, so
        /// AdjustTimeZone needs no time-zone lookup per tick. Run after the settings are chosen or
        /// loaded.
        /// </summary>
        public static void PrepareTimeZoneShifts()
        {
            SimulationSettings settings = Settings;
            newYorkClose = settings.timeZone == TIME_ZONE.NEW_YORK;
            simulationZone = null;
            if (newYorkClose)
            {
                simulationZone = FindTimeZone("Eastern Standard Time", "America/New_York");
            }
            else if (settings.timeZone == TIME_ZONE.OTHER && settings.timeZoneId != null)
            {
                simulationZone = TimeZoneInfo.FindSystemTimeZoneById(settings.timeZoneId);
            }

            int fromDay = settings.ChartsStartingDay - 2;
            int toDay = (settings.endingDay > 0 ? settings.endingDay : ToUnixTime(DateTime.UtcNow) / DAY_SECONDS) + 2;
            shiftsFromHour = fromDay * 24;
            hourShifts = new int[simulationZone == null ? 0 : Math.Max(0, (toDay - fromDay) * 24)];
            for (int i = 0; i < hourShifts.Length; i++)
            {
                hourShifts[i] = ShiftInSeconds((shiftsFromHour + i) * 3600);
            }
        }

        /// <summary>
        /// Windows zone ids are tried first, then the IANA id where the system does not know it.
        /// </summary>
        public static TimeZoneInfo FindTimeZone(string windowsId, string ianaId)
        {
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(windowsId);
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.FindSystemTimeZoneById(ianaId);
            }
        }

        private static int ShiftInSeconds(int gmtTime)
        {
            if (simulationZone == null)
            {
                return 0;
            }
            // New York close charts run 7 hours ahead of New York: UTC+2 in winter, UTC+3 in summer.
            TimeSpan offset = simulationZone.GetUtcOffset(DateTime.SpecifyKind(FromUnixTime(gmtTime), DateTimeKind.Utc));
            return (int)offset.TotalSeconds + (newYorkClose ? 7 * 3600 : 0);
        }

        /// <summary>
        /// GMT time to the simulation's time zone.
        /// </summary>
        public static int AdjustTimeZone(int time)
        {
            int index = time / 3600 - shiftsFromHour;
            if (index >= 0 && index < hourShifts.Length)
            {
                return time + hourShifts[index];
            }
            return time + ShiftInSeconds(time);
        }

        public static float TimeShiftInHours(int time)
        {
            return ShiftInSeconds(time) / 3600f;
        }

        /// <summary>
        /// For example "(UTC+01:00) Europe/Berlin [ uses DST ]".
        /// </summary>
        public static string TimeZoneToStr(TimeZoneInfo tz)
        {
            string name = tz.DisplayName.StartsWith("(UTC") ? tz.DisplayName : "(UTC" + (tz.BaseUtcOffset < TimeSpan.Zero ? "-" : "+") + tz.BaseUtcOffset.ToString(@"hh\:mm") + ") " + tz.DisplayName;
            return name + (tz.SupportsDaylightSavingTime ? " [ uses DST ]" : " [ no DST ]");
        }

        private static decimal PointsPerUnit(int digits)
        {
            decimal result = 1m;
            for (int i = 0; i < digits; i++)
            {
                result *= 10m;
            }
            return result;
        }

        public static string PriceAsString(int price)
        {
            return PriceAsString(price, Settings.digits);
        }

        public static string PriceAsString(int price, int digits)
        {
            return (price / PointsPerUnit(digits)).ToString("F" + digits, CultureInfo.InvariantCulture);
        }

        public static double PriceAsDouble(int price)
        {
            return (double)ToDecimal(price);
        }

        public static int PriceToInt(decimal price)
        {
            return (int)Math.Round(price * PointsPerUnit(Settings.digits));
        }

        public static int PriceToInt(double price)
        {
            return (int)Math.Round(price * (double)PointsPerUnit(Settings.digits));
        }

        public static decimal ToDecimal(int price)
        {
            return price / PointsPerUnit(Settings.digits);
        }

        public static double PointsToPips(int points)
        {
            return (double)points / Settings.pipSizePts;
        }

        public static string PointsToPipsString(int points)
        {
            return PointsToPips(points).ToString("0.0", Culture);
        }

        public static string LotsToStr(int lots)
        {
            return (lots / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static string MoneyToStr(double amount)
        {
            return amount.ToString("#,0.00", Culture);
        }

        public static double FastRoundToTwoDigits(double value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        public static int FastRound(double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Upper-case hex of the SHA-1 of the UTF-8 text.
        /// </summary>
        public static string HashSha1(string text)
        {
            using (SHA1 sha = SHA1.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// M1, M5, ..., H1, H4, D1, W1, MN1.
        /// </summary>
        public static string ToStandardMt4TimeframeString(int minutes)
        {
            if (minutes >= 43200)
            {
                return "MN1";
            }
            if (minutes >= 10080)
            {
                return "W1";
            }
            if (minutes >= 1440)
            {
                return "D" + (minutes / 1440);
            }
            if (minutes >= 60)
            {
                return "H" + (minutes / 60);
            }
            return "M" + minutes;
        }
    }
}
