/*
 * Builds a load request made of the opcode, the id count and each chart id as a 4-byte int.
 */
using System.Collections.Generic;

namespace Trading_Simulator.pipe
{
    public class LoadMessage : PipeMessage
    {
        public LoadMessage(List<int> chartIds) : 
          base(RequiredBufferSize(chartIds))
        {
            Add((int)OP.LOAD);
            Add(chartIds.Count);
            foreach (int cid in chartIds) Add(cid);
        }

        private static int RequiredBufferSize(List<int> chartIds)
        {
            // Example: 3 ids give 3*4 + 8 = 20 bytes.
            return chartIds.Count * 4 + 2 * 4;
        }
    }
}
