/*
 * Registration request for one or more charts: the opcode and chart count, then for each chart its
 * mode, id, symbol, type prefix, period in minutes and display name.
 */
using System;
using System.Collections.Generic;
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class RegChartsMessage : PipeMessage
    {
        public RegChartsMessage(List<Chart> charts, REGISTRATION_MODE mode) : base(RequiredBufferSize(charts))
        {
            Add((int)OP.CHART);
            
            Add(charts.Count);

            foreach (Chart c in charts)
            {
                Add((int)mode);
                Add(c.Id);

                Add(c.GetChartSymbol());
                Add(c.GetTypePrefix());
                Add(c.GetChartPeriod());
                Add(c.ToString());
            }
        }
        
        public RegChartsMessage(Chart chart, REGISTRATION_MODE mode) : this(ChartToList(chart), mode)
        {
        }
        
        private static List<Chart> ChartToList(Chart chart)
        {
            return new List<Chart>() { chart };
        }
        
        private static int RequiredBufferSize(List<Chart> charts)
        {
            int size = 4 + 4; // message type + list size
            foreach (Chart c in charts)
            {
                // Forty bytes per chart plus two per string character; e.g. prefix "!STD", a
                // 6-letter symbol and the 24-letter monthly name give 40 + 34 * 2 = 108 bytes.
                size += 10*4 + (c.GetTypePrefix().Length + c.ToString().Length + c.GetChartSymbol().Length) * 2;
            }
            return size;
        }
    }
}
