/*
 * Fixed-size bar record of six ints (time, open, high, low, close, volume). It converts floating
 * prices to integers and reads and writes itself in a binary stream. Read and Write use the same
 * field order, which SizeOf's byte count reflects.
 */
using System.IO;

namespace Trading_Simulator.model
{
    public struct OHLCTV
    {
        public int time;
        public int open;
        public int high;
        public int low;
        public int close;
        public int volume;
        
        public OHLCTV(int t, int o, int h, int l, int c, int v)
        {
            time = t;
            open = o;
            close = c;
            high = h;
            low = l;
            volume = v;
        }
        
        /// <summary>
        /// Truncates the double volume toward zero and forwards to the price-converting
        /// constructor.
        /// </summary>
        public OHLCTV(int t, double o, double h, double l, double c, double v) 
            : this(t, o, h, l, c, (int)v) {}
            
        /// <summary>
        /// Narrows time and volume to int before forwarding.
        /// </summary>
        public OHLCTV(long t, double o, double h, double l, double c, long v)
            : this((int)t, o, h, l, c, (int)v) {}
        
        public OHLCTV(int t, double o, double h, double l, double c, int v)
        {
            time = t;
            open = Utils.PriceToInt(o);
            high = Utils.PriceToInt(h);
            low = Utils.PriceToInt(l);
            close = Utils.PriceToInt(c);
            volume = v;
        }
        
        public static int SizeOf()
        {
            // Six 4-byte ints: 5 * 4 + 4 = 24 bytes per record.
            return 5 * 4 + 4;
        }
        
        public bool IsValid()
        {
            // Requires a positive volume, all prices above 0, low not above high, and open and
            // close within the low-high range.
            return 
                  time >= 0
                  && volume > 0
                  && high >= low
                  && low > 0
                  && high > 0
                  && close > 0
                  && open > 0
                  && open >= low
                  && open <= high
                  && close >= low
                  && close <= high;
        }
        
        public static OHLCTV Read(BinaryReader reader)
        {
            // Object initializer assignments run in written order, so the reads follow Write's
            // field order.
            return new OHLCTV
            {
                time = reader.ReadInt32(),
                open = reader.ReadInt32(),
                high = reader.ReadInt32(),
                low = reader.ReadInt32(),
                close = reader.ReadInt32(),
                volume = reader.ReadInt32()
            };
        }
        
        public void Write(BinaryWriter writer)
        {
            writer.Write(time);
            writer.Write(open);
            writer.Write(high);
            writer.Write(low);
            writer.Write(close);
            writer.Write(volume);
        }
    }
}
