/*
 * Parses a symbol-list reply: a count, a history path, then name, digits, lot size and two
 * currency codes for each symbol.
 */
using System.Collections.Generic;

namespace Trading_Simulator.pipe
{
    public class GetSymbolsResponse : PipeResponse
    {
        public string historyPath;
        public List<SymbolInfo> symbolInfoList = new List<SymbolInfo>();

        public GetSymbolsResponse(MT4Server srv) :
            base(srv, 641024)
        {

        }

        public void Receive()
        {
            // Values must be read in exactly the order they were written; the count comes before
            // the path even though the loop uses it later.
            int symbolCnt = ReadInt();

            historyPath = ReadString();

            for (int i = 0; i < symbolCnt; i++)
            {
                SymbolInfo info = new SymbolInfo();
                info.symbol = ReadString();
                info.digits = ReadInt();
                info.lotSize = ReadInt();
                // The currency codes are stored upper-case, whatever case they arrive in.
                info.cur1 = ReadString().ToUpper();
                info.cur2 = ReadString().ToUpper();
                symbolInfoList.Add(info);
            }
            
        }
    }

    /// <summary>
    /// Holds one symbol's fields exactly as they are read from the reply.
    /// </summary>
    public class SymbolInfo
    {
        public int digits;
        public int lotSize;
        public string symbol;
        public string cur1;
        public string cur2;
    }
}
