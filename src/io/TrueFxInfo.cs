/*
 * Gives fixed symbol facts for TrueFX tick data: fifteen currency pairs and per-symbol answers,
 * most of which do not depend on the symbol.
 */
namespace Trading_Simulator.io
{
    using System;
    using System.Collections.Generic;

    public class TrueFxInfo : IProviderInfo
    {
        public static string[] availableSymbols = new string[] { "EURUSD", "AUDJPY", "AUDNZD", "AUDUSD", "EURCHF", "EURGBP", "EURJPY", "GBPJPY", "GBPUSD", "NZDUSD", "USDCAD", "USDCHF", "USDJPY", "CADJPY", "CHFJPY" };
        private static Dictionary<string, int> hardcodedFromDayLimits = new Dictionary<string, int>();

        public string[] AvailableSymbols() => 
            availableSymbols;

        /// <summary>
        /// Day from the static dictionary shared by all instances, or else a fixed day number from
        /// Utils.DateToDayNumber.
        /// </summary>
        public int HardcodedFromDayLimit(string symbol)
        {
            if (hardcodedFromDayLimits.ContainsKey(symbol))
            {
                return hardcodedFromDayLimits[symbol];
            }
            return Utils.DateToDayNumber(1, 4, 2010);
        }

        public bool IsForexSymbol(string symbol) => 
            true;

        public int LotSize(string symbol) => 
            100000;

        /// <summary>
        /// Pairs ending in JPY have 3 digits and all others 5, e.g. USDJPY gives 3 and EURUSD gives
        /// 5.
        /// </summary>
        public int NumberOfDigits(string symbol)
        {
            if (!symbol.EndsWith("JPY"))
            {
                return 5;
            }
            return 3;
        }

        public int PipSize(string symbol) => 
            10;

        /// <summary>
        /// Text after the first three characters, e.g. EURUSD gives USD; the symbol needs at least
        /// three characters.
        /// </summary>
        public string QuoteCurrency(string symbol) => 
            symbol.Substring(3);

        public string SymbolDescription(string symbol) => 
            symbol;
    }
}
