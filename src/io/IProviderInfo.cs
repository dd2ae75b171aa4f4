/*
 * Per-symbol facts a tick data provider supplies: symbol list, earliest day, forex flag, lot size,
 * digits, pip size, quote currency and description.
 */
namespace Trading_Simulator.io
{
    public interface IProviderInfo
    {
        string[] AvailableSymbols();
        int HardcodedFromDayLimit(string symbol);
        bool IsForexSymbol(string symbol);
        int LotSize(string symbol);
        int NumberOfDigits(string symbol);
        int PipSize(string symbol);
        string QuoteCurrency(string symbol);
        string SymbolDescription(string symbol);
    }
}
