/*
 * Stores the per-simulation configuration that other model code reads through the simulation
 * singleton: symbol and account settings, price precision, spread, leverage, time zone and tick
 * generation, plus save/load extras such as chart templates and keyed decimal or string settings.
 * Many fields are optional, and the OnDeserializing hook sets their defaults before stored values
 * are applied, so streams lacking them load with those defaults rather than type zeros. The keyed
 * settings and chart lists are created lazily on the first add and cleared together by
 * ClearSaveLoadOnlySettings. CalcMarginRequirement and TimeZoneStr derive values from the stored
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Trading_Simulator.model
{
    [Serializable]
    public class SimulationSettings
    {
        public string symbol;
        public string accountCurrency;
        public bool useBaseCurrency;
        [OptionalField]
        public bool isForexSymbol = true;
        public string tickDataFile = null;
        public string eventsFile = null;

        /// <summary>
        /// Prices elsewhere are integers in points, and pipSizePts points make one pip, so the
        /// defaults describe 5 digits with 10 points per pip.
        /// </summary>
        public int digits = 5;
        public int pipSizePts = 10;
        public int stopLevelPts = 1;
        public int leverage = 500;
        public int lotSize = 100000;

        public SPREAD_TYPE spreadType = SPREAD_TYPE.REAL;
        public int fixedSpreadPoints = 10;

        public double marginWarningLevel = 30.0;
        public int maxBarsPerChart = 10000;
        public int chartExceedLimit = 1000;

        public int startingBalance = 10000;

        /// <summary>
        /// Static, so changing it affects only settings constructed afterwards.
        /// </summary>
        public static int DEFAULT_PRECEDING_DAYS = 31;

        public int precedingDays = DEFAULT_PRECEDING_DAYS;
        /// <summary>
        /// ChartsStartingDay subtracts precedingDays from this value.
        /// </summary>
        public int startingDay;

        [OptionalField]
        public TIME_ZONE timeZone = TIME_ZONE.GMT;
        [OptionalField]
        public string timeZoneId = null;

        [OptionalField]
        public int endingDay = 0;

        /// <summary>
        /// Compared in CapableOfRewinding; a stream without this field reads as 1.5.
        /// </summary>
        [OptionalField]
        public double simulationStartedOnVersion = 1.5;

        [OptionalField]
        public Dictionary<string, decimal> appDecimalSettings = null;

        /// <summary>
        /// Parallel lists kept index-aligned by AddChartTemplate: the id at position i belongs to
        /// the template bytes at position i.
        /// </summary>
        [OptionalField]
        public List<byte[]> savedChartTemplates = null;

        [OptionalField]
        public List<int> savedChartIds = null;

        [OptionalField]
        public bool isImportedFromMT4 = false;

        [OptionalField]
        public int hstDataTimeframeInMinutes = 0;

        [OptionalField]
        public TICK_GENERATION_MODE tickGenerationMode = TICK_GENERATION_MODE.ALL_TICKS;

        public static string GMT_STR = "GMT [ no DST ]";
        public static string NEW_YORK_CLOSE_STR = "New York Close charts (UTC+2/UTC+3) [ uses DST ]";

        [OptionalField]
        public byte[] importedHstData = null;

        [OptionalField]
        public bool rewindingEnabled = true;

        [OptionalField]
        public AutoPause autoPause = new AutoPause();

        [OptionalField]
        public bool isSimulationEnded = false;

        [OptionalField]
        public Dictionary<string, string> appStringSettings = null;

        [OptionalField]
        public double commissionPerLot;

        /// <summary>
        /// Set from DateTime.Now only in the constructor, which deserialization skips, so a stream
        /// without this field leaves default DateTime.
        /// </summary>
        [OptionalField]
        public DateTime timeOfCreation;

        [OptionalField]
        public string saveLoadFileName;

        public SimulationSettings()
        {
            timeOfCreation = DateTime.Now;
        }

        /// <summary>
        /// Resets every optional field except timeOfCreation before stored values are read; fields
        /// missing from the stream keep these values.
        /// </summary>
        [OnDeserializing]
        void SetCorrectDefaults(StreamingContext sc)
        {
            timeZone = TIME_ZONE.GMT;
            timeZoneId = null;

            isForexSymbol = true;
            endingDay = 0;

            simulationStartedOnVersion = 1.5;
            appDecimalSettings = null;

            savedChartTemplates = null;
            savedChartIds = null;
            isImportedFromMT4 = false;
            hstDataTimeframeInMinutes = 0;
            tickGenerationMode = TICK_GENERATION_MODE.ALL_TICKS;
            importedHstData = null;

            rewindingEnabled = true;
            autoPause = new AutoPause();
            isSimulationEnded = false;
            appStringSettings = null;

            commissionPerLot = 0.0;
            saveLoadFileName = null;
        }

        // if lots in mini lots => moneyValue = margin value
        // else => moneyValue = mini lots value
        public double CalcMarginRequirement(int lots, int bid)
        {
            // Zero lots returns before the bid is converted.
            if (lots == 0)
            {
                return 0.0;
            }

            double bidDouble = Utils.PriceAsDouble(bid);

            // With useBaseCurrency false the divisor is 1/bid, so the margin is multiplied by the
            // bid. For example, 100 lots, lotSize 100000, leverage 500 and a bid that
            // PriceAsDouble turns into 1.2 give 100 * 0.01 * 100000 * 1.2 / 500 = 240.0; with
            // useBaseCurrency true the result is 200.0.
            double quoteCurrencyConversionToAccCurr = useBaseCurrency ? 1.0 : (1.0 / bidDouble);
            
            double marginValueInAccCurr = lots * 0.01 * lotSize / quoteCurrencyConversionToAccCurr / leverage;
            return marginValueInAccCurr;
        }

        public int ChartsStartingDay
        {
            get
            {
                // startingDay 500 with the default 31 preceding days gives 469.
                return startingDay - precedingDays;
            }
        }

        public bool CapableOfRewinding
        {
            get
            {
                // Needs rewinding enabled and a version above 1.59; streams that lack the version
                // read as 1.5 and so never qualify.
                return rewindingEnabled && simulationStartedOnVersion > 1.59;
            }
        }

        public void AddAppDecimalSetting(string key, decimal val)
        {
            if (appDecimalSettings == null)
            {
                appDecimalSettings = new Dictionary<string, decimal>();
            }

            appDecimalSettings[key] = val;
        }

        public bool AppDecimalSettingExists(string key)
        {
            if(appDecimalSettings == null)
            {
                return false;
            }

            return appDecimalSettings.ContainsKey(key);
        }

        /// <summary>
        /// Clamps the stored value into [min, max]; a stored 15 with max 10 returns 10. Check
        /// AppDecimalSettingExists first: the indexer throws for a missing key, and the dictionary
        /// may still be null.
        /// </summary>
        public decimal GetAppDecimalSetting(string key, decimal min = decimal.MinValue, decimal max = decimal.MaxValue)
        {
            // refuses to go outside limits
            return Math.Min(Math.Max(appDecimalSettings[key], min), max);
        }

        public void AddAppStringSetting(string key, string val)
        {
            if (appStringSettings == null)
            {
                appStringSettings = new Dictionary<string, string>();
            }

            appStringSettings[key] = val;
        }

        public bool AppStringSettingExists(string key)
        {
            if (appStringSettings == null)
            {
                return false;
            }

            return appStringSettings.ContainsKey(key);
        }

        public string GetAppStringSetting(string key)
        {
            // Same precondition as GetAppDecimalSetting, with no clamping.
            return appStringSettings[key];
        }

        public void ClearSaveLoadOnlySettings()
        {
            // Clears the keyed settings and both chart lists together, so the id and template
            // lists stay aligned.
            appDecimalSettings = null;
            appStringSettings = null;
            savedChartIds = null;
            savedChartTemplates = null;
        }

        public void AddChartTemplate(int id, byte[] bytes)
        {
            if (savedChartIds == null)
            {
                savedChartIds = new List<int>();
            }

            if (savedChartTemplates == null)
            {
                savedChartTemplates = new List<byte[]>();
            }

            savedChartIds.Add(id);
            savedChartTemplates.Add(bytes);
        }

        public string TimeZoneStr()
        {
            // MT4 imports report an unknown zone whatever timeZone holds; for OTHER, a failed
            // lookup of timeZoneId is caught and also yields unknown, as does any enum value
            // without a case.
            try
            {
                if (isImportedFromMT4)
                {
                    return "unknown (imported from MT4 broker)";
                }
                else
                {
                    switch (timeZone)
                    {
                        case TIME_ZONE.GMT:
                            return GMT_STR;
                        case TIME_ZONE.NEW_YORK:
                            return NEW_YORK_CLOSE_STR;
                        case TIME_ZONE.OTHER:
                            return Utils.TimeZoneToStr(TimeZoneInfo.FindSystemTimeZoneById(timeZoneId));

                    }
                }
            }
            catch
            {
                return "unknown";
            }

            return "unknown";
        }
    }
}
