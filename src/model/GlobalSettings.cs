/*
 * Holds application-wide options (pipe name, paths, window flags, demo limits, credentials, a
 * number-formatting culture) and a sorted set of order templates. It persists part of them to a
 * text settings file, where each line is a two-letter key, a '|' and a value. LoadSettings clears
 * the templates, reads known keys, ignores others, then falls back to the user's personal folder
 * for the data folder. GetSettingsPath decides where the file lives, and the stored user code goes
 * through Encode on save and Decode on load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Trading_Simulator.model
{
    public class GlobalSettings
    {
        public string pipeName;
        public string historyPath;
        public string templatesPath;
        public int rootMt4Hwnd = 0;
        public bool alwaysOnTop;
        public bool nextBarMovesToClosePrice = false; 
        public bool buyButtonFirst = true;
        public bool isDemo = true;
        public static int MAX_DEMO_TRADES = 5;
        
        /// <summary>
        /// Kept sorted by OrderTemplate's default comparison, which membership, replacement and
        /// removal all use rather than reference identity.
        /// </summary>
        private SortedSet<OrderTemplate> orderTemplates = new SortedSet<OrderTemplate>();
        public double myVersion = 0.0;
        public bool updateAvailable = false;
        public int accountNumber = 0;
        public int usedActivations = 0;
        public int activationsLimit = 2;
        public bool licenseAccepted = false;
        
        private static string settingsFileName = "simulator_settings.txt";
        public string dataFolder = null;
        /// <summary>
        /// The cloud script that signs download links; null means CloudDownloader's own address.
        /// </summary>
        public string downloadUrl = null;
        public string userEmail = "";
        public string userCode = "";
        public bool saveCredentials = true;
        private const string DATA_FOLDER_MARK = "DF";
        private const string ORDER_TEMPLATE_MARK = "OT";
        private const string USER_EMAIL_MARK = "EM";
        private const string USER_CODE_MARK = "CD";
        private const string SAVE_CREDENTIALS_MARK = "SC";
        private const string HIDE_CODE_MARK = "HC";
        private const string LICENSE_ACCEPTED_MARK = "LC";
        private const string DOWNLOAD_URL_MARK = "DU";
        public bool hideCode = false;
        
        private static int[] ENC_TABLE = new int[] {1,1,1,1,1,1,1,1,1,1,1,1,1,1};
        public CultureInfo cultureInfo;
        
        public GlobalSettings()
        {
            // The invariant culture is cloned to make it writable, and its group separator is
            // emptied, so grouped formats such as "N" print without thousands separators.
            cultureInfo = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            cultureInfo.NumberFormat.NumberGroupSeparator = "";  
            dataFolder = null;          
        }
        
        public bool OrderTemplateExists(OrderTemplate tpl)
        {
            return orderTemplates.Contains(tpl);
        }
        
        public void AddOrderTemplate(OrderTemplate tpl)
        {
            // SortedSet.Add leaves an existing equal element in place, so the old one is removed
            // first to store the new instance.
            orderTemplates.Remove(tpl);
            orderTemplates.Add(tpl);
        }
        
        public void RemoveOrderTemplate(OrderTemplate tpl)
        {
            orderTemplates.Remove(tpl);
        }
        
        public List<OrderTemplate> ListOrderTemplates()
        {
            // Returns a new list in sorted order; changing the list does not touch the set.
            return orderTemplates.ToList<OrderTemplate>();
        }
        
        public static string GetSettingsPath()
        {
            Assembly thisExe = Assembly.GetEntryAssembly();
            if (thisExe != null)
            {
                try
                {
                    String folder = Directory.GetParent(thisExe.Location).FullName;
                    try
                    {
                        String mtFolder = Directory.GetParent(folder).FullName;
                        // When the executable's folder has a parent whose name ends with "MQL4" in
                        // any case, the file goes to that parent's Files subfolder; otherwise it
                        // sits next to the executable.
                        if (mtFolder.ToUpper().EndsWith("MQL4"))
                        {
                            return Path.Combine(mtFolder, "Files");
                        }
                        else
                        {
                            return folder;
                        }
                    }
                    catch {
                        return folder;
                    }
                }
                catch { }
            }
            // Null when there is no entry assembly or the folder cannot be resolved; saving and
            // loading then write and read nothing.
            return null;
        }
        
        public void SaveSettings()
        {
            try
            {
                String folder = GetSettingsPath();
                
                // Nothing is written when the folder is missing, and any failure is logged rather
                // than thrown.
                if (folder != null && Directory.Exists(folder))
                {
                    string path = Path.Combine(folder, settingsFileName);
                    List<string> lines = new List<string>();
                    lines.Add(DATA_FOLDER_MARK + "|" + dataFolder);
                    lines.Add(SAVE_CREDENTIALS_MARK + "|" + (saveCredentials ? "1" : "0"));
                    lines.Add(HIDE_CODE_MARK + "|" + (hideCode ? "1" : "0"));
                    lines.Add(LICENSE_ACCEPTED_MARK + "|" + (licenseAccepted ? "1" : "0"));
                    if (downloadUrl != null)
                    {
                        lines.Add(DOWNLOAD_URL_MARK + "|" + downloadUrl);
                    }
                    // Email and code are written only while saveCredentials is set; otherwise they
                    // are absent from the file and keep their defaults on the next load.
                    if (saveCredentials && userEmail != null && userCode != null)
                    {
                        lines.Add(USER_EMAIL_MARK + "|" + userEmail);
                        lines.Add(USER_CODE_MARK + "|" + Encode(userCode));
                    }
                    foreach (OrderTemplate tpl in orderTemplates)
                    {
                        lines.Add(ORDER_TEMPLATE_MARK + "|" + tpl.SaveToString());
                    }
                    File.WriteAllLines(path, lines);
                }
            }
            catch (Exception e)
            {
                Utils.AddLog("Could not save global settings. \n\n" + e.ToString());
            }
        }

        public void LoadSettings()
        {
            orderTemplates.Clear();
            try
            {
                String folder = GetSettingsPath();
                
                if (folder != null)
                {
                    string path = Path.Combine(folder, settingsFileName);
                    if (File.Exists(path))
                    {
                        var lines = File.ReadAllLines(path);
                        foreach (string line in lines)
                        {
                            string[] split = line.Split('|');
                            // A line without '|' that names an existing directory is taken as the
                            // data folder.
                            if (split.Length == 1 && Directory.Exists(split[0].Trim()))
                            { // old folder setting version
                                dataFolder = split[0].Trim();
                            }
                            else if (split.Length > 1)
                            { 
                                string key = split[0].Trim();
                                switch(key)
                                {
                                    case DATA_FOLDER_MARK:
                                        dataFolder = split[1].Trim();
                                        break;
                                    case SAVE_CREDENTIALS_MARK:
                                        saveCredentials = split[1].Trim() == "1";
                                        break;
                                    case HIDE_CODE_MARK:
                                        hideCode = split[1].Trim() == "1";
                                        break;
                                    case USER_EMAIL_MARK:
                                        // Takes everything after the first '|', so an email
                                        // containing '|' is kept whole.
                                        userEmail = line.Substring(split[0].Length + 1).Trim();
                                        break;
                                    case USER_CODE_MARK:
                                        userCode = Decode(split[1].Trim());
                                        break;
                                    case ORDER_TEMPLATE_MARK:
                                        // Passes the whole remainder after the key to the template
                                        // parser; a null result means the line was rejected, and
                                        // it is skipped.
                                        OrderTemplate tpl = OrderTemplate.LoadFromString(line.Substring(ORDER_TEMPLATE_MARK.Length + 1));
                                        if (tpl != null)
                                        {
                                            orderTemplates.Add(tpl);
                                        }
                                        break;
                                    case LICENSE_ACCEPTED_MARK:
                                        licenseAccepted = (split[1].Trim() == "1");
                                        break;
                                    case DOWNLOAD_URL_MARK:
                                        downloadUrl = split[1].Trim();
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Utils.AddLog("Could not load global settings. \n\n" + e.ToString());
            }
            // Also applies after a failed read, so dataFolder is set once loading finishes.
            if (dataFolder == null) {
                dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
        }
        
        /// <summary>
        /// Upper-cases the input, then before character i inserts ENC_TABLE[i % length] filler
        /// characters. Each filler is a random digit about one time in three and otherwise a random
        /// uppercase letter. For input "ab" the result is t0 fillers, 'A', t1 fillers, 'B', where
        /// tN is table entry N.
        /// </summary>
        private String Encode(String input)
        {
            StringBuilder result = new StringBuilder();
            input = input.ToUpper();
            Random rnd = new System.Random();
            Random rnd2 = new System.Random();
            Random rnd3 = new System.Random();
            for (int i=0; i<input.Length; i++)
            {
                for (int j=0; j<ENC_TABLE[i % ENC_TABLE.Length]; j++)
                {
                    if (rnd2.Next() % 3 == 0)
                    {
                        result.Append(rnd.Next(10).ToString());
                    }
                    else
                    {
                        result.Append((char)rnd3.Next(65, 90));
                    }
                }
                result.Append(input[i]);
            }
            return result.ToString();
        }
        
        private String Decode(String input)
        {
            StringBuilder result = new StringBuilder();
            // Skips the fillers before the first character, then after each kept character skips
            // the count for the next position, mirroring Encode's layout; the result is
            // upper-cased like Encode's input.
            int i = ENC_TABLE[0];
            int offsetIndex = 1;
            while (i < input.Length)
            {
                result.Append(input[i]);
                i++;
                i += ENC_TABLE[offsetIndex % ENC_TABLE.Length];
                offsetIndex++;
            }
            return result.ToString().ToUpper();
        }
    }        
}
