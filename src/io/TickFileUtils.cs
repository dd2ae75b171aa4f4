using System;
using System.Collections.Generic;
using System.IO;

namespace Trading_Simulator.io
{
    /// <summary>
    /// Providers and the names of their tick files: "&lt;symbol&gt;_&lt;provider&gt;.ctf", the same name
    /// locally and on the vendor's cloud.
    /// </summary>
    public static class TickFileUtils
    {
        private const string FILE_EXTENSION = ".ctf";

        public static string[] GetProviderNames()
        {
            return Enum.GetNames(typeof(TICK_PROVIDER));
        }

        public static TICK_PROVIDER[] GetProviders()
        {
            return (TICK_PROVIDER[])Enum.GetValues(typeof(TICK_PROVIDER));
        }

        /// <summary>
        /// Metatrader has no fixed symbol list, so it has no provider info.
        /// </summary>
        public static IProviderInfo GetProviderInfo(TICK_PROVIDER provider)
        {
            switch (provider)
            {
                case TICK_PROVIDER.Dukascopy:
                    return new DukascopyInfo();
                case TICK_PROVIDER.TrueFX:
                    return new TrueFxInfo();
                case TICK_PROVIDER.HistDataCom:
                    return new HistDataComInfo();
                default:
                    return null;
            }
        }

        public static string SymbolToFileName(string symbol, TICK_PROVIDER provider)
        {
            return symbol + "_" + provider + FILE_EXTENSION;
        }

        /// <summary>
        /// The inverse of SymbolToFileName. A null or foreign name gives Dukascopy.
        /// </summary>
        public static TICK_PROVIDER GetProviderFromFileName(string path)
        {
            if (path != null)
            {
                string name = Path.GetFileNameWithoutExtension(path);
                foreach (TICK_PROVIDER provider in GetProviders())
                {
                    if (name.EndsWith("_" + provider))
                    {
                        return provider;
                    }
                }
            }
            return TICK_PROVIDER.Dukascopy;
        }

        /// <summary>
        /// Symbols of the provider that have a tick file in the folder; with onlyWithData, only
        /// those whose header holds at least one day.
        /// </summary>
        public static List<string> ListTickFiles(string folder, TICK_PROVIDER provider, bool onlyWithData)
        {
            List<string> symbols = new List<string>();
            if (!Directory.Exists(folder))
            {
                return symbols;
            }
            string suffix = "_" + provider + FILE_EXTENSION;
            foreach (string file in Directory.GetFiles(folder, "*" + suffix))
            {
                if (!onlyWithData || HasData(file))
                {
                    string name = Path.GetFileName(file);
                    symbols.Add(name.Substring(0, name.Length - suffix.Length));
                }
            }
            return symbols;
        }

        private static bool HasData(string file)
        {
            try
            {
                return new TickFileReader(file).ReadOnlyHeader().firstDay > 0;
            }
            catch (Exception e)
            {
                Utils.AddLog(e.ToString());
                return false;
            }
        }
    }
}
