/*
 * Provides symbol data for one provider through IProviderInfo: which symbols exist, their price
 * digits, lot size, pip size, quote currency, description and the earliest day for which data is
 * taken. Forex pairs live in one table holding only their digit count, and their other values come
 * from fixed rules in the methods. Every other instrument carries a tuple with its own values.
 * Each method first checks whether the symbol is a forex key and otherwise reads the tuple, so a
 * symbol found in neither table makes the dictionary indexer throw KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trading_Simulator.model;

namespace Trading_Simulator.io {
    public class DukascopyInfo : IProviderInfo {
        /// <summary>
        /// Maps each forex pair to the number of decimal digits in its price; most pairs use 5, and
        /// the rest listed use 3 or 4.
        /// </summary>
        private static Dictionary<string, int> forexSymbols = new Dictionary<string, int>() {
            { "EURUSD", 5 },
            { "AUDNZD", 5 },
            { "AUDUSD", 5 },
            { "AUDJPY", 3 },
            { "EURCHF", 5 },
            { "EURGBP", 5 },
            { "EURJPY", 3 },
            { "GBPCHF", 5 },
            { "GBPJPY", 3 },
            { "GBPUSD", 5 },
            { "NZDUSD", 5 },
            { "USDCAD", 5 },
            { "USDCHF", 5 },
            { "USDJPY", 3 },
            { "CADJPY", 3 },
            { "EURAUD", 5 },
            { "CHFJPY", 3 },
            { "EURCAD", 5 },
            { "EURNOK", 5 },
            { "EURSEK", 5 },
            { "USDNOK", 5 },
            { "USDSEK", 5 },
            { "USDSGD", 5 },
            { "AUDCAD", 5 },
            { "AUDCHF", 5 },
            { "CADCHF", 5 },
            { "EURNZD", 5 },
            { "GBPAUD", 5 },
            { "GBPCAD", 5 },
            { "GBPNZD", 5 },
            { "NZDCAD", 5 },
            { "NZDCHF", 5 },
            { "NZDJPY", 3 },
            { "AUDSGD", 5 },
            { "CHFSGD", 5 },
            { "EURCZK", 4 },
            { "EURDKK", 5 },
            { "EURHKD", 5 },
            { "EURHUF", 3 },
            { "EURPLN", 5 },
            { "EURRUB", 5 },
            { "EURSGD", 5 },
            { "EURTRY", 5 },
            { "HKDJPY", 5 },
            { "SGDJPY", 3 },
            { "TRYJPY", 3 },
            { "USDCNH", 5 },
            { "USDCZK", 4 },
            { "USDDKK", 5 },
            { "USDHKD", 5 },
            { "USDHUF", 3 },
            { "USDILS", 5 },
            { "USDMXN", 5 },
            { "USDPLN", 5 },
            { "USDRON", 5 },
            { "USDRUB", 5 },
            { "USDTHB", 4 },
            { "USDTRY", 5 },
            { "USDZAR", 5 },
            { "ZARJPY", 3 }            
        };

        /// <summary>
        /// Tuple items as the methods read them: Item1 digits, Item2 lot size, Item3 quote
        /// currency, Item4 description and Item6 pip size. Item5 holds a second symbol name that
        /// can differ from the key, for example "BRENTCMDUSD" for "BRENT".
        /// </summary>
        private static Dictionary<string, Tuple<int, int, string, string, string, int>> otherSymbols = new Dictionary<string, Tuple<int, int, string, string, string, int>>() {
            {"XAGUSD", Tuple.Create<int, int, string, string, string, int>(3, 5000, "USD", "Silver", "XAGUSD", 10)},
            {"XAUUSD", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "Gold", "XAUUSD", 10)},
            {"BTCUSD", Tuple.Create<int, int, string, string, string, int>(1, 1, "USD", "Bitcoin", "BTCUSD", 1)},
            {"ETHUSD", Tuple.Create<int, int, string, string, string, int>(1, 1, "USD", "Etherum", "ETHUSD", 1)},
            {"BRENT", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "Brent Crude Oil", "BRENTCMDUSD", 10)},
            {"WTI", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "WTI Light Crude Oil", "LIGHTCMDUSD", 10)},
            {"ASX200", Tuple.Create<int, int, string, string, string, int>(3, 100, "AUD", "ASX 200 (Australia)", "AUSIDXAUD", 10)},
            {"SMI20", Tuple.Create<int, int, string, string, string, int>(3, 100, "CHF", "Swiss Market Index (SMI 20)", "CHEIDXCHF", 10)},
            {"DAX30", Tuple.Create<int, int, string, string, string, int>(3, 100, "EUR", "DAX 30 (Germany)", "DEUIDXEUR", 10)},
            {"IBEX35", Tuple.Create<int, int, string, string, string, int>(3, 100, "EUR", "IBEX 35 (Spain)", "ESPIDXEUR", 10)},
            {"STOXX", Tuple.Create<int, int, string, string, string, int>(3, 100, "EUR", "EuroStoxx 50", "EUSIDXEUR", 10)},
            {"CAC40", Tuple.Create<int, int, string, string, string, int>(3, 100, "EUR", "CAC 40 (France)", "FRAIDXEUR", 10)},
            {"FTSE", Tuple.Create<int, int, string, string, string, int>(3, 100, "GBP", "FTSE 100 (London)", "GBRIDXGBP", 10)},
            {"HSI", Tuple.Create<int, int, string, string, string, int>(3, 100, "HKD", "Hong Kong Hang Seng", "HKGIDXHKD", 10)},
            {"JP225", Tuple.Create<int, int, string, string, string, int>(3, 100, "JPY", "Nikkei 225 (Japan)", "JPNIDXJPY", 10)},
            {"DJI30", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "Dow Jones 30", "USA30IDXUSD", 10)},
            {"SP500", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "S&P 500", "USA500IDXUSD", 10)},
            {"NQ100", Tuple.Create<int, int, string, string, string, int>(3, 100, "USD", "NASDAQ 100", "USATECHIDXUSD", 10)},
            {"DXY", Tuple.Create<int, int, string, string, string, int>(3, 100000, "USD", "US Dollar Index", "DOLLARIDXUSD", 10)},
        };

        /// <summary>
        /// Earliest day number per symbol; CloudDownloader raises the remote first day to at least
        /// this. DateToDayNumber takes day, month, year. The two literal entries are day numbers on
        /// the same scale.
        /// </summary>
        private static Dictionary<string, int> hardcodedFromDayLimits = new Dictionary<string, int>() {
            {"EURDKK", 15155},
            {"USDZAR", 12739},
            {"DXY", Utils.DateToDayNumber(1, 5, 2018)},
            {"BRENT", Utils.DateToDayNumber(1, 6, 2013)},
            {"CAC40", Utils.DateToDayNumber(20, 1, 2012)},
            {"CADJPY", Utils.DateToDayNumber(20, 7, 2005)},
            {"DAX30", Utils.DateToDayNumber(20, 1, 2012)},
            {"DJI30", Utils.DateToDayNumber(20, 1, 2012)},
            {"EURAUD", Utils.DateToDayNumber(16, 7, 2007)},
            {"EURNOK", Utils.DateToDayNumber(1, 1, 2009)},
            {"EURSEK", Utils.DateToDayNumber(1, 1, 2009)},
            {"FTSE", Utils.DateToDayNumber(20, 1, 2012)},
            {"GBPCHF", Utils.DateToDayNumber(16, 8, 2003)},
            {"HSI", Utils.DateToDayNumber(6, 2, 2012)},
            {"JP225", Utils.DateToDayNumber(7, 2, 2012)},
            {"NQ100", Utils.DateToDayNumber(20, 1, 2012)},
            {"SMI20", Utils.DateToDayNumber(1, 3, 2013)},
            {"SP500", Utils.DateToDayNumber(20, 1, 2012)},
            {"STOXX", Utils.DateToDayNumber(20, 1, 2012)},
            {"USDSGD", Utils.DateToDayNumber(1, 9, 2010)}
        };

        /// <summary>
        /// Built once by the static constructor; every call to AvailableSymbols returns this same
        /// array instance, so changing its contents changes what later callers see.
        /// </summary>
        private static string[] availableSymbols;

        /// <summary>
        /// The array is sized to the sum of both tables' key counts and holds the forex keys first,
        /// followed by the keys of the other table.
        /// </summary>
        static DukascopyInfo() {
            availableSymbols = new string[forexSymbols.Keys.Count + otherSymbols.Keys.Count];
            forexSymbols.Keys.CopyTo(availableSymbols, 0);
            otherSymbols.Keys.CopyTo(availableSymbols, forexSymbols.Keys.Count);
        }

        public string[] AvailableSymbols() {
            return availableSymbols;
        }

        /// <summary>
        /// Example: "USDJPY" gives 3 from the forex table, and "XAUUSD" gives 3 from Item1 of its
        /// tuple.
        /// </summary>
        public int NumberOfDigits(string symbol) {
            if (IsForexSymbol(symbol)) {
                return forexSymbols[symbol];
            } else {
                return otherSymbols[symbol].Item1;
            }
        }

        /// <summary>
        /// Every forex pair uses a lot of 100000; other instruments use their own, for example 100
        /// for "XAUUSD" and 5000 for "XAGUSD".
        /// </summary>
        public int LotSize(string symbol) {
            if (IsForexSymbol(symbol)) {
                return 100000;
            } else {
                return otherSymbols[symbol].Item2;
            }
        }

        /// <summary>
        /// Forex pairs have no separate description, so the symbol itself is returned; "XAUUSD"
        /// returns "Gold".
        /// </summary>
        public string SymbolDescription(string symbol) {
            if (IsForexSymbol(symbol)) {
                return symbol;
            } else {
                return otherSymbols[symbol].Item4;
            }
        }

        /// <summary>
        /// Membership in the forex table alone decides which branch every other method takes.
        /// </summary>
        public bool IsForexSymbol(string symbol) {
            return forexSymbols.ContainsKey(symbol);
        }

        /// <summary>
        /// For a forex pair the quote currency is everything after the first three letters, so
        /// "EURUSD" gives "USD". Other instruments return the stored currency, such as "JPY" for
        /// "JP225".
        /// </summary>
        public string QuoteCurrency(string symbol) {
            if (IsForexSymbol(symbol)) {
                return symbol.Substring(3);
            } else {
                return otherSymbols[symbol].Item3;
            }
        }

        /// <summary>
        /// Forex pairs always return 10; other instruments return Item6, which is 10 for most
        /// entries and 1 for "BTCUSD" and "ETHUSD".
        /// </summary>
        public int PipSize(string symbol) {
            if (IsForexSymbol(symbol)) {
                return 10;
            } else {
                return otherSymbols[symbol].Item6;
            }
        }

        /// <summary>
        /// Symbols without an entry return 0, which leaves the remote first day unchanged when
        /// CloudDownloader takes the maximum with it.
        /// </summary>
        public int HardcodedFromDayLimit(string symbol) {
            if (hardcodedFromDayLimits.ContainsKey(symbol)) {
                return hardcodedFromDayLimits[symbol];
            } else {
                return 0;
            }
        }
    }
}
