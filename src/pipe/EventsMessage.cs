/*
 * Serializes a list of economic events into one pipe message: the opcode, the event count, then
 * time, impact and name for each event in list order.
 */
using System.Collections.Generic;
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    public class EventsMessage : PipeMessage
    {
        public EventsMessage(List<EconomicEvent> events) :
          base(RequiredBufferSize(events))
        {
            Add((int)OP.EVENTS);
            Add(events.Count);

            foreach (EconomicEvent evt in events)
            {
                Add(evt.time);
                Add((int)evt.impact);
                Add(evt.name);
            }
        }

        private static int RequiredBufferSize(List<EconomicEvent> events)
        {
            // Sizes the buffer at 8 header bytes, plus 16 bytes per event and two bytes per name
            // character.
            int sz = 2 * 4;
            foreach (EconomicEvent evt in events) {
                sz += 4 * 4 + 2 * evt.name.Length;
            }
            return sz;
        }
    }
}
