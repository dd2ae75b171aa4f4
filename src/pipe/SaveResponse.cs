/*
 * Reads the reply to a save: a count, then that many pairs of chart id and template name.
 */
using System.Collections.Generic;

namespace Trading_Simulator.pipe
{
    public class SaveResponse : PipeResponse
    {
        public List<string> templateNames = new List<string>();
        public List<int> chartIds = new List<int>();
	
        public SaveResponse(MT4Server srv) : base(srv, 256*4)
        {
            
        }
        
        public void Receive()
        {
            // A short read gives a count of 0 and empty lists; repeated calls append to the same
            // lists.
            int count = ReadInt();    
            for (int i=0; i<count; i++)
            {
                chartIds.Add(ReadInt());    
                templateNames.Add(ReadString());    
            }    
        }
    }
}
