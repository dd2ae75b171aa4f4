/*
 * Describes the symbols one history data provider offers and answers the per-symbol questions
 * asked through IProviderInfo: quote precision, lot size, display description, whether a symbol is
 * a currency pair, quote currency, pip size and the earliest day data may be requested from. Each
 * answer comes from the static symbol array, the static day-limit dictionary or a string test on
 * the symbol itself. No instance state is kept, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trading_Simulator.model;

namespace Trading_Simulator.io
{
    // Data from Histdata.com are limited to the dates they specify
    public class HistDataComInfo : IProviderInfo
    {
        /// <summary>
        /// Every entry is six characters, a base code followed by a quote code, which QuoteCurrency
        /// relies on. The last three entries are the non-currency symbols handled specially by the
        /// methods below.
        /// </summary>
        public static string[] availableSymbols = new string[]
        {
            "EURUSD", "EURCHF", "EURGBP", "EURJPY", "EURAUD", "USDCAD", "USDCHF", "USDJPY",
            "USDMXN", "GBPCHF", "GBPJPY", "GBPUSD", "AUDJPY", "AUDUSD", "CHFJPY", "NZDJPY",
            "NZDUSD", "EURCAD", "AUDCAD", "CADJPY", "EURNZD", "NZDCAD", "SGDJPY", "USDHKD",
            "USDNOK", "USDTRY", "AUDCHF", "EURHUF", "EURPLN", "NZDCHF", "USDHUF", "USDPLN",
            "USDZAR", "ZARJPY", "EURCZK", "EURSEK", "GBPAUD", "GBPNZD", "USDCZK", "USDSEK",
            "AUDNZD", "CADCHF", "EURDKK", "EURNOK", "EURTRY", "GBPCAD", "USDDKK", "USDSGD",
            "XAGUSD", "XAUUSD",
            "UDXUSD"
        };

        /// <summary>
        /// Symbols whose data start later than the common default; read only by
        /// HardcodedFromDayLimit. The day numbers are computed once, when the type is initialized.
        /// </summary>
        private static Dictionary<string, int> hardcodedFromDayLimits = new Dictionary<string, int>()
        {
            {"USDCHF", Utils.DateToDayNumber(1, 2, 2005)},
            {"AUDJPY", Utils.DateToDayNumber(1, 6, 2005)},
            {"AUDUSD", Utils.DateToDayNumber(1, 1, 2006)},
            {"AUDCAD", Utils.DateToDayNumber(1, 7, 2008)},
            {"AUDNZD", Utils.DateToDayNumber(1, 1, 2008)},
            {"EURDKK", Utils.DateToDayNumber(1, 5, 2009)},
            {"GBPAUD", Utils.DateToDayNumber(1, 1, 2009)},
            {"GBPCAD", Utils.DateToDayNumber(1, 1, 2008)},
            {"NZDCHF", Utils.DateToDayNumber(1, 1, 2009)},
            {"UDXUSD", Utils.DateToDayNumber(1, 1, 2019)},
            {"USDHKD", Utils.DateToDayNumber(1, 4, 2009)},
            {"USDSGD", Utils.DateToDayNumber(1, 1, 2009)},
        };

        #region IProviderInfo Members

        public string[] AvailableSymbols()
        {
            // Returns the shared static array itself, so a caller that changes an element changes
            // the list for every caller.
            return availableSymbols;
        }

        public int NumberOfDigits(string symbol)
        {
            // Tests run in order and the first match wins: "EURHUF" and "USDJPY" give 3, "EURCZK"
            // gives 4, "XAUUSD" gives 3 and "EURUSD" falls through to 5.
            if (symbol.EndsWith("HUF") || symbol.EndsWith("JPY"))
                return 3;
            else if (symbol.EndsWith("CZK"))
                return 4;
            else if (symbol == "UDXUSD" || symbol == "XAUUSD" || symbol == "XAGUSD")
                return 3;
            else
                return 5;
        }

        public int LotSize(string symbol)
        {
            // Units per lot; every symbol except the two metals, including UDXUSD, gets 100000.
            if (symbol == "XAUUSD")
                return 100;
            else if (symbol == "XAGUSD")
                return 5000;
            else
                return 100000;
        }

        public string SymbolDescription(string symbol)
        {
            // Only the three non-currency symbols get a description; currency pairs get an empty
            // string.
            if (symbol == "UDXUSD")
                return "US Dollar Index";
            else if (symbol == "XAUUSD")
                return "Gold";
            else if (symbol == "XAGUSD")
                return "Silver";
            else
                return "";
        }

        public bool IsForexSymbol(string symbol)
        {
            // Uses the same three symbols that NumberOfDigits and SymbolDescription special-case,
            // so a new non-currency symbol has to be added in all of them.
            return symbol != "UDXUSD" && symbol != "XAUUSD" && symbol != "XAGUSD";
        }

        public string QuoteCurrency(string symbol)
        {
            // Takes everything after the third character, e.g. "EURJPY" gives "JPY"; a symbol
            // shorter than three characters makes Substring throw.
            return symbol.Substring(3);
        }

        public int PipSize(string symbol)
        {
            // Same value for every symbol, whatever NumberOfDigits returns.
            return 10;
        }

        public int HardcodedFromDayLimit(string symbol)
        {
            // Any symbol not in the dictionary, including an unknown string, gets the shared
            // default day number; a null symbol makes the dictionary lookup throw.
            if (hardcodedFromDayLimits.ContainsKey(symbol))
                return hardcodedFromDayLimits[symbol];
            else
                return Utils.DateToDayNumber(1, 1, 2005);
        }

        #endregion
    }
}
