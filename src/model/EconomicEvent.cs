/*
 * Holds one calendar event (time, currency, impact level, name, and actual, forecast and previous
 * values) and stores it in a binary stream. Save and Load handle the same seven fields in the same
 * order, so they must change together. Impact travels as an int, and null strings travel as the
 * text marker "null".
 */
using System;
using System.IO;

namespace Trading_Simulator.model
{
    public class EconomicEvent
    {
        public int time;
        public string currency;
        public IMPACT impact;
        public string name;
        public string actual;
        public string forecast;
        public string previous;
        
        public EconomicEvent()
        {
        }
        
        public void Save(BinaryWriter writer)
        {
            writer.Write(time);
            // BinaryWriter cannot hold null strings, so the optional strings are written as the
            // literal "null" when absent and turned back into null by Load.
            writer.Write(currency == null ? "null" : currency);
            writer.Write((int)impact);
            writer.Write(name);
            writer.Write(actual == null ? "null" : actual);
            writer.Write(forecast == null ? "null" : forecast);
            writer.Write(previous == null ? "null" : previous);
        }
        
        public void Load(BinaryReader reader)
        {
            time = reader.ReadInt32();
            currency = reader.ReadString();
            impact = (IMPACT)reader.ReadInt32();
            name = reader.ReadString();
            actual = reader.ReadString();
            forecast = reader.ReadString();
            previous = reader.ReadString();
            
            // Any stored value equal to the marker reads back as null, including a real string
            // with that exact text.
            if (currency == "null") currency = null;
            if (actual == "null") actual = null;
            if (forecast == "null") forecast = null;
            if (previous == "null") previous = null;
        }
        
        public string ImpactStr
        {
            get
            {
                switch (impact)
                {
                    case IMPACT.HIGH:   return "HIGH";
                    case IMPACT.MEDIUM: return "MED";
                    case IMPACT.LOW:    return "LOW";
                    // Impact values not listed here give an empty string.
                    default:            return "";
                }
            }
        }
        
        public override string ToString()
        {
		String timeStr = Utils.FromUnixTime(time).ToShortDateString() + "  " + Utils.FromUnixTime(time).ToShortTimeString();
         return timeStr + " " + currency + " " + impact.ToString() + " " + name + "  Act: " + actual + "  For: " + forecast + "  Prev: " + previous;
        }
    }
}
